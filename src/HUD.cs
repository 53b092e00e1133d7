using UnityEngine;

/// <summary>
/// In-game overlay: level name, score, health, the pause button and the boss health bar, which
/// shows on the boss level only.
/// </summary>
public class HUD : MonoBehaviour {
	public CustomUIButton pauseButton;
	public PauseMenu pauseMenu;
	public TutorialMenu tutorialMenu;
	public BossHealthBar bossHealthBar;

	public tk2dTextMesh levelText;
	public tk2dTextMesh scoreText;
	public tk2dTextMesh healthText;

	public Size screenSize;

	public void Awake() {
		screenSize = new Size(Screen.width, Screen.height);
	}

	public void reset() {
		levelText.gameObject.SetActive(false);
		bossHealthBar.gameObject.SetActive(Game.gameMode != GameMode.EndlessMode && Game.Instance.map.currentLevel >= 13);
	}

	/// <summary>
	/// Shows the level's name, in the pause menu's words, for two seconds.
	/// </summary>
	public void ShowLevelText(int level) {
		levelText.text = pauseMenu.getLevelText(level);
		levelText.gameObject.SetActive(true);
		Invoke("hideLevelText", 2f);
	}

	private void hideLevelText() {
		levelText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Pauses and shows the pause menu; only while playing and not already paused.
	/// </summary>
	public void pauseClicked() {
		if(Game.Instance.state != STATES.STATE_PLAY || Game.Instance.paused) {
			return;
		}
		Game.Instance.paused = true;
		pauseMenu.ShowMenu();
	}

	public void unpause() {
		Game.Instance.paused = false;
		Game.Instance.player.inControl = true;
	}

	public void Update() {
		scoreText.text = Game.scoreCounter.score.ToString("N0");
		healthText.text = "HEALTH " + Game.playerStats.health + "/" + Game.playerStats.maxHealth;
	}
}
