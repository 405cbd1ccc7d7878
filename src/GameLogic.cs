using UnityEngine;

/// <summary>
/// The game scene's logic; registers itself with the Manager.
/// </summary>
public class GameLogic : MonoBehaviour
{
	public GameObject persistentCollectablesParent;
	public GameObject actualZoneCollectablesParent;
	public bool challangeInProgress;
	public InstanceTraffic instanceTraffic;

	void Awake()
	{
		Manager.Instance.gameLogic = this;
	}
}
