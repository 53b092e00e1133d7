/*
 * Tracks a kill combo. Each kill activates the combo, refills a 150-unit timer and adds 0.1 to the
 * modifier. During play the timer drains unless a 30-unit delay is pending; at zero the combo ends
 * and the modifier returns to 1.
 */
using UnityEngine;

public class ComboSystem {
    public bool active;
    public float comboTimeMax;
    public float comboTime;
    public float modifier;
    public float comboDelayTimer;

    // -------------
    // Class functions
    // -------------
	public ComboSystem() {
        reset();
    }
	
	public void onEnterFrame(float dt) {
        if (Game.Instance.paused || !active) {
            return;
        }
        handleBar(dt);
    }

    public void reset() {
        active = false;
        modifier = 1.0f;
        comboTimeMax = 150.0f;
        comboTime = 0f;
    }

    public void addKill() {
        active = true;
        comboTime = comboTimeMax;
        // Three kills from a reset give a modifier of about 1.3.
        modifier += 0.1f;
    }
	
	public void delayComboCountdown() {
		// Because the boss calls this every frame of its death and end sequences, the combo stays
		// frozen throughout.
		comboDelayTimer = 30;
	}

    private void handleBar(float dt) {
        if (Game.Instance.state != STATES.STATE_PLAY) {
            return;
        }

        // The delay consumes dt first. On the frame it runs out it is clamped to 0 and does not
        // return, so the combo timer drains in that same frame.
        if (comboDelayTimer > 0) {
            comboDelayTimer -= dt;
            if (comboDelayTimer < 0) {
                comboDelayTimer = 0f;
            }
            if (comboDelayTimer > 0) {
                return;
            }
        }

        comboTime -= dt;

        if (comboTime <= 0) {
            active = false;
            modifier = 1;
        }
    }
}
