using UnityEngine;

/// <summary>
/// The progress panel's achievements, drawn for the camera it is given.
/// </summary>
public class UIAchievementsBehaviour : MonoBehaviour
{
	public GameObject uiCamera;

	public void SetCamera(GameObject newCamera)
	{
		uiCamera = newCamera;
	}
}
