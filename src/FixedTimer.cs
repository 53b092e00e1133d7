using UnityEngine;

/// <summary>
/// Turns frame time into whole steps of timeStep milliseconds: update adds the frame's time, and
/// each step that is due is taken with step and paid for with decrement.
/// </summary>
public class FixedTimer {
    public float timeStep;
    private float accumulated;

    /// <summary>
    /// The length of one step in seconds.
    /// </summary>
    public float dt {
        get { return timeStep / 1000f; }
    }

    public void update() {
        accumulated += Time.deltaTime * 1000f;
    }

    public bool step() {
        return accumulated >= timeStep;
    }

    public void decrement() {
        accumulated -= timeStep;
    }
}
