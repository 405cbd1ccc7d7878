using UnityEngine;

/// <summary>
/// Lists the achievements of one category.
/// </summary>
public class AchievementsPanel : MonoBehaviour
{
	public AchievementManager.AchievementCategory category;

	public void Init(AchievementManager.AchievementCategory newCategory)
	{
		category = newCategory;
	}
}
