/*
 * Each test plays the final boss fight from a fresh boot, which is reached with debug on and level
 * 13, and then checks the boss's cycle of states, its shots, the damage it takes and the win menu
 * that follows its death. StartBossFight and HitATentacle are the setup that the tests share. The
 * first of them writes the saved flags and walks through the title, mode select and intro. The
 * second forces one tentacle up beside the player and swings at it. The checks read map.boss, the
 * live projectiles, HUD text from Show, PlayerPrefs and the recorded Social reports.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class BossTests
{
    static void StartBossFight(string mode, params string[] savedFlags)
    {
        // The caller's flags are merged with the three that skip the tutorial and open both modes,
        // and Distinct means a flag passed twice is written only once.
        Boot(true, 13, savedFlags.Concat(new[] { "disableTutorial", "hardModeUnlocked", "endlessModeUnlocked" }).Distinct().ToArray());
        // The tap on the title opens mode select, clicking the mode starts the intro, and the
        // second tap plus 2.5 s brings the player into the level.
        Run("tap", "wait 1", "click " + mode, "wait 1", "tap", "wait 2.5");
        // Health of 1000 keeps the player alive through long runs of boss shots, and the cycle
        // test relies on this when it checks that health fell below 1000.
        Game.playerStats.health = 1000;
    }

    /// <summary>Raises a tentacle in front of the player and swings at it.</summary>
    static void HitATentacle()
    {
        // State 1 is the state that the cycle test records first, and the boss is set to it before
        // the tentacle is raised by hand.
        map.boss.state = 1;
        BossTentacle tentacle = map.boss.tentacles[0];
        tentacle.activate();
        // 30 units ahead of the player is the same offset that the frog attack tests use for a hit
        // within reach.
        tentacle.x = player.x + 30;
        // The 0.3 s wait lets the swing land before the caller reads the boss's health.
        Run("click attack", "wait 0.3");
    }

    [Fact]
    public void BossIdlesFiresElevenAimedShotsRaisesTentaclesFiresBurstsAndLoops()
    {
        StartBossFight("normal");
        Boss boss = map.boss;
        player.x = 250;
        List<int> states = new List<int> { 1 };
        Dictionary<int, int> shotsByState = new Dictionary<int, int>();
        List<string> bursts = new List<string>();
        Dictionary<BossProjectile, int> flying = new Dictionary<BossProjectile, int>();
        // The loop runs at most 1100 steps, about 37 s, and stops once eight states have been
        // recorded.
        for (int step = 0; step < 1100 && states.Count < 8; step++)
        {
            // The state is read before stepping so that a shot spawned during this step is
            // credited to the state that fired it.
            int state = boss.state;
            Steps(1);
            // Only changes of state are appended, so the list holds the sequence of states with no
            // repeats in a row.
            if (boss.state != states.Last()) states.Add(boss.state);
            // In state 6 the two live tentacles are killed and the boss's health is pinned at 50
            // while the bursts are counted.
            if (boss.state == 6 && boss.tentacles.Count(t => t.alive) == 2) boss.tentacles.ForEach(t => t.kill());
            if (boss.state == 6) boss.health = 50;
            // A projectile is counted once, on the first step it is seen alive, because it then
            // goes into flying.
            foreach (BossProjectile shot in FXManager.Instance.bossProjectiles.Where(s => s.alive && !flying.ContainsKey(s)))
            {
                shotsByState[state] = shotsByState.GetValueOrDefault(state) + 1;
                if (state == 6) bursts.Add(shot.xVel + "," + shot.yVel);
                flying[shot] = step;
            }
            // ToArray snapshots the dead shots so that Remove does not change the dictionary while
            // it is being enumerated.
            foreach (BossProjectile shot in flying.Keys.Where(s => !s.alive).ToArray())
            {
                // A shot must die within 120 steps, about 4 s, of its spawn.
                Assert.True(step - flying[shot] < 120, "a shot dies on a wall or the player");
                flying.Remove(shot);
            }
            if (states.Last() == 4 && boss.state == 5) Assert.Equal(2, boss.tentacles.Count(t => t.alive));
        }
        // After state 7 the cycle returns to 2, so state 1 appears only at the start.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 2 }, states);
        Assert.Equal(11, shotsByState[3]);
        Assert.Equal(28, shotsByState[6]);
        // Sorting makes the order of emission irrelevant: the first burst goes along the axes at
        // speed 4, and the next goes diagonally at 3 on each axis.
        Assert.Equal(new[] { "-4,0", "0,-4", "0,4", "4,0" }, bursts.Take(4).OrderBy(v => v));
        Assert.Equal(new[] { "-3,-3", "-3,3", "3,-3", "3,3" }, bursts.Skip(4).Take(4).OrderBy(v => v));
        Assert.Equal(4, boss.tentacles.Count(t => t.alive));
        Assert.True(Game.playerStats.health < 1000, "aimed shots hit the player");
    }

    /// <summary>
    /// The hit counts mean the boss survives hits − 1 blows of 5 and dies on the last one.
    /// </summary>
    [Theory]
    [InlineData("normal", 20)]
    [InlineData("hard", 40)]
    public void EachTentacleHitTakesFiveHealthUntilTheBossDies(string mode, int hits)
    {
        StartBossFight(mode);
        Boss boss = map.boss;
        for (int hit = 1; hit <= hits; hit++)
        {
            Assert.True(boss.alive);
            HitATentacle();
            Assert.Equal(boss.maxHealth - 5 * hit, boss.health);
            // For example, 80 health out of 100 gives a bar scale of 0.8, compared to 3 decimals.
            Assert.Equal((float)boss.health / boss.maxHealth, game.hud.bossHealthBar.bar.scale.x, 3);
        }
        Assert.False(boss.alive);
    }

    [Fact]
    public void BossDeathExplodesScoresAndTheWinMenuStoresUnlocksAndRetries()
    {
        // Only disableTutorial is saved, so hard and endless are still locked and the win has to
        // unlock them.
        Boot(true, 13, "disableTutorial");
        Run("tap", "wait 1", "click normal", "wait 1", "tap", "wait 2.5");
        // The local user is signed in so that the achievement report made at the win is recorded
        // in Social.achievements.
        Social.localUser.Authenticate(null);
        Boss boss = map.boss;
        // With 5 health left, one tentacle hit of 5 kills the boss.
        boss.health = 5;
        HitATentacle();
        Assert.False(boss.alive);
        // The explosion sprite is present 2 s after the kill, and the boss has faded to alpha 0 by
        // 5 s.
        Run("wait 2");
        Assert.Contains(Engine.Objects, o => o.GetComponent<tk2dSprite>()?.spriteName == "boss_explosion");
        Run("wait 3");
        Assert.Equal(0, boss.alpha);
        // 1000 points times the combo of 1.1 that the tentacle's kill started.
        Assert.Contains("PointText: +1,100", Show());

        // By 10 s the win menu is showing, with the score formatted N0 (e.g. 1,100) and the same
        // score saved as high_score.
        Run("wait 5");
        int score = Game.scoreCounter.score;
        string screen = Show();
        Assert.Contains("winScore: " + score.ToString("N0"), screen);
        Assert.Contains("unlocked: HARD AND ENDLESS MODE UNLOCKED!", screen);
        Assert.Equal(score, PlayerPrefs.GetInt("high_score"));
        Assert.Equal(100, Social.achievements["YOUR_ACHIEVEMENT_ID_CHAMPION"]);
        Assert.True(Main.hardModeUnlocked && Main.endlessModeUnlocked);

        // Retry starts again at level 1 with the score at 0 and the win menu hidden.
        Run("click retry", "wait 2");
        Assert.Equal(1, map.currentLevel);
        Assert.Equal(0, Game.scoreCounter.score);
        Assert.False(game.winMenu.gameObject.activeSelf);
    }

    [Fact]
    public void HardModeWinGrantsTooEasyWithoutTheUnlockMessageAndQuitGoesToTheTitle()
    {
        // A hard-mode win reports TOO_EASY instead of CHAMPION and saves the score under
        // high_score_hard.
        StartBossFight("hard");
        Social.localUser.Authenticate(null);
        map.boss.health = 5;
        HitATentacle();
        Run("wait 10");
        Assert.DoesNotContain("unlocked:", Show());
        Assert.True(Social.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_TOO_EASY"));
        Assert.False(Social.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_CHAMPION"));
        Assert.Equal(Game.scoreCounter.score, PlayerPrefs.GetInt("high_score_hard"));
        Run("click menu", "wait 1");
        Assert.Equal("TitleScreen", Engine.SceneName);
    }
}
