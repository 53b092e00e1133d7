/*
 * Shows the tutorial panel. ShowMenu uses a 0.9 scale on 1024x768 and 2048x1536 screens, places
 * the panel offscreen and starts a coroutine. That coroutine fades in the backdrop, pauses the
 * game after 0.1 seconds and slides the panel up after another 0.8. Closing, or choosing not to
 * show it again (which also saves disableTutorial as 1), pops the back entry and slides the panel
 * out after a 0.2 second delay. It then unpauses the HUD after showSpeed.
 */
using UnityEngine;
using System.Collections;

public class TutorialMenu : MonoBehaviour {
	
	public FadeLayer fadeLayer;
	
	/// <summary>
	/// Reset on each show; only the first close or don't-show choice acts.
	/// </summary>
	private bool actionSelected;
	
	private float offscreen = 400f;
	private float showSpeed = 0.5f;
	
	public void ShowMenu() {
		actionSelected = false;
		
		Size screenSize = Game.Instance.hud.screenSize;
		if((screenSize.width == 1024 && screenSize.height == 768) || (screenSize.width == 2048 && screenSize.height == 1536)) {
			transform.localScale = new Vector3(0.9f, 0.9f, 1);
		} else {
			transform.localScale = Vector3.one;
		}
		
		gameObject.transform.localPosition = new Vector3(0,-offscreen,0);
		gameObject.SetActive(true);
		
		StopCoroutine("ShowMenuAnimated");
		StartCoroutine("ShowMenuAnimated");
		
	}
	
	private IEnumerator ShowMenuAnimated () {
		fadeLayer.FadeIn(0);
		yield return new WaitForSeconds(0.1f);
		Game.Instance.paused = true;
		yield return new WaitForSeconds(0.8f);
		LeanTween.moveLocalY(gameObject, 0, showSpeed).setEase(LeanTweenType.easeOutExpo);
		yield return null;
	}
	
	public void HideMenu() {
		gameObject.transform.localPosition = new Vector3(0,0,0);
		LeanTween.moveLocalY(gameObject, -offscreen, showSpeed).setEase(LeanTweenType.easeInExpo).setOnComplete(disableMenu).setDelay(0.2f);
	}
	
	private void disableMenu() {
		fadeLayer.FadeOut(0);
	}
	
	public void onDontShowAgain () {
		if(!actionSelected) {
			NoodleBackHandler.backHandlerInstance.PopStack();
			actionSelected = true;
			PlayerPrefs.SetInt("disableTutorial", 1);
			PlayerPrefs.Save();
			StopCoroutine("continueAction");
			StartCoroutine("continueAction");
		}
	}
	
	public void onCloseTutorial () {
		if(!actionSelected) {
			NoodleBackHandler.backHandlerInstance.PopStack();
			actionSelected = true;
			StopCoroutine("continueAction");
			StartCoroutine("continueAction");
		}
	}
	
	private IEnumerator continueAction() { 
		HideMenu();
		yield return new WaitForSeconds(showSpeed);
		Game.Instance.hud.unpause();
		yield return null;
	}
}
