/// <summary>
/// A task the player can complete.
/// </summary>
public class Task
{
	public bool completed;
}
