/*
 * Covers the player's movement against tiles, level flow through the exit and upgrade menu, death
 * and resurrection, the game modes, dark levels, the camera and its shake, the debug keys and the
 * upgrade stats. Most tests start a normal game with only bats active, send input through Run
 * commands and read positions, static state and HUD text from Show. HighestJump measures how far y
 * rises, and PlacePlayer and ReachExit place the player on the 32-unit tile grid. Restart-free
 * tests rely on StartGame booting from an empty prefs file each time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Starts from the current y, runs the commands and then tracks the highest y over 45 steps,
    /// about 1.5 s, returning peak minus start. Height gained during the commands counts only if it
    /// is still the highest once sampling begins.
    /// </summary>
    static float HighestJump(params string[] commands)
    {
        float start = player.y, top = start;
        Run(commands);
        for (int step = 0; step < 45; step++)
        {
            Steps(1);
            top = System.Math.Max(top, player.y);
        }
        return top - start;
    }

    [Fact]
    public void NewGameStartsOnLevel1AndThePlayerRunsJumpsAndAttacks()
    {
        StartGame();
        Only<Bat>();
        Assert.Equal(1, map.currentLevel);
        Assert.Contains("levelText: LEVEL 1 - 1", Show());

        float x = player.x;
        Run("hold right", "wait 1", "release right");
        // Holding right for 1 s moves the player 80 to 100 units.
        Assert.InRange(player.x - x, 80, 100);

        // Without an upgrade the second click does nothing in the air, so the gain stays between
        // 60 and 90.
        float single = HighestJump("click jump", "wait 0.2", "click jump");
        Assert.InRange(single, 60, 90);
        // Upgrade 3 gives the double jump, and the same input then gains more than 40 units over
        // the single jump.
        Game.playerStats.updateStats(3);
        Assert.True(HighestJump("click jump", "wait 0.2", "click jump") > single + 40, "DOUBLE JUMP jumps again in the air");

        Run("hold attack");
        Assert.True(player.attacking);
        Run("release attack");
    }

    [Fact]
    public void SolidTilesStopThePlayerFromTheSideAndCarryItFromBelow()
    {
        StartGame();
        Only<Bat>();
        // Tile (12, 1) puts the player at x 12·32+16 = 400 and y 1·32+12 = 44.
        PlacePlayer(12, 1);
        Run("hold right", "wait 1");
        // Running right stops at x 14·32−8 = 440, blocked by the solid tile in column 14.
        Assert.Equal(14 * 32 - 8, player.x, 1);
        Run("click jump", "wait 1.5", "release right");
        Assert.True(player.x > 14 * 32, "over the step");
        // After jumping over the step, the player stands one tile higher, at y 2·32+12 = 76, and
        // is no longer airborne.
        Assert.Equal(2 * 32 + 12, player.y, 1);
        Assert.False(player.airborne);
    }

    [Fact]
    public void ExitOpensTheUpgradeMenuAndOkAppliesThePickAndStartsTheNextLevel()
    {
        StartGame();
        Only<Bat>();
        Game.playerStats.maxHealth = 5;
        // Maxing upgrades 3 to 10 leaves only 0, 1 and 2, so the three buttons show frames 0, 1
        // and 2 in some order.
        for (int i = 3; i < 11; i++) Game.playerStats.upgrades[i] = 1;
        ReachExit();
        string menu = Show();
        Assert.Contains("clearedText: LEVEL 1 - 1 CLEARED!", menu);
        Assert.Contains("upgrade1, upgrade2, upgrade3", menu);
        // The ok button is absent until an upgrade has been picked.
        Assert.DoesNotContain(", ok", menu);
        int[] frames = new[] { "upgrade1", "upgrade2", "upgrade3" }.Select(b => Find<MovieClip>(b).currentFrame).ToArray();
        Assert.Equal(new[] { 0, 1, 2 }, frames.OrderBy(f => f));

        // IndexOf finds the button that shows frame 0, and adding 1 turns its index into the
        // button number.
        Run("click upgrade" + (System.Array.IndexOf(frames, 0) + 1));
        Assert.Contains("upgradeName: VALIANT HEART", Show());
        Assert.Contains("upgradeDescription: Increase maximum health by one", Show());
        Run("click ok", "wait 2");
        // Frame 0 is VALIANT HEART, which raises maxHealth from 5 to 6 and sets upgrades[0] to 1.
        Assert.Equal(6, Game.playerStats.maxHealth);
        Assert.Equal(1, Game.playerStats.upgrades[0]);
        Assert.Equal(2, map.currentLevel);
        Assert.False(game.upgradeMenu.gameObject.activeSelf);
        // Level 2 is labelled as stage 1 - 2.
        Assert.Contains("levelText: LEVEL 1 - 2", Show());
    }

    [Fact]
    public void TheReviewPromptIsAskedForAfterLevel6Only()
    {
        StartGame();
        Only<Bat>();
        // The first exit, from level 1, logs no rating prompt.
        Assert.DoesNotContain("[Review]", Logged(ReachExit));
        // The level is set to 6 while the upgrade menu is open, so ok advances to 7. It is then
        // set back to 6, and the next exit logs the prompt.
        map.currentLevel = 6;
        Run("click upgrade1", "click ok", "wait 2");
        Assert.Equal(7, map.currentLevel);
        map.currentLevel = 6;
        Assert.Contains("[Review] Please Rate", Logged(ReachExit));
    }

    [Fact]
    public void DeathFiresTheHeadThenTheGameOverMenuShowsTheScoreAndResurrectionSavesOnce()
    {
        StartGame();
        Only<Bat>();
        // Upgrade 9 makes a fatal hit at 1 health leave the player alive with 3 health.
        Game.playerStats.updateStats(9);
        Game.playerStats.health = 1;
        player.takeHit();
        Assert.True(player.alive);
        Assert.Equal(3, Game.playerStats.health);

        Game.scoreCounter.addPoints(120);
        Game.playerStats.health = 1;
        Run("wait 3");
        // The resurrection is used up, so a second hit at 1 health kills the player.
        player.takeHit();
        Assert.False(player.alive);
        Assert.True(player.head.gameObject.activeSelf);
        Steps(5);
        // Five steps after death, the head sprite is above the body.
        Assert.True(player.head.y > player.y, "the head flies up first");
        Run("wait 4");
        string screen = Show();
        Assert.Contains("gameOverTitle: GAME OVER", screen);
        // The game over menu shows the 120 points added before death.
        Assert.Contains("gameOverScore: 120", screen);
        Assert.False(player.head.gameObject.activeSelf);
    }

    [Fact]
    public void EndlessModeGoesOnPast13WithoutTheBossAndHardModeRunsFaster()
    {
        StartGame("endless");
        // Level 13 is where a normal game's boss fight sits, but endless mode goes on to 14 with
        // no boss and a normal time scale.
        map.currentLevel = 13;
        ReachExit();
        Run("click upgrade1", "click ok", "wait 2");
        Assert.Equal(14, map.currentLevel);
        Assert.Null(map.boss);
        Assert.Contains("levelText: ENDLESS MODE: LEVEL 14", Show());
        Assert.Equal(1f, Time.timeScale);

        StartGame("hard");
        // Hard mode runs the game 10% faster.
        Assert.Equal(1.1f, Time.timeScale);
        Assert.True(Game.hardMode);
    }

    [Fact]
    public void DarkLevelsComeOnlyOnLevels3To12AndFlicker()
    {
        StartGame();
        foreach (int level in new[] { 1, 2, 13, 20 })
        {
            map.currentLevel = level;
            // Dark levels are chosen at random, so 50 rolls are tried on each level that must
            // never be dark.
            for (int roll = 0; roll < 50; roll++)
            {
                game.darkLevel.reset();
                Assert.False(DarkLevel.isDarkLevel);
            }
        }
        map.currentLevel = 3;
        // Level 3 is rerolled up to 300 times until it comes out dark.
        for (int roll = 0; roll < 300 && !DarkLevel.isDarkLevel; roll++) game.darkLevel.reset();
        Assert.True(DarkLevel.isDarkLevel);
        Assert.True(game.darkLevel.gameObject.activeSelf);
        float size = game.darkLevel.currentSprite.scale.x;
        Run("wait 0.3");
        // The flicker changes the light sprite's scale within 0.3 s, keeping it between 2 and 2.2.
        Assert.NotEqual(size, game.darkLevel.currentSprite.scale.x);
        Assert.InRange(game.darkLevel.currentSprite.scale.x, 2f, 2.2f);
    }

    [Fact]
    public void CameraFollowsThePlayerInsideTheBoundariesAndShakes()
    {
        StartGame();
        Only<Bat>();
        Transform camera = Camera.main.transform;
        // The camera starts at x 240, follows the player to x 600, and at x 900 is held at 720,
        // the right boundary, with y fixed at 192.
        Assert.Equal(240, camera.position.x);
        player.gravity = 0;
        player.x = 600;
        Steps(2);
        Assert.Equal(600, camera.position.x, 1);
        player.x = 900;
        Steps(2);
        Assert.Equal(720, camera.position.x, 1);
        Assert.Equal(192, camera.position.y, 1);

        // A hit shakes the camera by moving it and rolling it by up to 3 degrees, and the HUD
        // takes the same roll.
        player.takeHit();
        Steps(3);
        Assert.NotEqual(720, camera.position.x);
        Assert.NotEqual(0, camera.eulerAngles.z);
        Assert.InRange(camera.eulerAngles.z, -3f, 3f);
        Assert.Equal(camera.eulerAngles.z, game.hud.transform.eulerAngles.z);
        Run("wait 1");
        // One second later the camera is back on its boundary position with no roll.
        Assert.Equal(720, camera.position.x, 1);
        Assert.Equal(0, camera.eulerAngles.z);
        Assert.Equal(0, game.hud.transform.eulerAngles.z);
    }

    [Fact]
    public void CameraShakeRollsAndOffsetsTheCameraAndTheHudMatchesTheRoll()
    {
        StartGame();
        Only<Bat>();
        // Pausing stops the player from moving the camera, so only the shake changes its position.
        game.paused = true;
        CameraShake shake = CameraShake.Instance;
        Transform camera = Camera.main.transform;
        Assert.Same(camera, shake.transform);
        Vector3 before = camera.position;
        // A shake called with 4 rolls the camera by up to 4 degrees, and after 0.6 s in all,
        // shakeTime is 0 and the local transform is back at (0, 0, −10) with no roll.
        shake.screenShake(4f, 0.25f);
        Run("wait 0.1");
        Assert.NotEqual(before.x, camera.position.x);
        Assert.InRange(camera.localEulerAngles.z, -4f, 4f);
        Assert.Equal(camera.eulerAngles.z, game.hud.transform.eulerAngles.z);
        Run("wait 0.5");
        Assert.Equal(0, shake.shakeTime, 1);
        Assert.Equal(new Vector3(0, 0, -10), camera.localPosition);
        Assert.Equal(0f, camera.localEulerAngles.z);
    }

    [Fact]
    public void DebugBuildStartsAtItsLevelAndKeysSetTimeScaleAndRestart()
    {
        // A debug start begins at the level it is given, and keys 1, 2 and 4 set the time scale to
        // 1, 0.75 and 0.25.
        StartGame(debug: true, level: 5);
        Assert.Equal(5, map.currentLevel);
        Run("key 2");
        Assert.Equal(0.75f, Time.timeScale);
        Run("key 4");
        Assert.Equal(0.25f, Time.timeScale);
        Run("key 1");
        Assert.Equal(1f, Time.timeScale);
        player.x = 500;
        // Key r restarts the level and puts the player back at x 40.
        Run("key r");
        Assert.Equal(40, player.x, 1);

        // Without debug, the level argument is ignored and play starts on level 1.
        StartGame(level: 5);
        Assert.Equal(1, map.currentLevel);
    }

    [Fact]
    public void UpgradesChangeTheStatsUpToTheHealthCap()
    {
        PlayerStats stats = new PlayerStats();
        // Five upgrade-1 picks stop at the cap PlayerStats.maxHealthUpdate.
        for (int i = 0; i < 5; i++) stats.updateStats(1);
        Assert.Equal(PlayerStats.maxHealthUpdate, stats.maxHealth);
        stats.health = 1;
        // Upgrade 5 refills health up to maxHealth.
        stats.updateStats(5);
        Assert.Equal(stats.maxHealth, stats.health);
        stats.updateStats(2);
        // Upgrades 2 and 10 each raise a points modifier to 1.1.
        stats.updateStats(10);
        Assert.Equal(1.1f, stats.pickupPointsModifier, 3);
        Assert.Equal(1.1f, stats.enemyPointsModifier, 3);
        float range = stats.attackRange;
        stats.updateStats(4);
        Assert.True(stats.attackRange > range);
        stats.updateStats(8);
        Assert.Equal(2, stats.airAttacks);
        Assert.False(stats.IsMaxed());
        // IsMaxed needs all 11 upgrade slots at 1, and resetStats clears them and returns
        // maxHealth to 3.
        for (int i = 0; i < 11; i++) stats.upgrades[i] = 1;
        Assert.True(stats.IsMaxed());
        stats.resetStats();
        Assert.Equal(3, stats.maxHealth);
        Assert.False(stats.IsMaxed());
    }
}
