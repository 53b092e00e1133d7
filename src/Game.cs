//
// Game is the main script for gameplay.
//
using UnityEngine;
using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;

/// <summary>
/// Game keeps the current level in map.currentLevel. Non-endless runs end at level 13: after the
/// upgrade at level 12 the level becomes 13, the boss level loads, and clearing it shows the win
/// menu.
/// </summary>
public class Game : MonoBehaviour
{

	//statics
	static Game instance;

	public static Game Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// Size of one map tile. Reset multiplies tile coordinates by these values to get player
	/// positions and camera boundaries.
	/// </summary>
	public static int tileW = 32;
	public static int tileH = 32;

	/// <summary>
	/// Only screenW is read here: it gives the right camera boundary of 2 * 480 = 960 on non-boss
	/// levels.
	/// </summary>
	public static int screenW = 480;
	public static int screenH = 320;

	//states
	const int STATE_PLAY = 1;
	/// <summary>
	/// Start sets state to 0, which no branch of handleState matches. Until the Invoke one second
	/// later, each step only updates effects, combos, the camera and runStats.
	/// </summary>
	const int STATE_GENERATE = 2;
	const int STATE_CLEANUP = 4;
	const int STATE_SHOWMENU = 5;
	const int STATE_MOVETONEXTLEVEL = 6;
	const int STATE_REBOOT = 7;

	/// <summary>
	/// Each fixed step's dt is multiplied by this. Movement code such as Head's position +=
	/// velocity * dt therefore works in this scaled unit.
	/// </summary>
	const float STEP_RATE = 30f;

	[Header("Game")]
	public FixedTimer fixedTimer;

	public int state;
	public bool paused;
	public static bool hardMode;

	//POJOs
	public RunStats runStats;

	public static TileInfo tileInfo;
	public static PlayerStats playerStats;
	public static ScoreCounter scoreCounter;
	public static ComboSystem comboSystem;

	/// <summary>
	/// Static, so it keeps its value across scene loads. Reset, handleState and Main's score
	/// helpers all branch on it.
	/// </summary>
	public static GameMode gameMode;

	//world
	public HUD hud;

	public Player player;
	public Map map;
	public DarkLevel darkLevel;
	public ProCamera2D camView;
	public ProCamera2DShake camShake;
	public bool scrolling;
	/// <summary>
	/// Static flag that handleState polls during STATE_PLAY. Reset clears it for every new level.
	/// </summary>
	public static bool endReached;

	/// <summary>
	/// True only while STATE_CLEANUP is counting cleanUpTimer up to 10.
	/// </summary>
	public bool cleanUp;
	public float cleanUpTimer;

	//Menus
	public UpgradeMenu upgradeMenu;

	public WinMenu winMenu;
	public GameOverMenu gameOverMenu;
	/// <summary>
	/// Per instance, so the tutorial shows at most once while this Game object lives.
	/// </summary>
	public bool seenTutorial = false;

	//debug constants
	public bool debugEnabled = true;

	public void Awake()
	{
		instance = this;
		// Starts the screen dark so that the FadeIn in Reset fades the level in from black.
		TransitionScript.Instance.SetDark();
	}

	// Use this for initialization
	public void Start()
	{
		if (camShake == null)
		{
			camShake = camView.GetComponent<ProCamera2DShake>();
		}
		//Pojos
		runStats = new RunStats();

		tileInfo = new TileInfo();
		playerStats = new PlayerStats();
		scoreCounter = new ScoreCounter();
		comboSystem = new ComboSystem();

		// The timer is replaced with a new one at every Start, so no steps left over from a
		// previous Game carry into this one.
		fixedTimer = new FixedTimer();
		//1000 / 30 = 33.333333
		fixedTimer.timeStep = 33f;

		state = 0;

		Achievements.Instance.RetrieveUserHighScore();

		// Debug builds with a level set in the inspector start at that level through startGame.
		// Every other case restarts from level 1.
		if (Debug.isDebugBuild)
		{
			if (map.currentLevel == 0)
			{
				this.Invoke("startNewGame", 1f);
			}
			else
			{
				this.Invoke("startGame", 1f);
			}
		}
		else
		{
			this.Invoke("startNewGame", 1f);
		}
	}

	// Generates a map and waits for it to be ready before playing.
	public void Reset()
	{
		//set timestep
		if (gameMode == GameMode.HardMode)
		{
			// Hard mode speeds up all scaled time by 10%. Every other mode resets timeScale to 1,
			// undoing any earlier speed-up or debug key.
			Time.timeScale = 1.1f;
		}
		else
		{
			Time.timeScale = 1f;
		}

		paused = false;
		endReached = false;

		hud.reset();
		map.reset();
		darkLevel.reset();

		ProCamera2DNumericBoundaries boundaries = camView.GetComponent<ProCamera2DNumericBoundaries>();

		//set BGM
		if (gameMode == GameMode.NormalMode ||
			gameMode == GameMode.HardMode)
		{
			if (map.currentLevel >= 13)
			{
				AudioManager.Instance.PlayMusic("boss");

				// For example, with mapH = 10 the top boundary is 9 * 32 = 288 and the bottom is
				// 32, so the first and last tile rows stay outside the view.
				boundaries.TopBoundary = (map.mapH - 1) * tileH;
				boundaries.BottomBoundary = tileH;
				boundaries.LeftBoundary = 0;
				boundaries.RightBoundary = 640f;
			}
			else
			{
				AudioManager.Instance.PlayMusic("game");

				boundaries.TopBoundary = (map.mapH - 1) * tileH;
				boundaries.BottomBoundary = tileH;
				boundaries.LeftBoundary = 0;
				boundaries.RightBoundary = 2 * screenW;
			}
		}
		else
		{
			AudioManager.Instance.PlayMusic("game");

			boundaries.TopBoundary = (map.mapH - 1) * tileH;
			boundaries.BottomBoundary = tileH;
			boundaries.LeftBoundary = 0;
			boundaries.RightBoundary = 2 * screenW;
		}

		// Places the player's centre half a body width into the start tile. For example, start
		// tile 3 with realW 20 gives x = 96 + 10 = 106.
		player.x = map.playerStartX * tileW + player.realW / 2;
		player.y = map.playerStartY * tileH + player.realH / 2;
		player.applyTransform();
		player.reset();

		// Snaps the camera to the player so the new level does not begin with a pan from the old
		// position.
		camView.MoveCameraInstantlyToPosition(new Vector2(player.x, player.y));
		camView.Move();

		TransitionScript.Instance.FadeIn();

		//Render Level name on screen
		hud.ShowLevelText(map.currentLevel);

		paused = false;
		state = STATE_PLAY;

		// The back button pauses during play. handleState pops this entry when the end is reached,
		// so each level pushes and pops one entry.
		NoodleBackHandler.backHandlerInstance.PushToBackStack(hud.pauseClicked);

		//keep track of whether or not we've seen the tutorial
		bool disableTut = PlayerPrefs.GetInt("disableTutorial", 0) > 0;
		// The tutorial shows only on level 1 of normal mode, once per Game, unless the
		// disableTutorial preference is above 0. Its close handler is pushed after the pause
		// handler.
		if (gameMode == GameMode.NormalMode &&
			map.currentLevel == 1 &&
			!seenTutorial &&
			!disableTut)
		{
			hud.tutorialMenu.ShowMenu();
			seenTutorial = true;

			NoodleBackHandler.backHandlerInstance.PushToBackStack(hud.tutorialMenu.onCloseTutorial);
		}
	}

	void Update()
	{
		//do debugging keyboard input
		if (Debug.isDebugBuild)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				Time.timeScale = 1f;
			}
			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				Time.timeScale = 0.75f;
			}
			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				Time.timeScale = 0.5f;
			}
			if (Input.GetKeyDown(KeyCode.Alpha4))
			{
				Time.timeScale = 0.25f;
			}

			//restart level
			if (Input.GetKeyDown(KeyCode.R))
			{
				Reset();
			}
		}

		//pause button
		hud.pauseButton.EnableButton(Instance.state == STATE_PLAY);

		// Runs as many fixed steps as the timer has accumulated this frame. Steps are drained even
		// while paused, so they do not pile up and replay all at once on unpause.
		fixedTimer.update();
		while (fixedTimer.step())
		{
			float dt = fixedTimer.dt * STEP_RATE;

			if (!paused)
			{
				if (FXManager.Instance != null)
				{
					FXManager.Instance.onEnterFrame(dt);
				}
				comboSystem.onEnterFrame(dt);

				handleState(dt);
				camView.Move(dt);
				runStats.poll();
			}
			fixedTimer.decrement();
		}

		// Freezes every tk2d sprite animation whenever the game is paused, not just the ones this
		// class drives.
		tk2dSpriteAnimator.g_Paused = paused;

		//statistics drawing
		if (Debug.isDebugBuild && debugEnabled)
		{
			Debugger.Instance.DrawRect(player.collisionRect, Color.white);
			Debugger.Instance.DrawRect(player.attackRect, Color.red);

			map.debugDraw();
		}
	}

	// Manages the game's states.
	public void handleState(float dt)
	{
		// The touch buttons follow player.inControl in every state, including menus and cleanup.
		player.touchControls.EnableButtons(player.inControl);

		if (state == STATE_PLAY)
		{
			//Stop playing and start generating map again when noodle gets to goal.
			if (endReached)
			{
				// Ending a level: fade out, then deleteLevel runs after the fade time and moves
				// GENERATE to CLEANUP.
				state = STATE_GENERATE;
				TransitionScript.Instance.FadeOut();
				this.Invoke("deleteLevel", TransitionScript.Instance.FadeTime);

				NoodleBackHandler.backHandlerInstance.PopStack();
			}
			else
			{
				player.update(dt);
				map.update(dt);
			}
		}
		else if (state == STATE_GENERATE)
		{
		}
		else if (state == STATE_CLEANUP)
		{
			//After certain time, erase enemies in scene which are away from noodle!
			cleanUp = true;
			// Enemy cleanup runs for 10 units of scaled dt, then the right menu opens. The menu is
			// the win menu on level 13 outside endless mode, the upgrade menu for any other living
			// player, and game over for a dead one.
			cleanUpTimer += dt;

			if (cleanUpTimer >= 10)
			{
				cleanUp = false;
				cleanUpTimer = 0;

				//if player is dead go to game over menu!
				if (player.alive)
				{
					if (gameMode != GameMode.EndlessMode &&
						map.currentLevel == 13)
					{
						winMenu.activate(scoreCounter.score);
						winMenu.gameObject.SetActive(true);
					}
					else
					{
						upgradeMenu.activate();
						upgradeMenu.gameObject.SetActive(true);

						if (map.currentLevel == 6)
						{
							// Asks for a store review after the upgrade menu for level 6 opens.
							Prime31.EtceteraAndroid.askForReviewNow("Please Rate Journey Below!");
						}
					}

					TransitionScript.Instance.FadeIn();
					state = STATE_SHOWMENU;
				}
				else
				{
					gameOverMenu.activate(scoreCounter.score);
					gameOverMenu.gameObject.SetActive(true);
					TransitionScript.Instance.FadeIn();
					state = STATE_SHOWMENU;
				}
			}
		}
		else if (state == STATE_MOVETONEXTLEVEL)
		{
			//if player is alive go to next room after upgrade
			if (player.alive)
			{
				// Reached when deleteLevel is called while a menu is showing.
				NoodleFlurryHandler.LevelComplete(gameMode, map.currentLevel);

				if (gameMode != GameMode.EndlessMode &&
					map.currentLevel == 13)
				{
					winMenu.gameObject.SetActive(false);
					startNewGame();
				}
				else
				{
					// state becomes STATE_REBOOT here, but Reset, reached through loadNewLevel or
					// loadBossLevel, sets it to STATE_PLAY before handleState returns.
					upgradeMenu.gameObject.SetActive(false);
					//Move to new level
					state = STATE_REBOOT;
					map.currentLevel++;

					if (gameMode == GameMode.EndlessMode)
					{
						loadNewLevel();
					}
					else if (map.currentLevel < 13)
					{
						loadNewLevel();
					}
					else
					{
						loadBossLevel();
					}
				}
			}
			//if player is dead, start game again
			else
			{
				gameOverMenu.gameObject.SetActive(false);
				startNewGame();
			}
		}
	}

	/// <summary>
	/// Resets the stats, score and run data and restarts at level 1.
	/// </summary>
	void startNewGame()
	{
		map.previousRoomType = RoomTypes.RoomEntrance;
		map.currentLevel = 1;

		playerStats.resetStats();
		scoreCounter.reset();
		runStats.reset();
		if (gameMode == GameMode.EndlessMode)
		{
			loadNewLevel();
		}
		else if (map.currentLevel < 13)
		{
			loadNewLevel();
		}
		else
		{
			loadBossLevel();
		}

	}

	/// <summary>
	/// Same as startNewGame but keeps map.currentLevel. A level of 13 or above outside endless mode
	/// loads the boss level.
	/// </summary>
	void startGame()
	{
		map.previousRoomType = RoomTypes.RoomEntrance;

		playerStats.resetStats();
		scoreCounter.reset();
		runStats.reset();
		if (gameMode == GameMode.EndlessMode)
		{
			loadNewLevel();
		}
		else if (map.currentLevel < 13)
		{
			loadNewLevel();
		}
		else
		{
			loadBossLevel();
		}
	}

	/// <summary>
	/// Called by Invoke after the fade-out. It moves GENERATE to CLEANUP and SHOWMENU to
	/// MOVETONEXTLEVEL, and does nothing in any other state.
	/// </summary>
	public void deleteLevel()
	{
		if (state == STATE_GENERATE)
		{
			state = STATE_CLEANUP;
		}
		else if (state == STATE_SHOWMENU)
		{
			state = STATE_MOVETONEXTLEVEL;
		}
	}

	public void loadNewLevel()
	{
		Reset();
	}

	public void loadBossLevel()
	{
		Reset();
	}

	/// <summary>
	/// Must be run with StartCoroutine. It waits for the fade-out to finish before loading the
	/// title scene.
	/// </summary>
	public IEnumerator SwitchToTitleScreen()
	{
		TransitionScript.Instance.FadeOut();
		yield return new WaitForSeconds(TransitionScript.Instance.FadeTime);

		Application.LoadLevel("TitleScreen");
		yield return null;
	}

	public void ShakeScreen(string preset)
	{
		camShake.ShakeUsingPreset(preset);
	}

	public void ShakeScreen(float duration = 0.5f, float strength = 10f)
	{
		// The same strength is applied on both axes. For example, ShakeScreen(1f, 5f) shakes by 5
		// horizontally and vertically for one second.
		camShake.Shake(duration, new Vector2(strength, strength), 5, 0.1f, -1f, new Vector3(0f, 0f, 3f), 0.01f, false);
	}

	void OnApplicationFocus(bool focus)
	{
		// Losing focus while unpaused goes through the HUD's pause handler, the same path as
		// tapping the pause button.
		if (!focus && !paused)
		{
			hud.pauseClicked();
		}
	}
}
