/*
 * A boss bullet that Fire places and gives a velocity. Each unpaused frame it animates, moves with
 * tile checks, dies once y reaches 600, and hurts the player on contact. Type 1 aims at the
 * player's current position at speed 6; types 2–9 use fixed axis or diagonal velocities. Dying
 * hides the object with a flash, and a guard makes it happen once.
 */
using UnityEngine;

public class BossProjectile : Entity {
	// -------------
    // Override functions
    // -------------
    public override void reset() {
       realW = 14;
       realH = 14;
       maxVel = 6;
       gravity = 0;
    }

    // -------------
    // Class functions
    // -------------
    public void Fire(float nX, float nY, int t) {
        x = nX;
        y = nY;
        applyTransform();
        type = t;
        // Must come after x, y and type are set, because type 1 aims from the new position.
        getVelocity();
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
        handleOutOfBounds();
        testPlayerCollision();
        applyTransform();
    }

    public void handleOutOfBounds() {
        // Only the y bound is checked; leaving sideways relies on hitting a solid tile.
        if (y >= 600) {
            die();
        }
    }

    /// <summary>
    /// Diagonals (3, 3) have a magnitude of about 4.24, slightly faster than the axis speed of 4.
    /// Types outside 1–9 keep whatever velocity was already set.
    /// </summary>
    public void getVelocity() {
        if (type == 1) {
            float playerX = Game.Instance.player.x;
            float playerY = Game.Instance.player.y;

            xVel = SimpleTrig.getXvel(x, y, playerX, playerY, maxVel);
            yVel = SimpleTrig.getYvel(x, y, playerX, playerY, maxVel);
        }
        else if (type == 2) {
			xVel = 0;
			yVel = 4;
        }
        else if (type == 3) {
            xVel = 3;
            yVel = 3;
        }
        else if (type == 4) {
            xVel = 4;
            yVel = 0;
        }
        else if (type == 5) {
            xVel = 3;
            yVel = -3;
        }
        else if (type == 6) {
            xVel = 0;
            yVel = -4;
        }
        else if (type == 7) {
            xVel = -3;
            yVel = -3;
        }
        else if (type == 8) {
            xVel = -4;
            yVel = 0;
        }
        else if (type == 9) {
            xVel = -3;
            yVel = 3;
        }
    }

    public override void handleAnimation(float dt) {
        frame++;
        if (frame > 4) {
            frame = 1;
        }
        gotoAndStop(frame - 1);
    }

    public void testPlayerCollision() {
        // Contact costs the player a hit and consumes the projectile.
        if (collisionRect.Intersects(Game.Instance.player.collisionRect)) {
            Game.Instance.player.takeHit();
            die();
        }
    }

    public void die() {
        // The guard stops the flash from being emitted twice when both a tile check and the player
        // check fire in one frame.
        if (!alive) {
            return;
        }

        alive = false;
        FXManager.Instance.emitGenericFX(new Vector2(x, y), FXParticleTypes.SMALL_FLASH);
        gameObject.SetActive(false);
    }

    public override void testVerticalCollision(float dt) {
        yVelSrc = yVel;

        // Corners are taken at the next y; a tile value of 2 kills the projectile, though the move
        // still applies this frame.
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
        // Flooring keeps positions on whole pixels.
        y = Mathf.Floor(y);
    }
	
	public override void testHorizontalCollision(float dt) {
        xVelSrc = xVel;

        // Same rule as the vertical check: a tile value of 2 at the next x kills it, but the step
        // is still taken.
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
