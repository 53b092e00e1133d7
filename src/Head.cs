/*
 * Sends a severed head flying with random spin and velocity, pulls it down by gravity each step,
 * then after 25 units of scaled dt bursts it with particles, shake and sound and hides it.
 */
using UnityEngine;

//
// Head falls from the sky once the player dies.
//
public class Head : BasicEntity
{
	float xVel = 0f;
	float yVel = 0f;
	float gravity = 0f;

    float removeTimer = 0f;

    /// <summary>
    /// Stops the burst from firing twice. Fire clears it so the same object can be reused.
    /// </summary>
    bool removed = false;

    public void Fire(int dir)
    {
        gravity = 1f;
        frame = 1;
        alpha = 1f;

        removeTimer = 0f;
        removed = false;

        scaleX = dir;
		rotation = Random.Range(0, 360);
		// xVel falls between -8 and 8. yVel falls between 8 and 12, or 13 when the roll is exactly
		// 1.
		xVel = Mathf.Round(Random.Range(0f, 1f) * 16) - 8;
		yVel = Mathf.Floor(Random.Range(0f, 1f) * 5) + 8;
    }

	public override void onEnterFrame(float dt)
	{
        if (!Game.Instance.paused)
        {
            x += xVel * dt;
            y += yVel * dt;
            yVel -= gravity * dt;
            rotation += 25f * dt;

            applyTransform();

            removeTimer += dt;

            //removed here after 25 frames!
            if (removeTimer >= 25 && !removed)
            {
                FXManager.Instance.emitGenericFX(new Vector2(x, y), FXParticleTypes.DEATH_GFX);
				Game.Instance.ShakeScreen(1f, 5f);

                AudioManager.Instance.PlaySound("enemy_die");
                removed = true;

                //make invisible!
                gameObject.SetActive(false);
            }
        }
	}
}
