using UnityEngine;

/// <summary>
/// The dim layer behind a menu, shown by FadeIn and hidden by FadeOut after delay seconds.
/// </summary>
public class FadeLayer : MonoBehaviour {
	public void FadeIn(float delay) {
		Invoke("show", delay);
	}

	public void FadeOut(float delay) {
		Invoke("hide", delay);
	}

	private void show() {
		gameObject.SetActive(true);
	}

	private void hide() {
		gameObject.SetActive(false);
	}
}
