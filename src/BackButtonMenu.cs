using UnityEngine;

/// <summary>
/// On the back key, runs the function the menu screen set last.
/// </summary>
public class BackButtonMenu : MonoBehaviour
{
	public GUIMenuButton.MenuButtonFunction function;

	void Update()
	{
		if(!Input.GetKeyDown(KeyCode.Escape)) {
			return;
		}
		GUIMenuLogic menu = Manager.Instance.guiMenuLogic;
		switch(function)
		{
			case GUIMenuButton.MenuButtonFunction.ShowExit: menu.ShowExit(); break;
			case GUIMenuButton.MenuButtonFunction.ShowMenuPanel: menu.ShowMenu(); break;
			case GUIMenuButton.MenuButtonFunction.GoToMenuFromGarage: menu.GoMenuFromGarage(); break;
			case GUIMenuButton.MenuButtonFunction.CloseProgressPanel: menu.ActiveProgressPanel(false); break;
		}
	}
}
