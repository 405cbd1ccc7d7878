/*
 * Reads whether an achievement category is done from a stored flag whose key holds the enum name,
 * such as GENERAL.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class AchievementManager : MySingleton<AchievementManager>
{
	public enum AchievementCategory { GENERAL, MULTIPLAYER }

	public bool IsCategoryCompleted(AchievementCategory category)
	{
		return ObscuredPrefs.GetBool("keyAchievements" + category + "Completed");
	}
}
