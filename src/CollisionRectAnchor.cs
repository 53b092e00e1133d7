/// <summary>
/// Where the collision rect sits in the entity's real box: centered, on its bottom edge or on its
/// top edge.
/// </summary>
public enum CollisionRectAnchor {
    Center,
    BottomCenter,
    TopCenter
}
