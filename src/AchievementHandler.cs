using UnityEngine;

/// <summary>
/// Unlocks achievements through the platform's Social service, with ids in Main's placeholder
/// style.
/// </summary>
public class AchievementHandler {
	private static AchievementHandler instance;

	public static AchievementHandler Instance {
		get {
			if(instance == null) {
				instance = new AchievementHandler();
			}
			return instance;
		}
	}

	public static string achievementId(ACHIEVEMENT achievement) {
		return "YOUR_ACHIEVEMENT_ID_" + achievement;
	}

	/// <summary>
	/// Any value above 0 unlocks the achievement.
	/// </summary>
	public void SetValue(ACHIEVEMENT achievement, int value) {
		Social.ReportProgress(achievementId(achievement), value > 0 ? 100.0 : 0.0, null);
	}
}
