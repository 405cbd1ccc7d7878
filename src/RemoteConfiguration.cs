/// <summary>
/// Links and ad placements, set by the scene.
/// </summary>
public class RemoteConfiguration
{
	public string rateUsLink;
	public string crosspromoMoreGameslink;
	public string admobAdplacementGarage;
	public string globalAdplacementGarage;
}
