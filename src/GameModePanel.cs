using UnityEngine;

/// <summary>
/// One mode's panel on the mode select screen: its best score, or LOCKED while the mode is closed.
/// Normal mode is always open; hard and endless open once a win unlocks them. A closed mode's
/// button does nothing.
/// </summary>
public class GameModePanel : MonoBehaviour {
	public GameMode gameMode;
	public CustomUIButton button;
	public tk2dTextMesh txtScore;

	public void Start() {
		bool open = gameMode == GameMode.NormalMode || Main.forceContentUnlock
			|| (gameMode == GameMode.HardMode ? Main.hardModeUnlocked : Main.endlessModeUnlocked);

		button.EnableButton(open);
		txtScore.text = open ? "BEST: " + Main.getHighScore(gameMode).ToString("N0") : "LOCKED";
	}
}
