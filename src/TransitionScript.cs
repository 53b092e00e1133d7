using UnityEngine;

/// <summary>
/// The scene fade: a black sprite over everything whose alpha goes to 0 on FadeIn and to 1 on
/// FadeOut over FadeTime seconds. Kept across scenes.
/// </summary>
public class TransitionScript : MonoBehaviour {
	private static TransitionScript instance;

	public static TransitionScript Instance {
		get { return instance; }
	}

	public tk2dSprite sprite;
	public float FadeTime = 0.5f;
	public float alpha;
	private float target;

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void SetDark() {
		alpha = target = 1;
		sprite.color = new Color(0, 0, 0, alpha);
	}

	public void FadeIn() {
		target = 0;
	}

	public void FadeOut() {
		target = 1;
	}

	void Update() {
		float step = Time.deltaTime / FadeTime;
		alpha = alpha < target ? Mathf.Min(alpha + step, target) : Mathf.Max(alpha - step, target);
		sprite.color = new Color(0, 0, 0, alpha);
	}
}
