/*
 * A hopping enemy with no horizontal motion. Every 60 time units it launches with yVel 12 and then
 * falls under gravity 1, capped at 20. Its frame and collision box follow the sign of yVel. The
 * hop sound plays only within 400 by 200 px of the player, limited to once per 0.1 s across all
 * frogs.
 */
using UnityEngine;

public class Frog : Enemy {
    private float idleTimer;
    private int idleMax;

    public static float lastSfxPlayTime = 0;

    // -------------
    // Override Functions
    // -------------
    public override void ResetVariables() {
        base.ResetVariables();

        collisionW = 24;
        collisionH = 24;
        gravity = 1;
        maxGravity = 20;
        maxVel = 2;

        idleTimer = 0;
        idleMax = 60;
        damage = 1;
        points = 10;
    }

    public override void handleAnimation(float dt) {
        // Positive yVel, as right after a hop, shows frame 2; negative shows frame 3; zero shows
        // the resting frame 1.
        if (yVel > 0) {
            frame = 2;
        }
        else if (yVel < 0) {
            frame = 3;
        }
        else {
            frame = 1;
        }

        // Airborne frames use a narrow, tall, centred 16×32 box; resting uses a bottom-anchored
        // 24×24 box.
        if (frame == 1) {
            collisionRectAnchor = CollisionRectAnchor.BottomCenter;
            collisionW = 24;
            collisionH = 24;
        }
        else {
            collisionRectAnchor = CollisionRectAnchor.Center;
            collisionW = 16;
            collisionH = 32;
        }

        gotoAndStop(frame - 1);
    }

    public override void handleMovement(float dt) {
        // Horizontal velocity is cleared every step, so frogs only move vertically.
        xVel = 0;

        idleTimer += dt;
        if (idleTimer >= idleMax){
            idleTimer = 0;
            yVel = 12;

            int distanceX = Mathf.RoundToInt(Mathf.Abs(x - Game.Instance.player.x));
            int distanceY = Mathf.RoundToInt(Mathf.Abs(y - Game.Instance.player.y));

            // Distance is measured at the moment of the hop, so only nearby frogs are heard.
            if (distanceX < 400 && distanceY < 200) {
                if (Time.time >= lastSfxPlayTime + 0.1f) {
                    lastSfxPlayTime = Time.time;
                    AudioManager.Instance.PlaySound("frog");
                }
            }
        }
        applyGravity(dt);
        testTileCollision(dt);
        updateRect();
    }
}
