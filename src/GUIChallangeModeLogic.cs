using UnityEngine;

/// <summary>
/// The challenge mode screen; registers itself with the Manager.
/// </summary>
public class GUIChallangeModeLogic : GUILogic
{
	public GameObject signs;

	void Awake()
	{
		Manager.Instance.guiChallangeModeLogic = this;
	}
}
