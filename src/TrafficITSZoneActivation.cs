using UnityEngine;

/// <summary>
/// Keeps the ITS traffic of the current zone: one traffic instance made from its prefab.
/// </summary>
public class TrafficITSZoneActivation : MonoBehaviour
{
	public GameObject trafficPrefab;
	private GameObject traffic;

	public void DeleteTraffic()
	{
		NGUITools.Destroy(traffic);
		traffic = null;
	}

	public void CreateTraffic()
	{
		traffic = Instantiate(trafficPrefab) as GameObject;
		traffic.transform.parent = transform;
	}
}
