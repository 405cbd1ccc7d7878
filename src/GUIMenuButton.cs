/// <summary>
/// What the back key does on the menu screen.
/// </summary>
public class GUIMenuButton
{
	public enum MenuButtonFunction { None, ShowExit, ShowMenuPanel, GoToMenuFromGarage, CloseProgressPanel }
}
