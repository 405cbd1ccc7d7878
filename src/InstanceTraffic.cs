using UnityEngine;

/// <summary>
/// The traffic prefab of the game scene.
/// </summary>
public class InstanceTraffic : MonoBehaviour
{
	public GameObject trafficPrefab;
}
