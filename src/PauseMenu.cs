/*
 * Drives the in-game pause panel. ShowMenu makes the back action resume play, takes control from
 * the player, fades in a backdrop and slides the panel and two buttons up with LeanTween; HideMenu
 * reverses the slides and fades the backdrop when they finish. Continue, restart and quit each
 * take a one-shot guard that ShowMenu resets. Each then runs a coroutine that waits for the slide
 * or screen fade before unpausing, resetting the game or loading the title screen. getLevelText
 * turns the map's level number into the panel header.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour
{
	public FadeLayer fadeLayer;
	public tk2dTextMesh txtLevel;
	
	public GameObject leaderboardsButton;
	public GameObject achievementsButton;
	
	/// <summary>
	/// Reset in ShowMenu; after one choice, further clicks are ignored until the menu is shown
	/// again.
	/// </summary>
	private bool actionSelected;
	
	/// <summary>
	/// The panel slides between local y -400 and 0 over 0.5 seconds; continueAction waits the same
	/// showSpeed, so it resumes play once the slide has ended.
	/// </summary>
	private float offscreen = 400f;
	private float showSpeed = 0.5f;
	
	public void continueClicked() {
		if(!actionSelected) {
			actionSelected = true;
			StopCoroutine("continueAction");
			StartCoroutine("continueAction");
		}
	}
	
	public void restartClicked() {
		if(!actionSelected) {
			NoodleBackHandler.backHandlerInstance.PopStack();
			actionSelected = true;
			StopCoroutine("restartAction");
			StartCoroutine("restartAction");
		}
	}
	
	public void quitClicked() {
		if(!actionSelected) {
			NoodleBackHandler.backHandlerInstance.PopStack();
			actionSelected = true;
			StopCoroutine("quitAction");
			StartCoroutine("quitAction");
		}
	}
	
	public void ShowMenu() {
		// Replaces the top back-stack entry, so the back action now resumes play through
		// continueClicked.
		NoodleBackHandler.backHandlerInstance.PopStack();
		NoodleBackHandler.backHandlerInstance.PushToBackStack(continueClicked);
		
		actionSelected = false;
		Game.Instance.player.inControl = false;
		fadeLayer.FadeIn(0);
		
		txtLevel.text = getLevelText(Game.Instance.map.currentLevel);
		
		Game.Instance.player.inControl = false;
		gameObject.transform.localPosition = new Vector3(0,-offscreen,0);
		gameObject.SetActive(true);
		LeanTween.moveLocalY(gameObject, 0, showSpeed).setEase(LeanTweenType.easeOutExpo);
		
		leaderboardsButton.transform.localPosition = new Vector3(0,-60, 0);
		LeanTween.moveLocalY(leaderboardsButton, 0, 1).setEase(LeanTweenType.easeOutExpo);
		
		achievementsButton.transform.localPosition = new Vector3(0,-60, 0);
		LeanTween.moveLocalY(achievementsButton, 0, 1).setEase(LeanTweenType.easeOutExpo);
	}
	
	public void HideMenu() {

		leaderboardsButton.transform.localPosition = new Vector3(0,0, 0);
		LeanTween.moveLocalY(leaderboardsButton, -60, 1).setEase(LeanTweenType.easeOutExpo);
		
		achievementsButton.transform.localPosition = new Vector3(0,0, 0);
		LeanTween.moveLocalY(achievementsButton, -60, 1).setEase(LeanTweenType.easeOutExpo);
		
		gameObject.transform.localPosition = new Vector3(0,0,0);
		LeanTween.moveLocalY(gameObject, -offscreen, showSpeed).setEase(LeanTweenType.easeInExpo).setOnComplete(disableMenu);
		
		
	}
	
	private void disableMenu() {
		fadeLayer.FadeOut(0);
	}

	private IEnumerator continueAction() { 
		HideMenu();
		yield return new WaitForSeconds(showSpeed);
		// After unpausing, the back entry is swapped back to the HUD's pause handler, so back
		// pauses the game again.
		Game.Instance.hud.unpause();
		NoodleBackHandler.backHandlerInstance.PopStack();
		NoodleBackHandler.backHandlerInstance.PushToBackStack(Game.Instance.hud.pauseClicked);		
		yield return null;
	}
	
	private IEnumerator restartAction() { 
		HideMenu();
		TransitionScript.Instance.FadeOut();
		// Waits for whichever is longer, the screen fade or the panel slide, before resetting;
		// with a fade time of 1 and a slide of 0.5 the wait is 1 second.
		yield return new WaitForSeconds(Mathf.Max(TransitionScript.Instance.FadeTime, showSpeed));
		Game.Instance.hud.unpause();
		Game.Instance.Reset();
		yield return null;
	}
	
	private IEnumerator quitAction() {
		TransitionScript.Instance.FadeOut();
		yield return new WaitForSeconds(TransitionScript.Instance.FadeTime);
		tk2dSpriteAnimator.g_Paused = false;
		Application.LoadLevel("TitleScreen");
		yield return null;
	}

	/// <summary>
	/// Levels 1 to 12 map to world and stage, three stages per world: level 5 gives LEVEL 2 - 2,
	/// and any other number, such as 13 or 0, gives FINAL FIGHT. Endless mode shows the raw number
	/// with group separators, e.g. 1234 as 1,234 under an English culture.
	/// </summary>
	public string getLevelText(int level) {
		string levelString = string.Empty;
		if(Game.gameMode == GameMode.EndlessMode) {
			levelString = "ENDLESS MODE: LEVEL "+level.ToString("N0");
		} else {
			string prefix = string.Empty;
			if(Game.gameMode == GameMode.HardMode) {
				prefix = "HARD MODE: ";
			}
			if(level == 1) {
				levelString = prefix+"LEVEL 1 - 1";
			} else if(level == 2) {
				levelString = prefix+"LEVEL 1 - 2";
			} else if(level == 3) {
				levelString = prefix+"LEVEL 1 - 3";
			} else if(level == 4) {
				levelString = prefix+"LEVEL 2 - 1";
			} else if(level == 5) {
				levelString = prefix+"LEVEL 2 - 2";
			} else if(level == 6) {
				levelString = prefix+"LEVEL 2 - 3";
			} else if(level == 7) {
				levelString = prefix+"LEVEL 3 - 1";
			} else if(level == 8) {
				levelString = prefix+"LEVEL 3 - 2";
			} else if(level == 9) {
				levelString = prefix+"LEVEL 3 - 3";
			} else if(level == 10) {
				levelString = prefix+"LEVEL 4 - 1";
			} else if(level == 11) {
				levelString = prefix+"LEVEL 4 - 2";
			} else if(level == 12) {
				levelString = prefix+"LEVEL 4 - 3";
			} else {
				levelString = prefix+"FINAL FIGHT";
			}
		}
		
		return levelString;
	}
}
