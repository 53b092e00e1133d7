/*
 * A stationary enemy that fires one cannonball per idle cycle of 90 units. Once a quarter of the
 * cycle has passed, non-downward cannons turn to face the player. When the cycle completes, frames
 * advance each call: the shot fires on frame 2 and the cycle restarts after frame 9. The sound and
 * screen shake happen only within 400 by 200 px of the player, with the sound limited to once per
 * 0.1 s across all cannons.
 */
using UnityEngine;

public class Cannon : Enemy {
    public CannonType cannonType;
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
        // Downward cannons anchor at the top instead, with a shorter 20 px box.
        collisionRectAnchor = CollisionRectAnchor.BottomCenter;

        if (cannonType == CannonType.DownCannon) {
            collisionRectAnchor = CollisionRectAnchor.TopCenter; 
            collisionH = 20;
        }

        gravity = 0;
        maxVel = 0;
        frame = 1;
        damage = 1;
        points = 15;

        idleTimer = 0;
        idleMax = 90;
    }

    public override void handleAnimation(float dt) {
        // idleMax / 4 is integer division, so turning starts at 22 units.
        if (cannonType != CannonType.DownCannon && idleTimer >= idleMax / 4 && Game.Instance.player.alive) {
            if (Game.Instance.player.x <= x) {
                scaleX = -1.0f;
            }
            else {
                scaleX = 1.0f;
            }
        }

        idleTimer += dt;
        if (idleTimer >= idleMax) {
            frame++;
            // Firing is tied to frame exactly 2, so it happens once per cycle.
            if (frame == 2) {
                int distanceX = Mathf.RoundToInt(Mathf.Abs(x - Game.Instance.player.x));
                int distanceY = Mathf.RoundToInt(Mathf.Abs(y - Game.Instance.player.y));

                if (distanceX < 400 && distanceY < 200) {
                    if (Time.time >= lastSfxPlayTime + 0.1f) {
                        lastSfxPlayTime = Time.time;
                        AudioManager.Instance.PlaySound("cannon");
                    }
                    Game.Instance.ShakeScreen(1.0f, 2f);
                }

                if (cannonType == CannonType.TiltedCannon) {
                    // Tilted shots start 10 px ahead horizontally with x velocity ±5, y velocity
                    // 10 and gravity 1. Downward shots use (0, -3) with no gravity. Straight shots
                    // use ±5 horizontally with no gravity.
                    FXManager.Instance.emitCannonball(x + (scaleX * 10), y + 10, 5 * (scaleX < 0 ? -1 : 1), 10, 1);
                }
                else if (cannonType == CannonType.DownCannon) {
                    FXManager.Instance.emitCannonball(x, y - 10, 0, -3, 0);
                }
                else {
                    FXManager.Instance.emitCannonball(x + (scaleX * 10), y, 5 * (scaleX < 0 ? -1 : 1), 0, 0);
                }
            }
            else if (frame > 9) {
                frame = 1;
                idleTimer = 0;
            }
        }
        else {
            // Until the idle cycle completes, the cannon holds its first frame.
            frame = 1;
        }

        gotoAndStop(frame - 1);
    }

    public override void PlayerCollision() {
        // Only the player's attack is checked here; contact damage is not handled in this
        // override.
        if (Game.Instance.player.attacking && collisionRect.Intersects(Game.Instance.player.attackRect)) {
            takeHit();
        }
    }
}
