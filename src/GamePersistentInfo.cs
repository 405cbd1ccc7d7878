/*
 * On Start, hands collectablesAllZones to gameLogic as the persistent collectables parent. Every
 * networkBounds object is activated on request, while lods is only held.
 */
using UnityEngine;

public class GamePersistentInfo : MonoBehaviour {
	
	public GameObject collectablesAllZones;
	public GameObject[] networkBounds;
	public GameObject[] lods;
	
	void Start () {
		MySingleton<Manager>.Instance.gameLogic.persistentCollectablesParent = collectablesAllZones;
	}
	
	public void EnableNetworkBounds()
	{
		foreach(GameObject networkBound in networkBounds) {
			networkBound.gameObject.SetActive(true);
		}
	}

}
