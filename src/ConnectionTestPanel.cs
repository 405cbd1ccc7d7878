using UnityEngine;

/// <summary>
/// Shows while the connection is tested, then hands on to the multiplayer panel.
/// </summary>
public class ConnectionTestPanel : MonoBehaviour
{
	public void Show(bool show)
	{
		NGUITools.SetActive(gameObject, show);
		if(show) {
			Invoke("HandOn", 1f);
		}
	}

	void HandOn()
	{
		NGUITools.SetActive(gameObject, false);
		Manager.Instance.guiMenuLogic.ShowMultiplayerPanel();
	}
}
