/*
 * Shows the victory window. activate plays end music, takes player control, enables and dims retry
 * and quit, shows the score and stores it as a high score. It also grants the mode's win
 * achievement and, if either extra mode was still locked, unlocks and saves both and shows a
 * notice. Update pulses the notice's alpha. Retry disables both buttons and fades before deleting
 * the level; quit fades and loads the title screen.
 */
using UnityEngine;
using System.Collections;

public class WinMenu : CustomWindow {
    
    public tk2dTextMesh txtScore;
	public tk2dTextMesh txtUnlocked;
	public GameObject leaderboardsButton;
	
	public CustomUIButton retryButton;
	public CustomUIButton quitButton;
	
	private float alpha = 0.5f;
	private bool alphaUp = true;
    
    public void activate(int score) {
		AudioManager.Instance.PlayMusic("end_music");
        Game.Instance.player.inControl = false;
		retryButton.EnableButton(true, false);
		quitButton.EnableButton(true, false);
		retryButton.sprite.color = new Color(1,1,1,0.5f);
		quitButton.sprite.color = new Color(1,1,1,0.5f);
		
		// N0 adds group separators with no decimals, e.g. 12345 as 12,345 under an English
		// culture.
		txtScore.text = score.ToString("N0");
		
		Main.storeHighScore(score, true);
		
		if(Game.gameMode == GameMode.NormalMode) {
			AchievementHandler.Instance.SetValue(ACHIEVEMENT.CHAMPION, 1);
		} else if(Game.gameMode == GameMode.HardMode) {
			AchievementHandler.Instance.SetValue(ACHIEVEMENT.TOO_EASY, 1);
		}
		
		// Both modes unlock together, so the notice appears only on a win that finds either one
		// still locked; later wins hide it.
		if(!Main.hardModeUnlocked || !Main.endlessModeUnlocked) {
			txtUnlocked.gameObject.SetActive(true);
			Main.hardModeUnlocked = true;
			Main.endlessModeUnlocked = true;
			PlayerPrefs.SetInt("hardModeUnlocked", 1);
			PlayerPrefs.SetInt("endlessModeUnlocked", 1);
			PlayerPrefs.Save();
		} else {
			txtUnlocked.gameObject.SetActive(false);
		}
		
		leaderboardsButton.transform.localPosition = new Vector3(0,0, 0);
		LeanTween.moveLocalY(leaderboardsButton, -60, 1).setEase(LeanTweenType.easeOutExpo);
    }
	
	public void Update() {
		// Alpha ramps from 0.25 to 1 and back at one unit per second, about 0.75 seconds each way.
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
		txtUnlocked.color = new Color(1,1,1,alpha);
	}
	
	public void retryClicked() { 
		StopCoroutine("ExitMenu");
		StartCoroutine("ExitMenu");
	}
	
	public void quitClicked() {
		StopCoroutine("QuitAction");
		StartCoroutine("QuitAction");
	}
   
 
	public IEnumerator ExitMenu() { 
		leaderboardsButton.transform.localPosition = new Vector3(0,-60, 0);
		LeanTween.moveLocalY(leaderboardsButton, 0, 1).setEase(LeanTweenType.easeOutExpo);
		retryButton.EnableButton(false, false);
		quitButton.EnableButton(false, false);
		TransitionScript.Instance.FadeOut();
		yield return new WaitForSeconds(TransitionScript.Instance.FadeTime);
		Game.Instance.deleteLevel();
		yield return null;
	}
	
	public IEnumerator QuitAction() { 
		retryButton.EnableButton(false, false);
		quitButton.EnableButton(false, false);
		TransitionScript.Instance.FadeOut();
		yield return new WaitForSeconds(TransitionScript.Instance.FadeTime);
		Application.LoadLevel("TitleScreen");
		yield return null;
	}
}
