using UnityEngine;

/// <summary>
/// An enemy without gravity that moves vertically at speed 1 and reverses whenever an upward or
/// downward tile collision fires.
/// </summary>
public class CrushBlock : Enemy {
    private int direction;
    // -------------
    // Override Functions
    // -------------
    public override void ResetVariables() {
        base.ResetVariables();

        // Without the removal, a second reset would subscribe twice; two flips per collision would
        // then cancel out and the block would never turn.
        onCollideDown -= changeDirection;
        onCollideDown += changeDirection;

        onCollideUp -= changeDirection;
        onCollideUp += changeDirection;

        maxVel = 1;
        gravity = 0;
        collisionW = 24;
        collisionH = 24;
        gotoAndStop(frame - 1);
        points = 20;
    }

    // -------------
    // Class functions
    // -------------
    public void changeDirection(Entity entity) {
        if (direction == 1) {
            direction = 0;
        }
        else {
            direction = 1;
        }
    }

    public override void handleMovement(float dt) {
        // direction 1 moves at +maxVel; any other value, including the initial 0, moves at
        // -maxVel.
        if (direction == 1) {
            yVel = maxVel;
        }
        else {
            yVel = -maxVel;
        }
        applyGravity(dt);
        testTileCollision(dt);
        updateRect();
    }
}
