/*
 * Runs the level-cleared upgrade choice. activate takes control from the player, grants progress
 * achievements, dims three choice buttons, hides OK and rolls up to three distinct upgrades whose
 * flags are still 0, hiding empty slots. When stats are maxed, it shows a message and enables OK
 * straight away. Picking a button highlights it, shows its name and text and enables OK.
 * onContinue then marks one-time upgrades as taken, applies the pick through updateStats, disables
 * all buttons and fades out before the level is deleted.
 */
using UnityEngine;
using System.Collections;

public class UpgradeMenu : MonoBehaviour
{
	public GameObject container;
	public tk2dTextMesh levelText;
	public tk2dTextMesh nameText;
	public tk2dTextMesh descriptionText;
	
	public MovieClip button1;
	public MovieClip button2;
	public MovieClip button3;
	
	public CustomUIButton okButton;
	
	/// <summary>
	/// Upgrade ids run from 1 to 11; each id minus one indexes playerStats.upgrades and picks the
	/// button clip's frame.
	/// </summary>
	private int item1;
	private int item2;
	private int item3;
	private int selectedItem;
	private bool buttonActive;
	
	public GameObject maxedMessage;
	public GameObject upgradesContainer;
	
	public void activate() {
		Game.Instance.player.inControl = false;
		
		// In endless mode, clearing level 15 or higher gives only the higher achievement, and
		// levels 5 to 14 give the lower one.
		if(Game.gameMode == GameMode.NormalMode && Game.Instance.map.currentLevel == 1) {
			AchievementHandler.Instance.SetValue(ACHIEVEMENT.NOOB, 1);
		} else if(Game.gameMode == GameMode.EndlessMode) {
			if(Game.Instance.map.currentLevel >= 15) {
				AchievementHandler.Instance.SetValue(ACHIEVEMENT.ENDLESS_MASTER, 1);
			} else if(Game.Instance.map.currentLevel >= 5) {
				AchievementHandler.Instance.SetValue(ACHIEVEMENT.ENDLESS_FUN, 1);
			}
		}
		
		buttonActive = false;
		okButton.gameObject.SetActive(false);
		okButton.EnableButton(false, false);
		button1.GetComponent<CustomUIButton>().EnableButton(true, false);
		button2.GetComponent<CustomUIButton>().EnableButton(true, false);
		button3.GetComponent<CustomUIButton>().EnableButton(true, false);
		button1.currentSprite.color = new Color(1,1,1,0.5f);
		button2.currentSprite.color = new Color(1,1,1,0.5f);
		button3.currentSprite.color = new Color(1,1,1,0.5f);
		// 0 is kept when a roll below finds no free slot, and that button is hidden.
		item1 = 1;
		item2 = 0;
		item3 = 0;
		selectedItem = 1;

		rollButtons();
		button2.gameObject.SetActive(item2 > 0);
		button3.gameObject.SetActive(item3 > 0);
		selectedItem = item1;
		getText();
		getLevelText();
		nameText.text = string.Empty;
		descriptionText.text = string.Empty;
		
	}
	
	
	
	private void rollButtons() {
		// When maxed, no roll happens: the items stay 1, 0 and 0, the upgrade panel is hidden, and
		// OK is enabled so the player can continue without choosing.
		if(Game.playerStats.IsMaxed()) {
			maxedMessage.SetActive(true);
			upgradesContainer.SetActive (false);
			activateButton();
			return;
		} else {
			maxedMessage.SetActive(false);
			upgradesContainer.SetActive (true);
		}
		
		// The start is 1 to 11.
		int upgrade = Random.Range(1,12);
		
		// A linear probe from a random start, wrapping 11 back to 1, tries each of the 11 upgrades
		// once; e.g. a start of 10 with 10 and 11 taken checks 10, then 11, then 1. If none is
		// free, item1 keeps 1.
		for(int i=0; i<11; ++i) {
			if(Game.playerStats.upgrades[upgrade-1] == 0) {
				item1 = upgrade;
				button1.gotoAndStop(upgrade-1);
				break;
			} else {
				upgrade++;
				if(upgrade > 11) {
					upgrade = 1;
				}
			}
		}
		
		upgrade = Random.Range(1,12);
		
		for(int i=0; i<11; ++i) {
			// Must differ from item1. If fewer than two upgrades are free, item2 stays 0.
			if(Game.playerStats.upgrades[upgrade-1] == 0 && upgrade != item1) {
				item2 = upgrade;
				button2.gotoAndStop(upgrade-1);
				break;
			} else {
				upgrade++;
				if(upgrade > 11) {
					upgrade = 1;
				}
			}
		}
		
		upgrade = Random.Range(1,12);
		
		for(int i=0; i<11; ++i) {
			// The third pick must also differ from the first two; item3 stays 0 when fewer than
			// three upgrades are free.
			if(Game.playerStats.upgrades[upgrade-1] == 0 && upgrade != item1 && upgrade != item2) {
				item3 = upgrade;
				button3.gotoAndStop(upgrade-1);
				break;
			} else {
				upgrade++;
				if(upgrade > 11) {
					upgrade = 1;
				}
			}
		}
	}
	
	public void onUpgrade1() {
		activateButton();
		// All three are dimmed to half alpha before the chosen one is made opaque, so only one
		// ever looks selected.
		button1.currentSprite.color = new Color(1,1,1,0.5f);
		button2.currentSprite.color = new Color(1,1,1,0.5f);
		button3.currentSprite.color = new Color(1,1,1,0.5f);
		button1.currentSprite.color = Color.white;
		selectedItem = item1;
		getText();
	}
	
	public void onUpgrade2() {
		activateButton();
		button1.currentSprite.color = new Color(1,1,1,0.5f);
		button2.currentSprite.color = new Color(1,1,1,0.5f);
		button3.currentSprite.color = new Color(1,1,1,0.5f);
		button2.currentSprite.color = Color.white;
		selectedItem = item2;
		getText();
	}
	
	public void onUpgrade3() {
		activateButton();
		button1.currentSprite.color = new Color(1,1,1,0.5f);
		button2.currentSprite.color = new Color(1,1,1,0.5f);
		button3.currentSprite.color = new Color(1,1,1,0.5f);
		button3.currentSprite.color = Color.white;
		selectedItem = item3;
		getText();
	}
	
	private void activateButton () {
		buttonActive = true;
		okButton.gameObject.SetActive(true);
		okButton.EnableButton(true, false);
	}
	
	public void onContinue() {
		// buttonActive is set only by activateButton and cleared below, so OK acts once per
		// selection.
		if(buttonActive) {
			if(!Game.playerStats.IsMaxed()) {
				// Only ids 3 and 5 to 11 are one-time; 1, 2 and 4 stay in the pool and can be
				// offered again.
				if(selectedItem == 3 || selectedItem == 5 || selectedItem == 6 || selectedItem == 7
					|| selectedItem == 8 || selectedItem == 9 || selectedItem == 10 || selectedItem == 11) {
					Game.playerStats.upgrades[selectedItem-1] = 1;
				}
				
				// Once max health reaches the cap, counting this pick, whatever was picked is also
				// marked taken.
				if(Game.playerStats.maxHealth + (selectedItem == 1 ? 1 : 0) >= PlayerStats.maxHealthUpdate) {
					Game.playerStats.upgrades[selectedItem-1] = 1;
				}
				
				
				okButton.EnableButton(false, false);
				button1.GetComponent<CustomUIButton>().EnableButton(false, false);
				button2.GetComponent<CustomUIButton>().EnableButton(false, false);
				button3.GetComponent<CustomUIButton>().EnableButton(false, false);
				Game.playerStats.updateStats(selectedItem);
				// HELPING_HAND is granted on every applied pick; with maxed stats, nothing is
				// applied or granted, but the menu still exits.
				AchievementHandler.Instance.SetValue(ACHIEVEMENT.HELPING_HAND, 1);
			}
			buttonActive = false;
			StopCoroutine("ExitMenu");
			StartCoroutine("ExitMenu");
		}
	}
	
	public IEnumerator ExitMenu() { 
		// The level is deleted only after the screen fade has run for its FadeTime.
		TransitionScript.Instance.FadeOut();
		yield return new WaitForSeconds(TransitionScript.Instance.FadeTime);
		Game.Instance.deleteLevel();
		yield return null;
	}
	
	private void getLevelText() {
		// Endless shows the raw level number; otherwise levels 1 to 12 become world and stage,
		// three per world, and any other level leaves the previous text unchanged.
		if(Game.gameMode == GameMode.EndlessMode) {
			levelText.text = "LEVEL "+Game.Instance.map.currentLevel.ToString("N0")+" CLEARED!";
		} else {
			if(Game.Instance.map.currentLevel == 1) {
				levelText.text = "LEVEL 1 - 1 CLEARED!";
			} else if(Game.Instance.map.currentLevel == 2) {
				levelText.text = "LEVEL 1 - 2 CLEARED!";
			} else if(Game.Instance.map.currentLevel == 3) {
				levelText.text = "LEVEL 1 - 3 CLEARED!";
			} else if(Game.Instance.map.currentLevel == 4) {
				levelText.text = "LEVEL 2 - 1 CLEARED!";
			} else if(Game.Instance.map.currentLevel == 5) {
				levelText.text = "LEVEL 2 - 2 CLEARED!";
			} else if(Game.Instance.map.currentLevel == 6) {
				levelText.text = "LEVEL 2 - 3 CLEARED!";
			} else if(Game.Instance.map.currentLevel == 7) {
				levelText.text = "LEVEL 3 - 1 CLEARED!";
			} else if(Game.Instance.map.currentLevel == 8) {
				levelText.text = "LEVEL 3 - 2 CLEARED!";
			} else if(Game.Instance.map.currentLevel == 9) {
				levelText.text = "LEVEL 3 - 3 CLEARED!";
			} else if(Game.Instance.map.currentLevel == 10) {
				levelText.text = "LEVEL 4 - 1 CLEARED!";
			} else if(Game.Instance.map.currentLevel == 11) {
				levelText.text = "LEVEL 4 - 2 CLEARED!";
			} else if(Game.Instance.map.currentLevel == 12) {
				levelText.text = "LEVEL 4 - 3 CLEARED!";
			}
		}
	}
	
	private void getText() {
		// Ids outside 1 to 11, such as the 0 of an empty slot, leave both texts as they were.
		if(selectedItem == 1) {
			nameText.text = "VALIANT HEART";
			descriptionText.text = "Increase maximum health by one";
		} else if(selectedItem == 2) {
			nameText.text = "LOOT HOARDER";
			descriptionText.text = "Increase points gained from pickups by 10%";
		} else if(selectedItem == 3) {
			nameText.text = "DOUBLE JUMP";
			descriptionText.text = "You can perform a second jump while airborne";
		} else if(selectedItem == 4) {
			nameText.text = "CHARGE";
			descriptionText.text = "Slightly increase attack range";
		} else if(selectedItem == 5) {
			nameText.text = "POTION OF RESTORATION";
			descriptionText.text = "Restores you to full health";
		} else if(selectedItem == 6) {
			nameText.text = "FLYERS FRIGHT";
			descriptionText.text = "Bats will no longer chase you";
		} else if(selectedItem == 7) {
			nameText.text = "VAMPIRIC";
			descriptionText.text = "Slayin enemies sometimes restores one health point";
		} else if(selectedItem == 8) {
			nameText.text = "AIR STRIKE";
			descriptionText.text = "You can attack twice while airborne";
		} else if(selectedItem == 9) {
			nameText.text = "RESURRECTION";
			descriptionText.text = "A one time bonus that restores you to full health when you receive a killing blow";
		} else if(selectedItem == 10) {
			nameText.text = "MONSTER HUNTER";
			descriptionText.text = "Increase points gained from enemies by 10%";
		} else if(selectedItem == 11) {
			nameText.text = "POTENT POTION";
			descriptionText.text = "Potions restore 2 points of health instead of 1";
		}
	}
}
