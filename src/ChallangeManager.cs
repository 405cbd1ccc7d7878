/// <summary>
/// Reports the player's scores to the game services.
/// </summary>
public class ChallangeManager
{
	public void ReportAllScoresWhenLoginSucceed()
	{
		Manager.Instance.gameServicesManager.ReportScore("distance", (long)Manager.Instance.stats.metersDrove);
		Manager.Instance.gameServicesManager.ReportScore("challenges", Manager.Instance.stats.challengesCompleted);
	}
}
