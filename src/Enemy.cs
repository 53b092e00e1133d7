using UnityEngine;

/// <summary>
/// Base of every enemy. The spawn path makes it alive with 1 health before ResetVariables, since
/// not every ResetVariables calls base. The player's attack hits it once per swing: it cannot be
/// hit again while its hit flash runs, which outlasts a swing.
/// </summary>
public class Enemy : Entity {
    public int health;
    public int maxHealth;
    public int points;
    public int damage;

    public bool hit;
    public float hitTimer;
    public float hitTimerMax;
    public int hitState;
    public tk2dSprite hitSprite;
    public bool invulnerable;

    public void SetPosition(float nX, float nY) {
        x = nX;
        y = nY;
        applyTransform();
        updateRect();
    }

    public virtual void ResetVariables() {
        state = 1;
        frame = 1;
        xVel = 0;
        yVel = 0;
        scaleX = 1;
        alpha = 1;

        hit = false;
        hitTimer = 0;
        hitTimerMax = 10;
        hitState = 0;
        invulnerable = false;
        hitSprite.gameObject.SetActive(false);
    }

    public virtual void handleAi(float dt) {
    }

    /// <summary>
    /// Flashes the hit sprite every tick while hit.
    /// </summary>
    public virtual void handleHitAnimation(float dt) {
        if (!hit) {
            return;
        }

        hitTimer += dt;
        hitState = hitState == 1 ? 0 : 1;
        hitSprite.gameObject.SetActive(hitState == 1);
        if (hitTimer >= hitTimerMax) {
            hit = false;
            hitTimer = 0;
            hitSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Takes one health while alive; returns true when it has none left.
    /// </summary>
    public virtual bool takeHit() {
        if (alive) {
            health--;
            hit = true;
            hitTimer = 0;
            if (health <= 0) {
                die();
            }
            else {
                AudioManager.Instance.PlaySound("enemy_hit");
            }
        }
        return health <= 0;
    }

    /// <summary>
    /// Hides the enemy and scores it: its points times the combo modifier, then a combo kill.
    /// VAMPIRIC heals the player one health on one kill in four.
    /// </summary>
    public virtual void die() {
        alive = false;
        gameObject.SetActive(false);

        FXManager.Instance.emitPointText(x, y, points, FXPointsTypes.REGULAR);
        Game.comboSystem.addKill();
        FXManager.Instance.emitGenericFX(new Vector2(x, y), FXParticleTypes.DEATH_GFX);
        AudioManager.Instance.PlaySound("enemy_die");

        PlayerStats stats = Game.playerStats;
        if (stats.vampiric && Random.Range(0, 4) == 0) {
            stats.health = Mathf.Min(stats.health + 1, stats.maxHealth);
        }
    }

    /// <summary>
    /// The player's attack hits it; otherwise touching it hurts the player.
    /// </summary>
    public virtual void PlayerCollision() {
        Player player = Game.Instance.player;
        if (player.attacking && !hit && collisionRect.Intersects(player.attackRect)) {
            takeHit();
        }
        else if (collisionRect.Intersects(player.collisionRect)) {
            player.takeHit();
        }
    }

    public override void onEnterFrame(float dt) {
        if (Game.Instance.paused || !alive) {
            return;
        }

        handleMovement(dt);
        handleAnimation(dt);
        handleHitAnimation(dt);
        PlayerCollision();
        applyTransform();
    }
}
