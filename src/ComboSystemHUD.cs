/*
 * Mirrors the combo every frame: shows it only while active, scales the bar by the remaining time
 * fraction, and prints the modifier to one decimal.
 */
using UnityEngine;

public class ComboSystemHUD : MonoBehaviour {
	public GameObject container;
	public tk2dSprite bar;
    public tk2dTextMesh txtComboScore;

	public void Update() {
		container.SetActive(Game.comboSystem.active);
		// The clamp keeps the bar width between 0 and 1.
		bar.scale = new Vector3(Mathf.Clamp(Game.comboSystem.comboTime / Game.comboSystem.comboTimeMax, 0f, 1f), bar.scale.y, bar.scale.z);
        txtComboScore.text = (Mathf.Round(Game.comboSystem.modifier * 10) / 10).ToString("N1");
    }
}
