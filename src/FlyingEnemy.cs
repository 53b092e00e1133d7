/*
 * Base for flying enemies. Each movement step first runs the distance-based AI, then, while
 * chasing, steers toward the player before the inherited movement. Chasing starts within 160 px on
 * both axes and stops beyond 180 on either, so inside the 160–180 band the current choice is kept.
 * When not chasing the enemy faces the player; while chasing it faces its direction of travel.
 */
using UnityEngine;

public class FlyingEnemy : Enemy {
    protected int maxFrame;
    /// <summary>
    /// When set, entering range still leaves chase false.
    /// </summary>
    protected bool ignoreChase;

    public bool chase = true;

    // -------------
    // Override Functions
    // -------------
    public override void ResetVariables() {
        collisionW = 24;
        collisionH = 24;
        gravity = 0;
        maxVel = 1;
        damage = 1;
        points = 15;
        chase = false;
        ignoreChase = false;
    }

    public override void handleMovement(float dt) {
        handleAi(dt);

        if (chase) {
            getVelocity();
        }

        base.handleMovement(dt);
    }

    public override void handleAnimation(float dt) {
        if (chase) {
            if (xVel > 0) {
                scaleX = 1.0f;
            }
            else if (xVel < 0) {
                scaleX = -1.0f;
            }
        }
        else {
            if (Game.Instance.player.alive) {
                if (Game.Instance.player.x <= x) {
                    scaleX = -1.0f;
                }
                else {
                    scaleX = 1.0f;
                }
            }
        }

        frame++;
        if (frame > maxFrame) {
            frame = 1;
        }
        gotoAndStop(frame - 1);
    }

    public override void handleAi(float dt) {
        int distanceX = Mathf.RoundToInt(Mathf.Abs(x - Game.Instance.player.x));
        int distanceY = Mathf.RoundToInt(Mathf.Abs(y - Game.Instance.player.y));

        if (distanceX < 160 && distanceY < 160) {
            chase = true;
            if (ignoreChase) {
                chase = false;
            }
        }
        else if (distanceX > 180 || distanceY > 180) {
            // Stopping also zeroes velocity, so the enemy halts instead of drifting.
            chase = false;

            xVel = 0;
            yVel = 0;
        }
    }

    // -------------
    // Class functions
    // -------------
    private void getVelocity() {
        // The angle is in degrees and the sector is a value from 1 to 4. Each branch subtracts 90
        // × (sector − 1) and rounds the sin and cos terms. With maxVel 1, theta 20 in sector 1
        // gives xVel round(0.34) = 0 and yVel −round(0.94) = −1, so movement snaps to axes or
        // diagonals. Any other sector leaves the velocity unchanged.
        float theta = SimpleTrig.getAngle(x, y, Game.Instance.player.x, Game.Instance.player.y);
        int sector = SimpleTrig.getSector(x, y, Game.Instance.player.x, Game.Instance.player.y);
        if (sector == 1) {
            theta = SimpleTrig.toRadians(theta);
            xVel = Mathf.Round(maxVel * Mathf.Sin(theta));
            yVel = Mathf.Round(maxVel * Mathf.Cos(theta)) * -1;
        }
        else if (sector == 2) {
            theta -= 90;
            theta = SimpleTrig.toRadians(theta);
            xVel = Mathf.Round(maxVel * Mathf.Cos(theta));
            yVel = Mathf.Round(maxVel * Mathf.Sin(theta));
        }
        else if (sector == 3) {
            theta -= 180;
            theta = SimpleTrig.toRadians(theta);
            xVel = Mathf.Round(maxVel * Mathf.Sin(theta)) * -1;
            yVel = Mathf.Round(maxVel * Mathf.Cos(theta));
        }
        else if (sector == 4) {
            theta -= 270;
            theta = SimpleTrig.toRadians(theta);
            xVel = Mathf.Round(maxVel * Mathf.Cos(theta)) * -1;
            yVel = Mathf.Round(maxVel * Mathf.Sin(theta)) * -1;
        }

        // Zeroes any NaN from the trig so the position never becomes NaN.
        if (float.IsNaN(xVel)) {
            xVel = 0;
        }
        if (float.IsNaN(yVel)) {
            yVel = 0;
        }
    }
}
