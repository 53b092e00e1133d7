/*
 * Runs the mode-select scene. Each mode button, or the back action, sets a one-shot guard and
 * fades the screen out. A mode choice then stores the mode in the static Game fields and loads the
 * intro level, while back loads the title screen. The static instance lets Refresh re-run each
 * mode panel's Start from outside while this scene is alive. CleanUp clears it just before a scene
 * load, so Refresh then does nothing.
 */
using UnityEngine;
using System.Collections;

public class ModeSelectMenu : MonoBehaviour
{
	public static ModeSelectMenu instance = null;
	
	public GameModePanel normalModePanel;
	public GameModePanel hardModePanel;
	public GameModePanel endlessModePanel;
	
	/// <summary>
	/// Once any choice is taken, every later button or back press is ignored, so two transitions
	/// cannot both start.
	/// </summary>
	private bool actionSelected;
	
	public void Start() {
		instance = this;
		actionSelected = false;
		AudioManager.Instance.PlayMusic("menu");
		TransitionScript.Instance.FadeIn();
		
		// Registers onBackSelected so the device back action acts like the back choice; both the
		// mode path and the back path pop it again before leaving.
		NoodleBackHandler.backHandlerInstance.PushToBackStack(onBackSelected);
	}
	
	public void onNormalModeSelected() {
		if(actionSelected) {
			return;
		}
		
		actionSelected = true;
		StopCoroutine("startGameAction");
		StartCoroutine(startGameAction(GameMode.NormalMode));
	}
	
	public void onHardModeSelected() {
		if(actionSelected) {
			return;
		}
		
		actionSelected = true;
		StopCoroutine("startGameAction");
		StartCoroutine(startGameAction(GameMode.HardMode));
	}
	
	public void onEndlessModeSelected() {
		if(actionSelected) {
			return;
		}
		
		actionSelected = true;
		StopCoroutine("startGameAction");
		StartCoroutine(startGameAction(GameMode.EndlessMode));
	}
	
	public void onBackSelected() {
		if(actionSelected) {
			return;
		}
		
		actionSelected = true;
		NoodleBackHandler.backHandlerInstance.PopStack();
		StopCoroutine("backAction");
		StartCoroutine("backAction");
	}
	
	private IEnumerator startGameAction(GameMode gameMode) {
		NoodleBackHandler.backHandlerInstance.PopStack();
		NoodleFlurryHandler.StartGame(gameMode);
		TransitionScript.Instance.FadeOut();
		yield return new WaitForSeconds(TransitionScript.Instance.FadeTime);
		Game.gameMode = gameMode;
		Game.hardMode = gameMode == GameMode.HardMode;
		CleanUp ();
		Application.LoadLevel("Intro");
		yield return null;
	}
	
	private IEnumerator backAction() { 
		TransitionScript.Instance.FadeOut();
		yield return new WaitForSeconds(TransitionScript.Instance.FadeTime);
		CleanUp ();
		Application.LoadLevel("TitleScreen");
		yield return null;
	}
	
	private void CleanUp() {
		instance = null;
	}
	
	public static void Refresh() {
		if(instance == null) {
			return;
		}
		
		instance.normalModePanel.Start ();
		instance.hardModePanel.Start ();
		instance.endlessModePanel.Start ();
	}
}
