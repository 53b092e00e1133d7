using UnityEngine;

/// <summary>
/// On-screen button. IsPressed is true while the pointer holds it; a press and release on it while
/// it is enabled sends method to the target object.
/// </summary>
public class CustomUIButton : MonoBehaviour {
	public GameObject target;
	public string method;
	public tk2dSprite sprite;
	public bool IsPressed;

	private bool buttonEnabled = true;

	/// <summary>
	/// fade also dims the sprite of a disabled button.
	/// </summary>
	public void EnableButton(bool enabled, bool fade = true) {
		buttonEnabled = enabled;
		if(!enabled) {
			IsPressed = false;
		}
		if(fade) {
			sprite.color = new Color(1,1,1, enabled ? 1f : 0.5f);
		}
	}

	public bool IsEnabled() {
		return buttonEnabled;
	}

	void OnMouseDown() {
		if(buttonEnabled) {
			IsPressed = true;
		}
	}

	void OnMouseUp() {
		IsPressed = false;
	}

	void OnMouseUpAsButton() {
		if(buttonEnabled && target != null) {
			target.SendMessage(method);
		}
	}
}
