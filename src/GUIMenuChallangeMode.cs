using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Challenge rows of the garage for cars won in challenge mode.
/// </summary>
public static class GUIMenuChallangeMode
{
	public static bool Completed(InfoCar infoCar)
	{
		return ObscuredPrefs.GetBool(infoCar.id + "keyChallangeCompleted");
	}

	// Replaces the container's items with this car's challenge, ticked when completed.
	public static void MakeMenuItems(UIWidget container, InfoCar infoCar)
	{
		foreach(Transform child in container.transform) {
			NGUITools.Destroy(child.gameObject);
		}
		GameObject item = new GameObject("challange" + infoCar.id);
		item.transform.parent = container.transform;
		item.AddComponent<UISprite>().spriteName = Completed(infoCar) ? "checkbox_marked" : "checkbox_not_marked";
		NGUITools.SetActive(container.gameObject, true);
	}
}
