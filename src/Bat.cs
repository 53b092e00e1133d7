/*
 * Configures a flying enemy with 10 animation frames, speed 1, 15 points, and chase skipping taken
 * from player stats.
 */
using UnityEngine;

public class Bat : FlyingEnemy {
	// -------------
    // Override functions
    // -------------
    public override void ResetVariables() {
        base.ResetVariables();
        
        maxFrame = 10;
        maxVel = 1;
        points = 15;
        ignoreChase = Game.playerStats.flyingStopChase;
    }
}
