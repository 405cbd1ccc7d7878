using UnityEngine;

/// <summary>
/// The store screen; registers itself with the Manager.
/// </summary>
public class GUIStoreLogic : GUILogic
{
	public Camera mainCamera;

	void Awake()
	{
		Manager.Instance.guiStoreLogic = this;
	}
}
