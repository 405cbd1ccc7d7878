using UnityEngine;

/// <summary>
/// The game scene's screen; registers itself with the Manager.
/// </summary>
public class GUIGameLogic : GUILogic
{
	public UIPanel pnLevelLoading;
	public GameObject pnPause;

	void Awake()
	{
		Manager.Instance.guiGameLogic = this;
	}

	public void ActivePauseMenu(bool active)
	{
		NGUITools.SetActive(pnPause, active);
	}
}
