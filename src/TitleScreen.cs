/*
 * Runs the title scene. Start loads saved state, starts menu music and the fade-in, and may
 * trigger an automatic sign-in; the news creative shows on later launches, at most once per run.
 * Each LateUpdate checks for a tap, bobs the logo and pulses the prompt text. A press and release
 * that did not start on the settings or leaderboard button locks out other input, disables both
 * buttons and fades to the mode-select scene.
 */
using UnityEngine;
using System.Collections;

public class TitleScreen : MonoBehaviour
{
    public GameObject logo;
	public tk2dSprite tapToStart;
	public CustomUIButton settingsButton;
	public CustomUIButton leaderboardButton;
	public SettingsMenu settingsMenu;
	
	private float smoothTime;
    public float bobSpeed = 1;
    public float exaggerateMovement = 1;
	private Vector3 velocity;
    private Vector3 basePosition;
	
	private bool tapPressed;
	private bool startingGame;
	
	private float alpha = 0.5f;
	private bool alphaUp = true;
	
	public void Start () {
		// Reads the saved unlocks and sound settings each time the title opens, the program's start.
		Main.Init();
	    basePosition = logo.transform.localPosition;
		AudioManager.Instance.PlayMusic("menu");
		TransitionScript.Instance.FadeIn();
		
		if(NoodleGPGSHandler.ShouldAutoLogin() && !Social.localUser.authenticated) {
			NoodleGPGSHandler.OpenGooglePlaySignIn();
		}
		
		// The firststart flag is written after this check, so nothing shows on the very first
		// launch; the static newsShown limits it to once per run.
		if (!newsShown && PlayerPrefs.GetInt("firststart", 0) == 1)
		{
			NoodleNewsClient.ShowCreative();
		}
		
		newsShown = true;
		PlayerPrefs.SetInt("firststart", 1);
	}
	
	private static bool newsShown = false;
	
	public void LateUpdate() {
		HandleTapToStart();
		HandleLogo();
		HandleTapText();
	}
	
	public void HandleLogo() {
		// The target y swings by exaggerateMovement around the starting position on a sine of
		// time, and SmoothDamp eases the logo toward it.
		Vector3 targetPos = basePosition + new Vector3(0, Mathf.Sin(Time.time * bobSpeed)*exaggerateMovement, 0);
        logo.transform.localPosition = Vector3.SmoothDamp(logo.transform.localPosition, targetPos, ref velocity, smoothTime);
	}
	
	public void HandleTapText() {
		// Alpha ramps between 0.25 and 1 at one unit per second, about 0.75 seconds each way.
		if(alphaUp) {
			
			alpha+= Time.deltaTime;
			if(alpha >= 1) {
				alpha = 1;
				alphaUp = false;
			}
		} else {
			alpha-= Time.deltaTime;
			if(alpha <= 0.25f) {
				alpha = 0.25f;
				alphaUp = true;
			}
		}
		tapToStart.color = new Color(1,1,1,alpha);
	}
	
	public void HandleTapToStart() {
		if(startingGame) {
			return;
		}
		
		if(settingsMenu.active) {
			return;
		}
		
		if(Input.GetMouseButton(0)) {
			if(!tapPressed && !settingsMenu.active && !settingsButton.IsPressed && !leaderboardButton.IsPressed) {
				tapPressed = true;
			}
		}
		
		if(Input.GetMouseButtonUp(0)) {
			if(tapPressed) {
				tapPressed = false;
				startingGame = true;
				settingsButton.EnableButton(false, false);
				leaderboardButton.EnableButton(false, false);
				
				StopCoroutine("StartGame");	
				StartCoroutine("StartGame");	
			}
		}
	}

	public void settingsClicked() {
		if(startingGame) {
			return;
		}
		
		if(settingsMenu.active) {
			return;
		}
		
		settingsMenu.ShowMenu();
	}
	
	public void leaderboardClicked() {
		if(startingGame) {
			return;
		}
		
		if(settingsMenu.active) {
			return;
		}
		
		Achievements.Instance.ShowLeaderboardUI(string.Empty);
	}
	
	private IEnumerator StartGame() { 
		TransitionScript.Instance.FadeOut();
		yield return new WaitForSeconds(TransitionScript.Instance.FadeTime);
		Application.LoadLevel("ModeSelect");
		yield return null;
	}
	
}
