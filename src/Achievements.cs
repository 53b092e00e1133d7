using UnityEngine;

/// <summary>
/// Leaderboards over the platform's Social service.
/// </summary>
public class Achievements {
	private static Achievements instance;

	public static Achievements Instance {
		get {
			if(instance == null) {
				instance = new Achievements();
			}
			return instance;
		}
	}

	public void ReportScore(string leaderboardID, long score) {
		Social.ReportScore(score, leaderboardID, null);
	}

	/// <summary>
	/// Takes the signed-in user's leaderboard score for the current mode as the stored high score
	/// when it is higher, as after playing on another device.
	/// </summary>
	public void RetrieveUserHighScore() {
		if(!Social.localUser.authenticated) {
			return;
		}

		Social.LoadScores(Main.highScoreLeaderboardName(), scores => {
			foreach(Score score in scores) {
				if(score.userID == Social.localUser.id && score.value > Main.getHighScore()) {
					PlayerPrefs.SetInt(Main.highScoreKeyName(), (int)score.value);
					PlayerPrefs.Save();
				}
			}
		});
	}

	/// <summary>
	/// The service shows every leaderboard, whichever is asked for.
	/// </summary>
	public void ShowLeaderboardUI(string leaderboardID) {
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievementUI() {
		Social.ShowAchievementsUI();
	}
}
