/*
 * Tests single enemies and pickups on the first level of a normal game. Each test calls Only<T> so
 * that other enemy kinds are switched off and cannot interfere, takes the first enemy of the kind,
 * places it relative to the player and advances fixed steps of about 30 a second. It then asserts
 * on positions, velocities, score, combo and health. After each game.Reset the tests call Only and
 * Enemy again, so they act on the enemies of the fresh level.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Play;

public class EntityTests
{
    [Fact]
    public void BatChasesWithin160StopsBeyond180AndOnlyFacesThePlayerAfterFlyersFright()
    {
        StartGame();
        Only<Bat>();
        Bat bat = Enemy<Bat>();
        // Chase is forced on, yet a bat 200 units away, beyond 180, stays put and drops chase
        // within 5 steps.
        bat.chase = true;
        bat.SetPosition(player.x + 200, player.y + 60);
        Steps(5);
        Assert.Equal(player.x + 200, bat.x, 3);
        Assert.False(bat.chase);

        // After upgrade 6, a bat 100 units away, inside the 160 chase range, holds its x and turns
        // to face the player, whose position on its left gives scaleX −1.
        Game.playerStats.updateStats(6);
        game.Reset();
        Only<Bat>();
        bat = Enemy<Bat>();
        bat.SetPosition(player.x + 100, player.y + 60);
        bat.scaleX = 1;
        Steps(10);
        Assert.Equal(player.x + 100, bat.x, 3);
        Assert.Equal(-1, bat.scaleX);
    }

    [Theory]
    [InlineData(60, 60)]
    [InlineData(60, -60)]
    [InlineData(-60, 60)]
    [InlineData(-60, -60)]
    public void BatFliesTowardsThePlayerFromEachQuarter(float dx, float dy)
    {
        StartGame();
        Only<Bat>();
        // Zero gravity at y 160 keeps the player from falling while the bat is measured.
        player.y = 160;
        player.gravity = 0;
        Bat bat = Enemy<Bat>();
        // The bat is placed before the player moves 200 right, so the net offset from the player
        // is (dx, dy); for example, (60, −60) leaves the bat 60 right of and 60 below the player.
        bat.SetPosition(player.x + 200 + dx, player.y + dy);
        player.x += 200;
        Steps(3);
        Assert.True(System.Math.Abs(bat.x - player.x) < System.Math.Abs(dx), "closer on x");
        Assert.True(System.Math.Abs(bat.y - player.y) < System.Math.Abs(dy), "closer on y");
    }

    [Fact]
    public void FrogJumpsStraightUpEvery60Ticks()
    {
        StartGame();
        Only<Frog>();
        Frog frog = Enemy<Frog>();
        // The frog is put back to its starting variables before its jumps are timed.
        frog.ResetVariables();
        float x = frog.x;
        List<int> jumps = new List<int>();
        for (int step = 0; step < 190; step++)
        {
            float before = frog.yVel;
            Steps(1);
            // A jump is logged on the step where yVel first rises above 5.
            if (frog.yVel > 5 && before <= 5) jumps.Add(step);
            // The frog's x never changes, so each jump is straight up.
            Assert.Equal(x, frog.x);
        }
        Assert.Equal(3, jumps.Count);
        // A gap of 59 to 63 steps allows a step or two of slack around the 60-tick period.
        Assert.InRange(jumps[1] - jumps[0], 59, 63);
        Assert.InRange(jumps[2] - jumps[1], 59, 63);
    }

    [Fact]
    public void CannonsFireStraightArcAndDownShotsThatDieOnWallsAndOnThePlayer()
    {
        StartGame();
        Only<Cannon>();
        HashSet<string> kinds = new HashSet<string>();
        HashSet<Cannonball> seen = new HashSet<Cannonball>();
        for (int step = 0; step < 110; step++)
        {
            Steps(1);
            // seen.Add inside Where both filters and records the ball, so each cannonball is
            // classified once, on its first live step.
            foreach (Cannonball ball in FXManager.Instance.cannonballs.Where(b => b.alive && seen.Add(b)))
            {
                // A ball with gravity 1 rising faster than 5 is the arc, one with xVel 0 and
                // falling is the down shot, one with yVel 0 is the straight shot, and anything
                // else is "other".
                kinds.Add(ball.gravity == 1 && ball.yVel > 5 ? "tilted" : ball.xVel == 0 && ball.yVel < 0 ? "down" : ball.yVel == 0 ? "straight" : "other");
            }
        }
        Assert.Equal(new[] { "down", "straight", "tilted" }, kinds.OrderBy(k => k));
        Assert.True(Game.playerStats.health < 3, "the straight shot hit the player");
        // Switching the cannons off stops new balls, and 60 more steps give every ball already
        // seen time to die.
        Only<Bat>();
        Steps(60);
        Assert.All(seen, ball => Assert.False(ball.alive));
    }

    [Fact]
    public void CrushBlockTurnsAtFloorAndCeiling()
    {
        StartGame();
        Only<CrushBlock>();
        CrushBlock block = Enemy<CrushBlock>();
        // y 60 is close to the floor and y 325 is close to the ceiling, and within 20 steps the
        // block must reverse and stay within the given band.
        block.SetPosition(block.x, 60);
        Steps(20);
        Assert.True(block.yVel > 0, "turned up at the floor");
        Assert.InRange(block.y, 48, 70);

        block.SetPosition(block.x, 325);
        Steps(20);
        Assert.True(block.yVel < 0, "turned down at the ceiling");
        Assert.InRange(block.y, 310, 336);
    }

    [Fact]
    public void CoinTouchedAddsItsPointsAndCountsAndDisappears()
    {
        StartGame();
        Only<Bat>();
        // The cast requires the first pickup on level 1 to be a Coin.
        Coin coin = (Coin)map.pickups[0];
        player.x = coin.x;
        player.y = coin.y;
        Steps(2);
        // A coin gives 5 points, with no combo running yet.
        Assert.Equal(5, Game.scoreCounter.score);
        Assert.Equal(1, game.runStats.coinsCollected);
        Assert.False(coin.alive);
        Assert.False(coin.gameObject.activeSelf);
    }

    [Fact]
    public void AttackKillsScoringPointsTimesTheComboAndTouchingHurts()
    {
        StartGame();
        Only<Frog>();
        Frog frog = Enemy<Frog>();
        frog.ResetVariables();
        // 30 units to the frog's left is within the reach of the swing.
        player.x = frog.x - 30;
        Run("click attack");
        Assert.False(frog.alive);
        // The first kill scores 10 at modifier 1 and then raises the combo modifier to 1.1.
        Assert.Equal(10, Game.scoreCounter.score);
        Assert.Equal(1.1f, Game.comboSystem.modifier, 3);
        Assert.Contains("comboModifier: 1.1", Show());

        game.Reset();
        Only<Frog>();
        frog = Enemy<Frog>();
        frog.ResetVariables();
        player.x = frog.x - 30;
        Run("wait 0.5", "click attack");
        // The second kill scores 10 × 1.1 = 11, so both the score and the combo outlast
        // game.Reset.
        Assert.Equal(10 + 11, Game.scoreCounter.score);

        game.Reset();
        Only<Frog>();
        Enemy<Frog>().ResetVariables();
        player.x = Enemy<Frog>().x;
        Steps(2);
        // Touching the frog costs one of the 3 starting health.
        Assert.Equal(2, Game.playerStats.health);
    }

    [Fact]
    public void OneSwingHitsAnEnemyOnce()
    {
        StartGame();
        Only<Frog>();
        Frog frog = Enemy<Frog>();
        frog.ResetVariables();
        // With 3 health, one swing removes exactly 1 even though the swing lasts 0.5 s, and a
        // second swing removes another.
        frog.health = 3;
        player.x = frog.x - 30;
        Run("click attack", "wait 0.5");
        Assert.Equal(2, frog.health);
        Run("click attack");
        Assert.Equal(1, frog.health);
    }
}
