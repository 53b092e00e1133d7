using UnityEngine;
using System.Collections;

/// <summary>
/// Shown when the player has died: the score, stored as the mode's high score when higher and
/// posted to the leaderboard. Retry starts a new game; quit returns to the title screen.
/// </summary>
public class GameOverMenu : CustomWindow {
	public tk2dTextMesh txtScore;
	public CustomUIButton retryButton;
	public CustomUIButton quitButton;

	public void activate(int score) {
		Game.Instance.player.inControl = false;
		retryButton.EnableButton(true, false);
		quitButton.EnableButton(true, false);
		txtScore.text = score.ToString("N0");

		Main.storeHighScore(score, true);
	}

	public void retryClicked() {
		StartCoroutine(Leave(false));
	}

	public void quitClicked() {
		StartCoroutine(Leave(true));
	}

	private IEnumerator Leave(bool quit) {
		retryButton.EnableButton(false, false);
		quitButton.EnableButton(false, false);
		TransitionScript.Instance.FadeOut();
		yield return new WaitForSeconds(TransitionScript.Instance.FadeTime);
		if(quit) {
			Application.LoadLevel("TitleScreen");
		} else {
			Game.Instance.deleteLevel();
		}
	}
}
