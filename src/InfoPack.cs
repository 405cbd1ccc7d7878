/*
 * Tags an object with a purchasable pack id and a name key.
 */
using UnityEngine;

public class InfoPack : MonoBehaviour {

	public InfoCar.PurchasablePack packId;
	public string packNameKey;
}
