using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A car of the catalogue and its unlock tasks; an instance in the scene takes its entry's identity.
/// </summary>
public class InfoCar : MonoBehaviour
{
	public enum PurchasablePack { none, pack1 }

	public int id;
	public string idName;
	public string iconName;
	public float price;			// meters to drive to unlock it; 0 means no distance task
	public bool purchasable;
	public bool dailyReward;
	public PurchasablePack purchasablePack;
	public Collectables.CollectableType collectableType;
	public bool isCollectable;
	public bool isChallangeReward;
	public int defaultColor;

	// Stored by id under the key OpenStore logs, so the catalogue entry and its instance agree.
	public bool isBought
	{
		get { return ObscuredPrefs.GetBool("keyCar" + id + "keyCarBought"); }
		set { ObscuredPrefs.SetBool("keyCar" + id + "keyCarBought", value); }
	}

	public void Initialize(InfoCar info)
	{
		id = info.id;
		idName = info.idName;
		iconName = info.iconName;
		price = info.price;
		purchasable = info.purchasable;
		dailyReward = info.dailyReward;
		purchasablePack = info.purchasablePack;
		collectableType = info.collectableType;
		isCollectable = info.isCollectable;
		isChallangeReward = info.isChallangeReward;
		defaultColor = info.defaultColor;
	}
}
