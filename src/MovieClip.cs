using UnityEngine;

/// <summary>
/// A sprite that shows one frame of its clip at a time, as gotoAndStop picks it.
/// </summary>
public class MovieClip : MonoBehaviour {
    public tk2dSprite currentSprite;
    public int currentFrame;

    void Awake() {
        if (currentSprite == null) {
            currentSprite = GetComponent<tk2dSprite>();
        }
    }

    public void gotoAndStop(int frameIndex) {
        currentFrame = frameIndex;
    }
}
