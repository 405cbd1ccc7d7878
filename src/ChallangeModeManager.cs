/// <summary>
/// Challenge mode state: the AI traffic controller of the current zone.
/// </summary>
public class ChallangeModeManager
{
	public AIContoller _aiContollerCity;
}
