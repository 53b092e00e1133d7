using System;
using UnityEngine;

/// <summary>
/// A moving body: velocities in units per tick, gravity, a collision rect and collision with solid
/// tiles. x and y are the center of its real box (realW by realH); y grows upward.
/// </summary>
public class Entity : BasicEntity {
    public float xVel;
    public float yVel;
    public float xVelSrc;
    public float yVelSrc;
    public int gravity;
    public float maxGravity = 20;
    public float maxVel;

    public float realW;
    public float realH;
    /// <summary>
    /// The collision rect's size; 0 takes the real size.
    /// </summary>
    public float collisionW;
    public float collisionH;
    public CollisionRectAnchor collisionRectAnchor = CollisionRectAnchor.Center;
    public Bounds collisionRect;

    public int state;
    public int type;
    public bool alive;
    public bool airborne;

    // Tile ids under the corners of the real box, filled by getCorners.
    public int upLeft;
    public int upRight;
    public int downLeft;
    public int downRight;

    public event Action<Entity> onCollideUp;
    public event Action<Entity> onCollideDown;

    public virtual void reset() {
    }

    public virtual void getCorners(float xPos, float yPos) {
        Map map = Game.Instance.map;
        upLeft = map.getTileAt(xPos - realW / 2, yPos + realH / 2);
        upRight = map.getTileAt(xPos + realW / 2, yPos + realH / 2);
        downLeft = map.getTileAt(xPos - realW / 2, yPos - realH / 2);
        downRight = map.getTileAt(xPos + realW / 2, yPos - realH / 2);
    }

    public void updateRect() {
        float w = collisionW > 0 ? collisionW : realW;
        float h = collisionH > 0 ? collisionH : realH;
        float centerY = y;
        if (collisionRectAnchor == CollisionRectAnchor.BottomCenter) {
            centerY = y - realH / 2 + h / 2;
        }
        else if (collisionRectAnchor == CollisionRectAnchor.TopCenter) {
            centerY = y + realH / 2 - h / 2;
        }
        collisionRect = new Bounds(new Vector3(x, centerY, 0), new Vector3(w, h, 0));
    }

    public virtual void applyGravity(float dt) {
        yVel -= gravity * dt;
        if (yVel < -maxGravity) {
            yVel = -maxGravity;
        }
    }

    public virtual void handleMovement(float dt) {
        applyGravity(dt);
        testTileCollision(dt);
        updateRect();
    }

    public virtual void handleAnimation(float dt) {
    }

    public void testTileCollision(float dt) {
        testHorizontalCollision(dt);
        testVerticalCollision(dt);
    }

    private bool solid(int tile) {
        return Game.tileInfo.tileData[tile] == 2;
    }

    /// <summary>
    /// Moves by xVel, or stops against the side of a solid tile.
    /// </summary>
    public virtual void testHorizontalCollision(float dt) {
        xVelSrc = xVel;
        float nextX = x + xVel * dt;

        getCorners(nextX, y);
        if (xVel < 0 && (solid(upLeft) || solid(downLeft))) {
            x = (Mathf.Floor((nextX - realW / 2) / Game.tileW) + 1) * Game.tileW + realW / 2;
            xVel = 0;
        }
        else if (xVel > 0 && (solid(upRight) || solid(downRight))) {
            // Kept just short of the tile's edge, so the corners stay outside it.
            x = Mathf.Floor((nextX + realW / 2) / Game.tileW) * Game.tileW - realW / 2 - 0.01f;
            xVel = 0;
        }
        else {
            x = nextX;
        }
    }

    /// <summary>
    /// Moves by yVel, or stops under a ceiling (onCollideUp) or lands on a floor (onCollideDown).
    /// </summary>
    public virtual void testVerticalCollision(float dt) {
        yVelSrc = yVel;
        float nextY = y + yVel * dt;

        getCorners(x, nextY);
        if (yVel > 0 && (solid(upLeft) || solid(upRight))) {
            y = Mathf.Floor((nextY + realH / 2) / Game.tileH) * Game.tileH - realH / 2 - 0.01f;
            yVel = 0;
            if (onCollideUp != null) {
                onCollideUp(this);
            }
        }
        else if (yVel < 0 && (solid(downLeft) || solid(downRight))) {
            y = (Mathf.Floor((nextY - realH / 2) / Game.tileH) + 1) * Game.tileH + realH / 2;
            yVel = 0;
            airborne = false;
            if (onCollideDown != null) {
                onCollideDown(this);
            }
        }
        else {
            y = nextY;
            airborne = true;
        }
    }
}
