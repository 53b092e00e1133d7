/*
 * Each builder given to Register runs when its scene is loaded by name. It starts with Services,
 * which makes the cross-scene audio and transition objects only when their static Instance is
 * missing, then adds a camera and the scene's own objects. The helpers stack: Obj makes and
 * parents an object, Sprite adds a sprite named after it plus a component, Button wires a target
 * and a message, and Text adds a text mesh. Main reads the static level as it is built, so that
 * field has to be set before the Main scene loads.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

/// <summary>
/// Builds the four scenes that the scripts load by name, as the engine's scene files would: the
/// objects, their inspector values and the wiring of their fields and buttons. Sprites are blank
/// placeholders named after their object.
/// </summary>
public static class Scenes
{
    /// <summary>Map.currentLevel in the Main scene, its inspector value (--level).</summary>
    public static int level;

    /// <summary>
    /// The names must match the strings passed to Application.LoadLevel exactly; Host.Boot loads
    /// "TitleScreen" right after this call.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("TitleScreen", BuildTitleScreen);
        Engine.RegisterScene("ModeSelect", BuildModeSelect);
        Engine.RegisterScene("Intro", BuildIntro);
        Engine.RegisterScene("Main", BuildMain);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        // Without a parent the object stays at the root; menus and fade layers are root objects,
        // and their children are attached here.
        if (parent != null) obj.transform.parent = parent.transform;
        obj.SetActive(active);
        return obj;
    }

    /// <summary>An object with a sprite and the component T, its clip's sprite wired.</summary>
    static T Sprite<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject obj = Obj(name, parent);
        tk2dSprite sprite = obj.AddComponent<tk2dSprite>();
        // The sprite is named after its object, so a button's spriteName equals its name until
        // something changes it; Host.Show prints the sprite name in brackets only when the two
        // differ.
        sprite.SetSprite(name);
        // Reuses a T already on the object, so Sprite<tk2dSprite> returns the sprite just added
        // instead of adding a second one.
        T component = obj.GetComponent<T>() ?? obj.AddComponent<T>();
        // MovieClip subclasses such as BasicEntity need currentSprite, since applyTransform writes
        // scale and alpha through it.
        if (component is MovieClip clip) clip.currentSprite = sprite;
        return component;
    }

    static tk2dTextMesh Text(string name, GameObject parent, string text = "")
    {
        tk2dTextMesh mesh = Obj(name, parent).AddComponent<tk2dTextMesh>();
        // Left empty by default; Host.Show skips empty texts, so such a mesh is not listed until a
        // script fills it.
        mesh.text = text;
        return mesh;
    }

    static CustomUIButton Button(string name, GameObject parent, Component target, string method)
    {
        CustomUIButton button = Sprite<CustomUIButton>(name, parent);
        button.sprite = button.GetComponent<tk2dSprite>();
        // A null target leaves the button inert on release, since OnMouseUpAsButton sends nothing
        // without a target; IsPressed still follows the pointer.
        button.target = target?.gameObject;
        // Sent with SendMessage on release, so it must name a method on a component of the target
        // object.
        button.method = method;
        return button;
    }

    static FadeLayer Fade(string name)
    {
        FadeLayer fade = Sprite<FadeLayer>(name);
        // Fade layers start inactive and are root objects, not children of the menu whose
        // fadeLayer field holds them.
        fade.gameObject.SetActive(false);
        return fade;
    }

    /// <summary>The objects kept across scenes, made by the first scene that finds them missing.</summary>
    static void Services()
    {
        // AudioManager.Awake stores the instance and calls DontDestroyOnLoad, so later scenes find
        // Instance set and skip making a second one.
        if (AudioManager.Instance == null) Obj("AudioManager").AddComponent<AudioManager>();
        if (TransitionScript.Instance == null)
        {
            TransitionScript transition = Sprite<TransitionScript>("Transition");
            transition.sprite = transition.GetComponent<tk2dSprite>();
            transition.SetDark();
        }
    }

    static GameObject MainCamera()
    {
        GameObject camera = Obj("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<tk2dCamera>();
        // Sits at z -10, while the objects built here start at z 0.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        return camera;
    }

    static void BuildTitleScreen()
    {
        Services();
        MainCamera();
        TitleScreen title = Obj("TitleScreen").AddComponent<TitleScreen>();
        title.logo = Sprite<tk2dSprite>("logo").gameObject;
        title.tapToStart = Sprite<tk2dSprite>("tapToStart");
        title.settingsButton = Button("settings", null, title, "settingsClicked");
        title.leaderboardButton = Button("leaderboard", null, title, "leaderboardClicked");

        // Unlike the menus in Main, SettingsMenu is built active, and its fade layer is a separate
        // root object.
        SettingsMenu settings = Obj("SettingsMenu").AddComponent<SettingsMenu>();
        GameObject menu = settings.gameObject;
        title.settingsMenu = settings;
        settings.fadeLayer = Fade("settingsFade");
        settings.sfxToggleSprite = Button("sound", menu, settings, "onSoundClicked").sprite;
        settings.musicToggleSprite = Button("music", menu, settings, "onMusicClicked").sprite;
        CustomUIButton signIn = Button("signIn", menu, settings, "gPlayClicked");
        settings.logInToggleSprite = signIn.sprite;
        // The label is a child of the sign-in button, so it moves and hides with it.
        settings.logInToggleText = Text("signInText", signIn.gameObject);
        settings.supportId = Text("supportId", menu);
        settings.version = Text("version", menu);
        // These four buttons are kept in no field; they act only through the message they send to
        // SettingsMenu.
        Button("leaderboards", menu, settings, "leaderboardClicked");
        Button("achievements", menu, settings, "achievementsClicked");
        Button("moreGames", menu, settings, "moreGamesClicked");
        Button("continue", menu, settings, "onContinueClicked");
    }

    static GameModePanel Panel(string name, GameMode mode, ModeSelectMenu menu, string method)
    {
        // Names derive from the mode name: Panel("hard", ...) makes hardPanel, with a button hard
        // and a text hardScore under it.
        GameModePanel panel = Obj(name + "Panel").AddComponent<GameModePanel>();
        panel.gameMode = mode;
        panel.button = Button(name, panel.gameObject, menu, method);
        panel.txtScore = Text(name + "Score", panel.gameObject);
        return panel;
    }

    static void BuildModeSelect()
    {
        Services();
        MainCamera();
        ModeSelectMenu menu = Obj("ModeSelectMenu").AddComponent<ModeSelectMenu>();
        menu.normalModePanel = Panel("normal", GameMode.NormalMode, menu, "onNormalModeSelected");
        menu.hardModePanel = Panel("hard", GameMode.HardMode, menu, "onHardModeSelected");
        menu.endlessModePanel = Panel("endless", GameMode.EndlessMode, menu, "onEndlessModeSelected");
        Button("back", null, menu, "onBackSelected");
    }

    static void BuildIntro()
    {
        Services();
        MainCamera();
        Intro intro = Obj("Intro").AddComponent<Intro>();
        intro.player = Sprite<tk2dSprite>("introPlayer");
        // Each animator goes on the same object as the sprite it animates.
        intro.playerAnimator = intro.player.gameObject.AddComponent<tk2dSpriteAnimator>();
        intro.king = Sprite<tk2dSprite>("king");
        intro.kingAnimator = intro.king.gameObject.AddComponent<tk2dSpriteAnimator>();
        intro.bubble = Sprite<tk2dSprite>("bubble").gameObject;
    }

    static void BuildMain()
    {
        Services();
        GameObject camera = MainCamera();
        // Game reaches the ProCamera2D view through camView; the shake and boundary components sit
        // on the same camera object.
        ProCamera2D camView = camera.AddComponent<ProCamera2D>();
        camera.AddComponent<ProCamera2DShake>();
        camera.AddComponent<ProCamera2DNumericBoundaries>();
        camera.AddComponent<CameraShake>();

        Game game = Obj("Game").AddComponent<Game>();
        Obj("FXManager").AddComponent<FXManager>();
        game.camView = camView;
        game.map = Obj("Map").AddComponent<Map>();
        // Copied once at build time, so changing Scenes.level affects only later loads of Main;
        // Host.Boot sets it before any scene is built.
        game.map.currentLevel = level;

        Player player = Sprite<Player>("Player");
        player.realW = 16;
        // The player's real box is 16 by 24 units, set here as its inspector value.
        player.realH = 24;
        player.head = Sprite<Head>("Head");
        // Head is a root object, not a child of the player, and starts inactive.
        player.head.gameObject.SetActive(false);
        camView.target = player.transform;
        game.player = player;

        TouchControls controls = Obj("TouchControls").AddComponent<TouchControls>();
        // Touch controls have no target or method: they send nothing and are read through
        // IsPressed while held, as the host's hold and release commands do.
        controls.left = Button("left", controls.gameObject, null, null);
        controls.right = Button("right", controls.gameObject, null, null);
        controls.jump = Button("jump", controls.gameObject, null, null);
        controls.attack = Button("attack", controls.gameObject, null, null);
        player.touchControls = controls;

        game.darkLevel = Sprite<DarkLevel>("DarkLevel");
        game.darkLevel.currentSprite = game.darkLevel.GetComponent<tk2dSprite>();
        // Starts inactive; Host.Show reports "dark" only while this object is active.
        game.darkLevel.gameObject.SetActive(false);

        HUD hud = Obj("HUD").AddComponent<HUD>();
        game.hud = hud;
        hud.pauseButton = Button("pause", hud.gameObject, hud, "pauseClicked");
        hud.levelText = Text("levelText", hud.gameObject);
        hud.scoreText = Text("score", hud.gameObject);
        hud.healthText = Text("health", hud.gameObject);
        hud.bossHealthBar = Obj("BossHealthBar", hud.gameObject).AddComponent<BossHealthBar>();
        hud.bossHealthBar.bar = Sprite<tk2dSprite>("bossHealth", hud.bossHealthBar.gameObject);
        hud.gameObject.AddComponent<MatchRotation>().matchTransform = camera.transform;
        // MatchRotation and ComboSystemHUD sit on the HUD object itself; the combo's parts are
        // children of the Combo container.
        ComboSystemHUD combo = hud.gameObject.AddComponent<ComboSystemHUD>();
        combo.container = Obj("Combo", hud.gameObject);
        combo.bar = Sprite<tk2dSprite>("comboBar", combo.container);
        combo.txtComboScore = Text("comboModifier", combo.container);

        // The Main menus are built inactive through Obj's third argument, with their children
        // under them; each menu's fade layer is a separate root object.
        PauseMenu pause = Obj("PauseMenu", null, false).AddComponent<PauseMenu>();
        hud.pauseMenu = pause;
        pause.fadeLayer = Fade("pauseFade");
        pause.txtLevel = Text("pauseLevel", pause.gameObject);
        // pauseLeaderboards and pauseAchievements are plain sprites with no CustomUIButton, so
        // Host.Show leaves them out of its button list.
        pause.leaderboardsButton = Sprite<tk2dSprite>("pauseLeaderboards", pause.gameObject).gameObject;
        pause.achievementsButton = Sprite<tk2dSprite>("pauseAchievements", pause.gameObject).gameObject;
        Button("continue", pause.gameObject, pause, "continueClicked");
        Button("restart", pause.gameObject, pause, "restartClicked");
        Button("quit", pause.gameObject, pause, "quitClicked");

        TutorialMenu tutorial = Obj("TutorialMenu", null, false).AddComponent<TutorialMenu>();
        hud.tutorialMenu = tutorial;
        tutorial.fadeLayer = Fade("tutorialFade");
        Text("tutorialText", tutorial.gameObject, "HOLD LEFT OR RIGHT TO RUN, TAP JUMP AND ATTACK");
        Button("close", tutorial.gameObject, tutorial, "onCloseTutorial");
        Button("dontShowAgain", tutorial.gameObject, tutorial, "onDontShowAgain");

        UpgradeMenu upgrade = Obj("UpgradeMenu", null, false).AddComponent<UpgradeMenu>();
        game.upgradeMenu = upgrade;
        upgrade.container = Obj("upgradeContainer", upgrade.gameObject);
        upgrade.levelText = Text("clearedText", upgrade.container);
        upgrade.nameText = Text("upgradeName", upgrade.container);
        upgrade.descriptionText = Text("upgradeDescription", upgrade.container);
        upgrade.upgradesContainer = Obj("upgrades", upgrade.container);
        // upgradesContainer must be assigned before these calls, since UpgradeButton parents each
        // button under it.
        upgrade.button1 = UpgradeButton("upgrade1", upgrade, "onUpgrade1");
        upgrade.button2 = UpgradeButton("upgrade2", upgrade, "onUpgrade2");
        upgrade.button3 = UpgradeButton("upgrade3", upgrade, "onUpgrade3");
        upgrade.okButton = Button("ok", upgrade.container, upgrade, "onContinue");
        upgrade.maxedMessage = Text("maxedMessage", upgrade.container, "ALL UPGRADES TAKEN").gameObject;

        WinMenu win = Obj("WinMenu", null, false).AddComponent<WinMenu>();
        game.winMenu = win;
        Text("winTitle", win.gameObject, "YOU WIN!");
        win.txtScore = Text("winScore", win.gameObject);
        win.txtUnlocked = Text("unlocked", win.gameObject, "HARD AND ENDLESS MODE UNLOCKED!");
        // Like the pause menu's, winLeaderboards is a plain sprite and not a CustomUIButton.
        win.leaderboardsButton = Sprite<tk2dSprite>("winLeaderboards", win.gameObject).gameObject;
        win.retryButton = Button("retry", win.gameObject, win, "retryClicked");
        win.quitButton = Button("menu", win.gameObject, win, "quitClicked");

        GameOverMenu gameOver = Obj("GameOverMenu", null, false).AddComponent<GameOverMenu>();
        game.gameOverMenu = gameOver;
        Text("gameOverTitle", gameOver.gameObject, "GAME OVER");
        gameOver.txtScore = Text("gameOverScore", gameOver.gameObject);
        // The names retry and menu repeat in WinMenu and GameOverMenu; Host.Run clicks the first
        // on-screen object with the name, so a click is unambiguous only while one of the two is
        // showing.
        gameOver.retryButton = Button("retry", gameOver.gameObject, gameOver, "retryClicked");
        gameOver.quitButton = Button("menu", gameOver.gameObject, gameOver, "quitClicked");
    }

    static MovieClip UpgradeButton(string name, UpgradeMenu menu, string method)
    {
        CustomUIButton button = Button(name, menu.upgradesContainer, menu, method);
        // A MovieClip is added beside the CustomUIButton and shares its sprite; the menu fields
        // get the clip, and the button is reached from it with GetComponent.
        MovieClip clip = button.gameObject.AddComponent<MovieClip>();
        clip.currentSprite = button.sprite;
        return clip;
    }
}
