/*
 * Runs a boss fight as a numbered state machine that is advanced every unpaused frame. There is an
 * idle opening, then a repeating cycle: a charge-up, aimed single shots, a tentacle summon, a
 * second charge-up, alternating four-way volleys and another summon. Reset creates a pool of ten
 * tentacles. Each hit removes 5 health and refreshes the HUD bar. At zero health the tentacles are
 * killed and a timed death sequence of random explosions plays. Once that sequence clears active,
 * a further countdown sets the game's end flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Boss : Enemy {
    /// <summary>
    /// Static, so it is shared by every Boss instance; it limits the death sound to at most one
    /// play per 0.2 s of Time.time.
    /// </summary>
    public static float lastSfxPlayTime = 0;

    private float idleTimer;
    private float fireTimer;
    private float endTimer;
    private float deathTimer;
    private bool active;

    public List<BossTentacle> tentacles;
    private int tentaclesAlive;
    private int shotsFired;
    private int fireType;
    /// <summary>
    /// Compared with state at the start of every AI tick; any change clears the once-per-phase
    /// flags spawnedBossGfx and spawnedTentacles.
    /// </summary>
    private int lastState;

    private bool spawnedTentacles;
    private bool spawnedBossGfx;

    // -------------
    // Override Functions
    // -------------
    public override void ResetVariables() {
        base.ResetVariables();
        // Each hit removes 5, so normal mode takes 20 hits and hard mode (200) takes 40.
        health = maxHealth = 100;
        if (Game.gameMode == GameMode.HardMode) {
            health = maxHealth = 200;
        }
        active = true;
        gravity = 0;
        maxVel = 0;
        hitTimerMax = 14;

        tentaclesAlive = 0;
        deathTimer = 0;
        endTimer = 0;
        fireType = 1;

        idleTimer = 0;
        fireTimer = 0;
        shotsFired = 0;
        tentaclesAlive = 0;

        // Making lastState equal state keeps the first AI tick from treating state 1 as a fresh
        // transition.
        lastState = state = 1;
        frame = 1;
        points = 1000;
        x = 320;
        y = 272;

        createTentacles();
        Game.Instance.hud.bossHealthBar.updateHealth(health, maxHealth);
    }

    /// <summary>
    /// While alive, AI, the tentacle count and the animation run in that order. Once dead but still
    /// active, the death sequence runs. In the same frame that sequence clears active, handleEnd
    /// also starts.
    /// </summary>
    public override void onEnterFrame(float dt) {
        if (Game.Instance.paused) { 
            return;
        }

        if (alive) {
            handleAi(dt);
            handleTentacles(dt);
            handleAnimation(dt);
            applyTransform();
        }
        else if (!alive && active) {
            handleDeath(dt);
        }

        if (active == false) {
            handleEnd(dt);
        }
    }

    public override void handleAi(float dt) {
        if (state != lastState) {
            lastState = state;

            spawnedBossGfx = false;
            spawnedTentacles = false;
        }

        // The opening idle lasts just over 120 time units; state 1 is never entered again, because
        // state 7 loops back to 2.
        if (state == 1) {
            idleTimer += dt;
            if (idleTimer > 120) {
                idleTimer = 0;
                state = 2;
            }
        }
        // Fire phase 
        else if (state == 2) {
            // A tick is counted every 6 units and the charge-up effect is emitted on the first
            // tick only. After 6 ticks (about 36 units), fireTimer is preset to 25 so state 3
            // fires on its very next frame.
            idleTimer += dt;
            if (idleTimer >= 6) {
                if (spawnedBossGfx == false) {
                    FXManager.Instance.emitBossGfx(x, y + 16);
                    spawnedBossGfx = true;
                }

                shotsFired++;
                idleTimer = 0;
                if (shotsFired >= 6) {
                    shotsFired = 0;
                    state = 3;
                    fireTimer = 25;
                }
            }
        }
        else if (state == 3) {
            // Fires one projectile of type 1, aimed at the player, every 25 units. The test is >
            // 10, so 11 shots go out before state 4.
            fireTimer += dt;
            if (fireTimer >= 25) {
                FXManager.Instance.emitGenericFX(new Vector2(x, y + 16), FXParticleTypes.SMALL_FLASH);
                FXManager.Instance.emitBossProjectile(x, y + 16, 1);
                Game.Instance.ShakeScreen(0.1f, 0.1f);

                fireTimer = 0;
                shotsFired++;
                if (shotsFired > 10) {
                    shotsFired = 0;
                    state = 4;
                }
            }
        }
        else if (state == 4) {
            idleTimer += dt;
            // Summons tentacles once at 60 units. The else-if means the 120 check is reached only
            // after the summon has happened or while still under 60.
            if (idleTimer >= 60 && spawnedTentacles == false) {
                spawnTentacles();
            }
            else if (idleTimer >= 120) {
                idleTimer = 0;
                state = 5;
            }
        }
        // Fire phase 2
        else if (state == 5) {
            idleTimer += dt;
            if (idleTimer >= 6) {
                if (spawnedBossGfx == false) {
                    FXManager.Instance.emitBossGfx(x, y + 16);
                    spawnedBossGfx = true;
                }

                shotsFired++;
                idleTimer = 0;
                if (shotsFired >= 6) {
                    shotsFired = 0;
                    state = 6;
                    fireTimer = 25;
                }
            }
        }
        else if (state == 6) {
            fireTimer += dt;
            // Every 35 units a four-shot volley fires. fireType 1 uses projectile types 2, 4, 6, 8
            // (axis-aligned velocities) and fireType 2 uses 3, 5, 7, 9 (diagonals), alternating.
            // With > 6, seven volleys fire; fireType is set back to 1 so the next cycle starts
            // axis-aligned.
            if (fireTimer >= 35) {
                if (fireType == 1) {
                    Game.Instance.ShakeScreen(1.5f, 3f);
                    FXManager.Instance.emitBossProjectile(x, y + 16, 2);
                    FXManager.Instance.emitBossProjectile(x, y + 16, 4);
                    FXManager.Instance.emitBossProjectile(x, y + 16, 6);
                    FXManager.Instance.emitBossProjectile(x, y + 16, 8);
                    fireType = 2;
                }
                else if (fireType == 2) {
                    Game.Instance.ShakeScreen(1.5f, 3f);
                    FXManager.Instance.emitBossProjectile(x, y + 16, 3);
                    FXManager.Instance.emitBossProjectile(x, y + 16, 5);
                    FXManager.Instance.emitBossProjectile(x, y + 16, 7);
                    FXManager.Instance.emitBossProjectile(x, y + 16, 9);
                    fireType = 1;
                }

                FXManager.Instance.emitGenericFX(new Vector2(x, y + 16), FXParticleTypes.SMALL_FLASH);

                fireTimer = 0;
                shotsFired++;
                if (shotsFired > 6) {
                    fireType = 1;
                    shotsFired = 0;
                    state = 7;
                }
            }
        } 
        else if (state == 7) {
            // Mirrors state 4 but returns to state 2, closing the attack loop.
            idleTimer += dt;
            if (idleTimer >= 60 && spawnedTentacles == false) {
                spawnTentacles();
            }
            else if (idleTimer >= 120) {
                idleTimer = 0;
                state = 2;
            }
        }
    }

    public void handleTentacles(float dt) {
        // Recounted from scratch every frame; spawnTentacles relies on this count to skip
        // summoning while any tentacle still lives.
        tentaclesAlive = 0;
        for (int i = 0; i < tentacles.Count; i++) {
            if (tentacles[i].alive) {
                tentaclesAlive++;
            }
        }
    }

    public override void handleHitAnimation(float dt) {
        // Skipped during the death sequence so that handleDeath alone drives the hit sprite's
        // flashing.
        if (alive == false && active) {
            return;
        }
        base.handleHitAnimation(dt);
    }

    public void handleDeath(float dt) {
        Game.comboSystem.delayComboCountdown();

        // Keeps the 20-frame body animation cycling while dying.
        frame++;
        if (frame > 20) {
            frame = 1;
        }

        gotoAndStop(frame - 1);

        hitTimer += dt;
        // Toggles the hit sprite on frames where the floor of hitTimer is odd. For example, 1.3
        // gives 1 and flips it, while 2.1 gives 2 and leaves it as it is.
        if (Mathf.FloorToInt(hitTimer) % 2 != 0) {
            if (hitState == 1) {
                hitSprite.gameObject.SetActive(true);
                hitState = 0;
            }
            else {
                hitSprite.gameObject.SetActive(false);
                hitState = 1;
            }
        }

        // Every 4 units an explosion appears at a random offset of up to ±75 px on each axis. A
        // random value of 0.5 rounds to 75 - 75 = 0; a value of 1 gives +75.
        if (hitTimer >= 4) {
            hitSprite.gameObject.SetActive(false);
            hitTimer = 0;

            int rX = Mathf.RoundToInt(x + Mathf.Round(Random.Range(0, 1.0f) * 150) - 75);
            int rY = Mathf.RoundToInt(y + Mathf.Round(Random.Range(0, 1.0f) * 150) - 75);
            FXManager.Instance.emitBossExplosion(rX, rY);
            Game.Instance.ShakeScreen(1.5f, 3.0f);
            if (Time.time >= lastSfxPlayTime + 0.2f) {
                lastSfxPlayTime = Time.time;
                AudioManager.Instance.PlaySound("enemy_die");
            }
        }

        deathTimer += dt;
        // After 150 units the boss is hidden and active is cleared. This stops handleDeath, starts
        // handleEnd, and emits the big point text once, offset 160 in y.
        if (deathTimer >= 150) {
            hitSprite.gameObject.SetActive(false);
            alpha = 0;
            applyTransform();

            active = false;

            FXManager.Instance.emitPointText(x, y + 160, points, FXPointsTypes.BIG);
		}
    }

    /// <summary>
    /// Keeps the combo countdown paused every frame; after 100 units it sets Game.endReached.
    /// </summary>
    public void handleEnd(float dt) {
        Game.comboSystem.delayComboCountdown();

        endTimer += dt;
        if (endTimer >= 100) {
            Game.endReached = true;
        }
    }

    public override void handleAnimation(float dt) {
        frame++;
        if (frame > 20) {
            frame = 1;
        }
        gotoAndStop(frame - 1);

        handleHitAnimation(dt);
    }

    /// <summary>
    /// Each hit deals 5, with health clamped at 0. It returns true whenever health is 0, so later
    /// calls after death also report true without changing anything.
    /// </summary>
    public override bool takeHit() {
        if (alive) {
            hit = true;
            hitTimer = 0;
            health -= 5;
            if (health <= 0) {
                health = 0;
                alive = false;
                destroyTentacles();
            }

            Game.Instance.hud.bossHealthBar.updateHealth(health, maxHealth);
        }

        return health <= 0;
    }

    // -------------
    // Class functions
    // -------------
    private void createTentacles() {
        // Builds a new list of ten tentacles through the map on every reset and parks each one at
        // (-1000, -1000) until it is activated.
        tentacles = new List<BossTentacle>();
        for (int i = 0; i < 10; i++) {
            var reference = Game.Instance.map.InstantiateEnemy("BossTentacle", 0, 0);
            reference.SetPosition(-1000, -1000);
            tentacles.Add(reference.GetComponent<BossTentacle>());
        }
    }

    private void destroyTentacles() {
        for (int i = 0; i < tentacles.Count; i++) {
            tentacles[i].kill();
        }
    }

    private void spawnTentacles() {
        // Set before the alive check, so a summon attempt made while tentacles remain is not
        // retried in the same phase.
        spawnedTentacles = true;

        if (tentaclesAlive <= 0) {
            int amt;
            // The count grows as health falls: above 80 gives 2, above 60 gives 3, above 40 gives
            // 4, and otherwise 5. For example, 75 health summons 3; in hard mode it stays at 2
            // until health drops to 80.
            if (health > 80) {
                amt = 2;
            }
            else if (health > 60) {
                amt = 3;
            }
            else if (health > 40) {
                amt = 4;
            }
            else {
                amt = 5;
            }

            // Always uses the first amt entries of the pool.
            for (int i = 0; i < amt; i++) {
                tentacles[i].activate();
            }
        }
    }
}
