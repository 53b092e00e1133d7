using System;

/// <summary>
/// Something the player collects: onPlayerCollision is raised every tick the player touches it.
/// </summary>
public class Pickup : Entity {
    public int points;

    public event Action onPlayerCollision;

    public virtual void HandleAnimation(float dt) {
    }

    public override void onEnterFrame(float dt) {
        if (!alive || Game.Instance.paused) {
            return;
        }

        HandleAnimation(dt);
        updateRect();
        Player player = Game.Instance.player;
        if (player.alive && collisionRect.Intersects(player.collisionRect) && onPlayerCollision != null) {
            onPlayerCollision();
        }
        applyTransform();
    }
}
