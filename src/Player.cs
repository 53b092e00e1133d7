using UnityEngine;

/// <summary>
/// The player. Runs and jumps with the on-screen buttons and attacks in front of itself; a hit
/// costs one health of Game.playerStats and leaves it safe for a while. At no health it fires its
/// head and, once the head has fallen, ends the run through Game.endReached.
/// </summary>
public class Player : Entity {
    public TouchControls touchControls;
    public Head head;

    public bool inControl;
    public bool attacking;
    public Bounds attackRect;

    public float runSpeed = 3;
    public float jumpSpeed = 12;
    public float attackTime = 8;
    public float safeTime = 60;
    public float deathTime = 60;

    private int jumps;
    private int airAttacks;
    private float attackTimer;
    private float safeTimer;
    private float deathTimer;
    private bool jumpHeld;
    private bool attackHeld;

    public override void reset() {
        alive = true;
        inControl = true;
        attacking = false;
        gravity = 1;
        maxGravity = 12;
        xVel = 0;
        yVel = 0;
        scaleX = 1;
        alpha = 1;

        jumps = 0;
        airAttacks = 0;
        attackTimer = 0;
        safeTimer = 0;
        deathTimer = 0;
        head.gameObject.SetActive(false);

        updateRect();
        updateAttackRect();
        applyTransform();
    }

    public void update(float dt) {
        if (!alive) {
            head.onEnterFrame(dt);
            deathTimer += dt;
            if (deathTimer >= deathTime) {
                Game.endReached = true;
            }
            return;
        }

        handleInput();
        handleMovement(dt);
        if (!airborne) {
            jumps = 0;
            airAttacks = 0;
        }

        if (attacking) {
            attackTimer -= dt;
            if (attackTimer <= 0) {
                attacking = false;
            }
        }
        updateAttackRect();

        if (safeTimer > 0) {
            safeTimer -= dt;
        }
        alpha = safeTimer > 0 ? 0.5f : 1f;
        applyTransform();
    }

    /// <summary>
    /// Jumps and attacks start on a new press. A second jump in the air needs DOUBLE JUMP; attacks
    /// in the air are limited to playerStats.airAttacks until landing.
    /// </summary>
    private void handleInput() {
        xVel = 0;
        bool jump = inControl && touchControls.jump.IsPressed;
        bool attack = inControl && touchControls.attack.IsPressed;

        if (inControl && touchControls.left.IsPressed) {
            xVel = -runSpeed;
            scaleX = -1;
        }
        else if (inControl && touchControls.right.IsPressed) {
            xVel = runSpeed;
            scaleX = 1;
        }

        if (jump && !jumpHeld) {
            if (!airborne) {
                yVel = jumpSpeed;
                jumps = 1;
                AudioManager.Instance.PlaySound("jump");
            }
            else if (Game.playerStats.doubleJump && jumps < 2) {
                yVel = jumpSpeed;
                jumps = 2;
                AudioManager.Instance.PlaySound("jump");
            }
        }
        jumpHeld = jump;

        if (attack && !attackHeld && !attacking && (!airborne || airAttacks < Game.playerStats.airAttacks)) {
            attacking = true;
            attackTimer = attackTime;
            if (airborne) {
                airAttacks++;
            }
            AudioManager.Instance.PlaySound("attack");
        }
        attackHeld = attack;
    }

    private void updateAttackRect() {
        float range = Game.playerStats.attackRange;
        attackRect = new Bounds(new Vector3(x + scaleX * (realW + range) / 2, y, 0), new Vector3(range, realH, 0));
    }

    /// <summary>
    /// RESURRECTION turns one killing blow into full health.
    /// </summary>
    public void takeHit() {
        if (!alive || safeTimer > 0) {
            return;
        }

        PlayerStats stats = Game.playerStats;
        stats.health--;
        AudioManager.Instance.PlaySound("player_hit");
        Game.Instance.ShakeScreen(0.5f, 5f);
        if (stats.health <= 0) {
            if (!stats.resurrection) {
                die();
                return;
            }
            stats.resurrection = false;
            stats.health = stats.maxHealth;
        }
        safeTimer = safeTime;
    }

    private void die() {
        alive = false;
        inControl = false;
        attacking = false;
        alpha = 0;
        applyTransform();

        head.x = x;
        head.y = y;
        head.gameObject.SetActive(true);
        head.Fire(scaleX < 0 ? -1 : 1);
    }
}
