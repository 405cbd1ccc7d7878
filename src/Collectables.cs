/// <summary>
/// The kinds of collectables spread over the zones; a car may ask for all of one kind.
/// </summary>
public static class Collectables
{
	public enum CollectableType { none, wrench, tyre }

	public const int PER_TYPE = 10;

	public static string GetIconNameFor(CollectableType type)
	{
		return "collectable_" + type;
	}
}
