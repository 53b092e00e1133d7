/*
 * A coin worth 5 points. Its collision handler plays a throttled sound, emits a pickup effect and
 * point text, counts the coin in run stats, then hides it.
 */
using UnityEngine;

public class Coin : Pickup {
    public int amount = 5;

    // -------------
    // Override functions
    // -------------
    public static float lastSfxPlayTime = 0;
    public override void reset() {
        amount = 5;
        points = 5;

        // Unsubscribing first keeps repeated resets from stacking extra copies of the handler.
        onPlayerCollision -= CollectPickup;
        onPlayerCollision += CollectPickup;
    }

    public override void HandleAnimation(float dt) {
        frame++;
        if (frame > 20) {
            frame = 1;
        }
        gotoAndStop(frame - 1);
    }

    // -------------
    // Class functions
    // -------------
    public void CollectPickup() {
        // Re-checks the overlap itself before collecting.
        if (Game.Instance.player.collisionRect.Intersects(collisionRect)) {
            // Static, so the coin sound plays at most once per 0.1 s across all coins.
            if (Time.time >= lastSfxPlayTime + 0.1f) {
                lastSfxPlayTime = Time.time;
                AudioManager.Instance.PlaySound("coin");
            }
            FXManager.Instance.emitGenericFX(new Vector2(x, y), FXParticleTypes.PICKUP_GFX);
            FXManager.Instance.emitPointText(x, y, points, FXPointsTypes.REGULAR);
            Game.Instance.runStats.coinsCollected++;
            alive = false;
            gameObject.SetActive(false);
        }
    }
}
