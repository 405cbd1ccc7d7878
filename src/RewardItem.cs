/// <summary>
/// A reward claimed by the player.
/// </summary>
public class RewardItem
{
}
