/*
 * A pooled stationary tentacle. Reset hides and deactivates it, and activate places it at a random
 * x on row y 176 and shows it. It plays an emerge sequence up to frame 24, then loops frames
 * 25–44, and only in that looping state does touching it hurt the player. Every hit it takes is
 * also forwarded to the boss, and its tile collision and corner lookup do nothing.
 */
using UnityEngine;

public class BossTentacle : StationaryEnemy {
    private bool active;

    // -------------
    // Override functions
    // -------------
    public override void ResetVariables() {
        base.ResetVariables();

        collisionW = 16;
        collisionH = 28;
        points = 10;

        frame = 1;
        // floor(r * 449) + 96 puts x between 96 and 545.
        x = Mathf.Floor(Random.Range(0f, 1f) * 449) + 96;
        y = 176;
        gotoAndStop(frame - 1);
        applyTransform();
        alive = false;
        gameObject.SetActive(false);
    }
	
	// -------------
    // Class functions
    // -------------
	public void activate() {
        active = true;
        alive = true;
        // alpha is restored here, since a previous death may have changed it.
        alpha = 1;

        state = 1;
        frame = 1;
        x = Mathf.Floor(Random.Range(0f, 1f) * 449) + 96;
        y = 176;
        gotoAndStop(frame - 1);
        applyTransform();
        gameObject.SetActive(true);
    }

    public void kill() {
        if (alive) {
        	die();
        }
    }
	
	// -------------
	// Override Functions
	// -------------
    public override bool takeHit() {
        // Forwarded first, so each tentacle hit also costs the boss 5 health.
        Game.Instance.map.boss.takeHit();
        return base.takeHit();
    }

    public override void die() {
        base.die();
    }

    public override void handleAnimation(float dt) {
        // State 1 advances until frame 24 and then switches; state 2 wraps any frame past 44 back
        // to 25.
        if (state == 1) {
            frame++;
            if (frame >= 24) {
                state = 2;
            }
        }
        else if (state == 2) {
            frame++;
            if (frame > 44) {
                frame = 25;
            }
        }

        gotoAndStop(frame - 1);
    }

    public override void handleMovement(float dt) {
        xVel = 0;
        yVel = 0;
        applyTransform();
        updateRect();
    }

    public override void PlayerCollision() {
        // While the player is attacking, only the attack rectangle is tested, so body contact
        // cannot hurt the player that frame.
        if (Game.Instance.player.attacking && invulnerable == false) {
            if (collisionRect.Intersects(Game.Instance.player.attackRect)) {
                takeHit();
            }
        }
        else if (collisionRect.Intersects(Game.Instance.player.collisionRect) && state == 2) {
            Game.Instance.player.takeHit();
        }
    }

    public override void testHorizontalCollision(float dt) {
        
    }

    public override void testVerticalCollision(float dt) {
        
    }

    public override void getCorners( float xPos, float yPos) {
        
    }
}
