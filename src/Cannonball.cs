/*
 * A projectile launched by Fire with a velocity and a gravity strength. Each unpaused frame it
 * runs an 8-frame animation, moves with tile checks, and hurts the player on contact. It dies on a
 * solid tile (value 2) or after hitting the player, hiding itself with a flash.
 */
using UnityEngine;

public class Cannonball : Entity {
    /// <summary>
    /// Remembers the gravity given by Fire so that reset restores it instead of a default.
    /// </summary>
    private int fireGravity;
    // -------------
    // Override functions
    // -------------
    public override void reset() {
       realW = 14;
       realH = 14;
       gravity = fireGravity;
    }

    // -------------
    // Class functions
    // -------------
    public void Fire(float xv, float yv, int grav) {
        xVel = xv;
        yVel = yv;
        fireGravity = gravity = grav;
        state = 1;
        frame = 1;
        alive = true;
    }

    // -------------
    // Loop
    // -------------
    public override void onEnterFrame(float dt) {
        if (!alive || Game.Instance.paused) {
            return;
        }

        handleAnimation(dt);
        handleMovement(dt);
        testPlayerCollision();
        applyTransform();
    }

    public override void applyGravity(float dt) {
        if (gravity != 0) {
            // Gravity lowers yVel each step, with a floor of -20. For example, with gravity 1 a
            // shot fired at yVel 10 reaches 0 after 10 units and the cap after 30.
            yVel -= gravity * dt;
            if (yVel < -20) {
                yVel = -20;
            }
        }
        // Marked airborne on every call, whether or not gravity applies.
        airborne = true;
    }

    public override void handleAnimation(float dt) {
        frame++;
        if (frame > 8) {
            frame = 1;
        }
        gotoAndStop(frame - 1);
    }

    public void testPlayerCollision() {
        if (collisionRect.Intersects(Game.Instance.player.collisionRect)) {
            Game.Instance.player.takeHit();
            die();
        }
    }

    public void die() {
        // The guard stops a repeated flash when a tile and the player are both hit in one frame.
        if (!alive) {
            return;
        }

        alive = false;
        FXManager.Instance.emitGenericFX(new Vector2(x, y), FXParticleTypes.SMALL_FLASH);
        gameObject.SetActive(false);
    }
    
	public override void testVerticalCollision(float dt) {
        yVelSrc = yVel;

        // Checks corners at the next y; a tile value of 2 kills the ball, though the move still
        // applies this frame.
        getCorners(x, y + yVel * dt);
        if (yVel > 0) {
            if (Game.tileInfo.tileData[upLeft] == 2 ||
                Game.tileInfo.tileData[upRight] == 2) {
                die();
            }
        }
        if (yVel < 0) {
            if (Game.tileInfo.tileData[downLeft] == 2 ||
                Game.tileInfo.tileData[downRight] == 2) {
                die();
            }
        }

        y += yVel * dt;
        y = Mathf.Floor(y);
    }
	
	public override void testHorizontalCollision(float dt) {
        xVelSrc = xVel;

        // The horizontal counterpart: a tile value of 2 at the next x kills it before the step is
        // taken.
        getCorners(x + xVel * dt, y);
        if (xVel < 0) {
            if (Game.tileInfo.tileData[upLeft] == 2 ||
                Game.tileInfo.tileData[downLeft] == 2) {
                die();
            }
        }
        if (xVel > 0) {
            if (Game.tileInfo.tileData[downRight] == 2 ||
                Game.tileInfo.tileData[upRight] == 2) {
                die();
            }
        }

        x += xVel * dt;
        x = Mathf.Floor(x);
    }
}
