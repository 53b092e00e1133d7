/*
 * Walks through the menu scenes: title, settings, mode select, pause, tutorial, game over, the
 * combo bar and the achievement reports. The tests use clicks, taps, keys and focus loss, and read
 * scene names, HUD text from Show, saved prefs, Social scores and achievements, and console output
 * captured by Logged. Restart boots again from the prefs file of the previous run, so settings,
 * unlocks and the tutorial opt-out are checked across program starts.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void TitlePlaysMenuMusicFadesInAndATapStartsModeSelectButNotAPressOnAButton()
    {
        Boot();
        Run("wait 1");
        Assert.Equal("menu", AudioManager.Instance.PlayingMusic);
        // An alpha of 0 after 1 s means the fade-in on the title has finished.
        Assert.Equal(0, TransitionScript.Instance.alpha);

        Assert.Contains("[Social] leaderboards", Logged(() => Run("click leaderboard", "wait 1")));
        // Pressing the title's buttons does not count as the tap that starts the game, so the
        // scene stays TitleScreen.
        Run("click settings", "wait 1", "click continue", "wait 1");
        Assert.Equal("TitleScreen", Engine.SceneName);

        Run("tap", "wait 1");
        Assert.Equal("ModeSelect", Engine.SceneName);
    }

    [Fact]
    public void SettingsToggleSoundAndMusicKeepThemAfterARestartAndSignIn()
    {
        Boot();
        Run("click settings", "wait 1");
        string screen = Show();
        Assert.Matches(@"supportId: \d{6}", screen);
        Assert.Contains("version: v1.0", screen);
        // The settings rows show their checkbox sprite name and a 2 next to it.
        Assert.Contains("sound [settings_checkbox_on 2]", screen);

        Run("click sound", "click music");
        Assert.Contains("sound [settings_checkbox_off 2], music [settings_checkbox_off 2]", Show());
        // With sound off, PlaySound does not raise soundsPlayed, and with music off no music is
        // playing.
        int played = AudioManager.Instance.soundsPlayed;
        AudioManager.Instance.PlaySound("coin");
        Assert.Equal(played, AudioManager.Instance.soundsPlayed);
        Assert.Null(AudioManager.Instance.PlayingMusic);

        // The sign-in button toggles, and its label switches between SIGN OUT and SIGN IN.
        Run("click signIn");
        Assert.Contains("signInText: SIGN OUT", Show());
        Run("click signIn");
        Assert.Contains("signInText: SIGN IN", Show());
        string services = Logged(() => Run("click leaderboards", "click achievements", "click moreGames"));
        Assert.Contains("[Social] leaderboards", services);
        Assert.Contains("[Social] achievements", services);
        Assert.Contains("[News] more games", services);
        Run("click continue", "wait 1");

        // After a program restart, both checkboxes are still off and no music is playing.
        Restart();
        Run("click settings", "wait 1");
        Assert.Contains("sound [settings_checkbox_off 2], music [settings_checkbox_off 2]", Show());
        Assert.Contains("music: none", Show());
    }

    [Fact]
    public void ModeSelectShowsBestScoresKeepsClosedModesShutAndLeadsToTheGameOrBack()
    {
        // No unlock flags are saved, so hard mode shows LOCKED and clicking it leaves the scene
        // unchanged.
        Boot(false, 0, "disableTutorial");
        // The high score is set after boot, and mode select shows it with a thousands separator:
        // 1,234.
        PlayerPrefs.SetInt("high_score", 1234);
        Run("tap", "wait 1");
        string screen = Show();
        Assert.Contains("normalScore: BEST: 1,234", screen);
        Assert.Contains("hardScore: LOCKED", screen);
        Run("click hard", "wait 1");
        Assert.Equal("ModeSelect", Engine.SceneName);
        // The endless unlock is saved while on mode select and is shown with a BEST of 0 once the
        // scene is entered again.
        PlayerPrefs.SetInt("endlessModeUnlocked", 1);
        Run("key escape", "wait 1");
        Assert.Equal("TitleScreen", Engine.SceneName);

        Run("tap", "wait 1");
        Assert.Contains("endlessScore: BEST: 0", Show());
        // Choosing normal plays the Intro, which leads to Main within 8 s.
        Run("click normal", "wait 1");
        Assert.Equal("Intro", Engine.SceneName);
        Run("wait 8");
        Assert.Equal("Main", Engine.SceneName);
    }

    [Fact]
    public void PauseButtonBackKeyAndFocusLossPauseAndTheMenuContinuesRestartsAndQuits()
    {
        StartGame();
        // The pause button, the escape key and focus loss each pause the game, and escape or
        // continue resumes it.
        Run("click pause", "wait 1");
        Assert.True(game.paused);
        Assert.Contains("pauseLevel: LEVEL 1 - 1", Show());
        Run("key escape", "wait 1");
        Assert.False(game.paused);

        Run("key escape", "wait 1");
        Assert.True(game.paused);
        Run("click continue", "wait 1");
        Assert.False(game.paused);

        Run("focus off", "wait 1");
        Assert.True(game.paused);
        player.x = 300;
        Run("click restart", "wait 1");
        Assert.False(game.paused);
        // Restart from the pause menu puts the player back at x 40.
        Assert.Equal(40, player.x, 1);

        Game.gameMode = GameMode.HardMode;
        // Three levels make up each stage, so level 4 is (4−1)/3+1 = 2, stage (4−1)%3+1 = 1, while
        // level 13 gets its own FINAL FIGHT label.
        Assert.Equal("HARD MODE: LEVEL 2 - 1", game.hud.pauseMenu.getLevelText(4));
        Assert.Equal("HARD MODE: FINAL FIGHT", game.hud.pauseMenu.getLevelText(13));
        Run("click pause", "wait 1", "click quit", "wait 1");
        Assert.Equal("TitleScreen", Engine.SceneName);
    }

    [Fact]
    public void TutorialShowsOnceOnLevel1AndDontShowAgainIsRemembered()
    {
        // Booting without disableTutorial shows the tutorial on level 1 and pauses the game until
        // it is closed.
        Boot();
        Run("tap", "wait 1", "click normal", "wait 1", "tap", "wait 3");
        Assert.Contains("tutorialText", Show());
        Assert.True(game.paused);
        Run("click close", "wait 1");
        Assert.False(game.paused);
        Assert.DoesNotContain("tutorialText", Show());

        Run("click pause", "wait 1", "click restart", "wait 2");
        // Within the same run, restarting the level does not bring the tutorial back.
        Assert.DoesNotContain("tutorialText", Show());

        Restart();
        // dontShowAgain is saved, so the tutorial stays hidden after the next program restart.
        Run("tap", "wait 1", "click normal", "wait 1", "tap", "wait 3", "click dontShowAgain", "wait 1");
        Assert.False(game.paused);
        Restart();
        Run("tap", "wait 1", "click normal", "wait 1", "tap", "wait 3");
        Assert.DoesNotContain("tutorialText", Show());
    }

    [Fact]
    public void GameOverShowsTheScoreStoresAndPostsTheHighestAndOffersRetryAndQuit()
    {
        StartGame();
        // The saved best of 50 is replaced by the run's 120, which is also posted to the normal
        // leaderboard.
        PlayerPrefs.SetInt("high_score", 50);
        Social.localUser.Authenticate(null);
        Game.scoreCounter.addPoints(120);
        Game.playerStats.health = 1;
        player.takeHit();
        Run("wait 5");
        Assert.Contains("gameOverScore: 120", Show());
        Assert.Equal(120, PlayerPrefs.GetInt("high_score"));
        Assert.Equal(120, Social.scores["YOUR_LEADERBOARD_ID_NORMAL"]);

        Run("click retry", "wait 2");
        Assert.True(player.alive);
        Assert.Equal(1, map.currentLevel);
        Assert.Equal(0, Game.scoreCounter.score);
        Game.scoreCounter.addPoints(10);
        Game.playerStats.health = 1;
        player.takeHit();
        Run("wait 5");
        // A later game over with 10 points leaves the stored best at 120.
        Assert.Equal(120, PlayerPrefs.GetInt("high_score"));
        Run("click menu", "wait 1");
        Assert.Equal("TitleScreen", Engine.SceneName);
    }

    [Fact]
    public void ComboBarShowsWhileACombosRuns()
    {
        StartGame();
        Only<Frog>();
        Frog frog = Enemy<Frog>();
        frog.ResetVariables();
        player.x = frog.x - 30;
        // The combo bar is hidden until a kill starts a combo, is gone again after 6 s, and the
        // modifier falls back to 1.
        Assert.DoesNotContain("comboModifier", Show());
        Run("click attack");
        Assert.Contains("comboModifier: 1.1", Show());
        Run("wait 6");
        Assert.DoesNotContain("comboModifier", Show());
        Assert.Equal(1, Game.comboSystem.modifier);
    }

    [Fact]
    public void AchievementsAreReportedForLevelOneUpgradesAndEndlessLevels()
    {
        StartGame();
        Social.localUser.Authenticate(null);
        // The first exit in normal mode reports NOOB, and picking an upgrade reports HELPING_HAND.
        ReachExit();
        Assert.True(Social.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_NOOB"));
        Run("click upgrade1", "click ok", "wait 2");
        Assert.True(Social.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_HELPING_HAND"));

        StartGame("endless");
        Social.localUser.Authenticate(null);
        // In endless mode the exit from level 4 does not report ENDLESS_FUN, but the exit from
        // level 5 does.
        map.currentLevel = 4;
        ReachExit();
        Assert.False(Social.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_ENDLESS_FUN"));
        Run("click upgrade1", "click ok", "wait 2");
        ReachExit();
        Assert.True(Social.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_ENDLESS_FUN"));
        Assert.False(Social.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_NOOB"));
        // The level is set to 15 while the upgrade menu is open, so ok moves to 16, and the exit
        // from there reports ENDLESS_MASTER.
        map.currentLevel = 15;
        Run("click upgrade1", "click ok", "wait 2");
        ReachExit();
        Assert.True(Social.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_ENDLESS_MASTER"));
    }
}
