using UnityEngine;

/// <summary>
/// Offsets the tk2d main camera by a random amount each update while a shake is running.
/// </summary>
public class CameraShake : MonoBehaviour {
    public float shakeTime;
    public float shakeUpdateTime;

    public Vector2 shakeOffset;
	public Vector2 shakeIntensity;

    private tk2dCamera tkCamera;

    // -------------
    // Instance
    // -------------
    private static CameraShake instance;
	public static CameraShake Instance {
		get { return instance; }
	}

    void Awake () {
        // The last instance to wake becomes the singleton.
        instance = this;
    }

    // Use this for initialization
    void Start () {
        tkCamera = Camera.main.GetComponent<tk2dCamera>();
    }

    /// <summary>
    /// Exactly one of Update and FixedUpdate drives the camera, chosen by this flag.
    /// </summary>
    public bool useFixedUpdate = true;

    // Update is called once per frame
    void Update () {
        if (useFixedUpdate) {
            return;
        }

        updateCamera();
    }

    void FixedUpdate() {
        if (useFixedUpdate == false) {
            return;
        }

        updateCamera();
    }

    private void updateCamera() {
        // Time.deltaTime is used in both paths; inside FixedUpdate Unity returns the fixed step.
        updateShake(Time.deltaTime);

        Vector3 extraCamPos = tkCamera.transform.position;
        // The offset is added to the current position rather than to a base position, so offsets
        // build up across updates until the tween below resets them.
        extraCamPos += new Vector3(shakeOffset.x, shakeOffset.y, 0);
        tkCamera.transform.position = extraCamPos;
    }

    // -------------
    // Updates
    // -------------
    public void screenShake(Vector2 strength, float duration = 0.25f) {
        shakeTime = duration;
        shakeIntensity = strength;
    }
	
	/// <summary>
	/// Create a screenshake where X controls the horizontal strength, and Y the Vertical
	/// Based on the original screen shake of 4,
	///     5,2 = high horizontal strength low vertical
	///     2,8 = low horizontal strength, high vertical
	/// </summary>
	/// <param name="strength">Strength (default is 4).</param>
	/// <param name="duration">Duration (default is 0.25).</param>
    public void screenShake(float strength = 4.0f, float duration = 0.25f) {
        // The vertical strength is half the horizontal, e.g. 4 gives (4, 2).
        screenShake(new Vector2(strength, strength * 0.5f), duration);
    }

    public void updateShake(float dt) {
        if (shakeTime > 0) {
            shakeTime -= dt;

            if (shakeTime <= 0) {
                shakeOffset = Vector2.zero;
                transform.localEulerAngles = Vector3.zero;
                // When the shake ends, the roll is cleared and this object is tweened back to
                // (0, 0, -10) over 0.1 s.
                LeanTween.moveLocal(gameObject, new Vector3(0, 0, -10), 0.1f).setEase(LeanTweenType.easeOutSine);
                return;
            }

            shakeUpdateTime -= dt;
            if (shakeUpdateTime < 0) {
                // shakeUpdateTime is clamped to 0 and never set higher, so a new offset is drawn
                // on every update.
                shakeUpdateTime = 0;

                shakeOffset = new Vector2(Random.Range(-shakeIntensity.x, shakeIntensity.x), Random.Range(-shakeIntensity.y, shakeIntensity.y));
                // The roll in degrees scales with the horizontal strength, e.g. 4 allows up to ±4.
                transform.localEulerAngles = new Vector3(0, 0, Random.Range(-1.0f, 1.0f) * shakeIntensity.x);
            }
        }
    }
}
