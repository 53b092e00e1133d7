/// <summary>
/// An enemy that never moves.
/// </summary>
public class StationaryEnemy : Enemy {
    public override void handleMovement(float dt) {
        updateRect();
    }
}
