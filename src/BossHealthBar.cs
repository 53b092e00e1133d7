using UnityEngine;

/// <summary>
/// The boss's health as a bar whose width is the share of health left.
/// </summary>
public class BossHealthBar : MonoBehaviour {
	public tk2dSprite bar;

	public void updateHealth(int health, int maxHealth) {
		bar.scale = new Vector3((float)health / maxHealth, bar.scale.y, bar.scale.z);
	}
}
