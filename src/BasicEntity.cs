using UnityEngine;

/// <summary>
/// A clip with a position, frame, alpha, horizontal flip and rotation that applyTransform writes
/// to its transform and sprite.
/// </summary>
public class BasicEntity : MovieClip {
    public float x;
    public float y;
    public int frame;
    public float alpha = 1;
    public float scaleX = 1;
    public float rotation;

    public void applyTransform() {
        transform.localPosition = new Vector3(x, y, transform.localPosition.z);
        transform.localEulerAngles = new Vector3(0, 0, rotation);
        currentSprite.scale = new Vector3(scaleX, currentSprite.scale.y, currentSprite.scale.z);
        currentSprite.color = new Color(currentSprite.color.r, currentSprite.color.g, currentSprite.color.b, alpha);
    }

    public virtual void onEnterFrame(float dt) {
    }
}
