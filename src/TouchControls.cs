using UnityEngine;

/// <summary>
/// The on-screen buttons the player is steered with.
/// </summary>
public class TouchControls : MonoBehaviour {
	public CustomUIButton left;
	public CustomUIButton right;
	public CustomUIButton jump;
	public CustomUIButton attack;

	public void EnableButtons(bool enabled) {
		left.EnableButton(enabled);
		right.EnableButton(enabled);
		jump.EnableButton(enabled);
		attack.EnableButton(enabled);
	}
}
