/*
 * Runs the settings overlay. ShowMenu slides it up, fades in a backdrop, syncs the sound and music
 * checkboxes and pushes onContinueClicked as the back action. The toggles flip AudioManager flags
 * and redraw the checkboxes. Continue disables back, writes both flags to PlayerPrefs and slides
 * the overlay out; when the slide completes, it pops the back entry, re-enables back and
 * deactivates the object. Update refreshes the sign-in button every frame from the social login
 * state.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour
{
	public FadeLayer fadeLayer;
	/// <summary>
	/// Other screens read this to block their own input; it turns false as soon as hiding starts,
	/// before the slide finishes.
	/// </summary>
	public bool active;
	
	public tk2dSprite sfxToggleSprite;
	public tk2dSprite musicToggleSprite;
	
	public tk2dSprite logInToggleSprite;
	public tk2dTextMesh logInToggleText;
	
	public tk2dTextMesh supportId;
	public tk2dTextMesh version;
	
	public void Awake() {
		active = false;
		gameObject.SetActive(false);
		supportId.text = NoodleNewsClient.GetSupportIdentifier();
		version.text = "v"+Application.version;
	}
	
	public void Refresh() {
		sfxToggleSprite.SetSprite(AudioManager.Instance.sfxEnabled ? "settings_checkbox_on 2" : "settings_checkbox_off 2");
		musicToggleSprite.SetSprite(AudioManager.Instance.musicEnabled ? "settings_checkbox_on 2" : "settings_checkbox_off 2");
	}
	
	public void Save() {
		// Stored as 1 or 0 so they can be read back with PlayerPrefs.GetInt.
		PlayerPrefs.SetInt("sfx_enabled", AudioManager.Instance.sfxEnabled ? 1 : 0);
		PlayerPrefs.SetInt("music_enabled", AudioManager.Instance.musicEnabled ? 1 : 0);
		PlayerPrefs.Save();
	}
	
	public void onSoundClicked() {
		AudioManager.Instance.sfxEnabled = !AudioManager.Instance.sfxEnabled;
		Refresh();
	}
	
	public void onMusicClicked() {
		AudioManager.Instance.musicEnabled = !AudioManager.Instance.musicEnabled;
		Refresh();
	}
	
	public void onContinueClicked() {
		// Back stays disabled through the slide-out and is re-enabled only in disable, so back
		// cannot fire while the menu animates away.
		NoodleBackHandler.backHandlerInstance.backEnabled = false;
		Save();
		HideMenu();
	}
	
	public void leaderboardClicked() {
		Achievements.Instance.ShowLeaderboardUI(string.Empty);
	}
	
	public void achievementsClicked() {
		Achievements.Instance.ShowAchievementUI();
	}
	
	public void moreGamesClicked() {
		NoodleNewsClient.ShowMoreGames();
	}
	
	public void gPlayClicked() {
		NoodleGPGSHandler.OpenGooglePlaySignIn();
	}
	
	public void ShowMenu() {
		gameObject.transform.localPosition = new Vector3(0,-300,0);
		LeanTween.moveLocalY(gameObject, 0, 0.5f).setEase(LeanTweenType.easeOutExpo);
		fadeLayer.FadeIn(0);
		Refresh();
		active = true;
		gameObject.SetActive(true);
		
		NoodleBackHandler.backHandlerInstance.PushToBackStack(onContinueClicked);
	}
	
	public void HideMenu() {
		gameObject.transform.localPosition = new Vector3(0,0,0);
		LeanTween.moveLocalY(gameObject, -300, 0.5f).setEase(LeanTweenType.easeInExpo).setOnComplete(disable);
		active = false;
	}
	
	public void disable() {
		
		NoodleBackHandler.backHandlerInstance.PopStack();
		NoodleBackHandler.backHandlerInstance.backEnabled = true;
		fadeLayer.FadeOut(0);
		gameObject.SetActive(false);
	}
	
	public void Update() {
		logInToggleSprite.SetSprite(Social.localUser.authenticated ? "s_signout_button1" : "s_gplay_button1");
		logInToggleText.text = Social.localUser.authenticated ? "SIGN OUT" : "SIGN IN";
		
		NoodleGPGSHandler.UpdateAuth();
	}
}
