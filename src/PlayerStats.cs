using UnityEngine;

/// <summary>
/// The run's health and upgrades. Upgrade n (1 to 11) is applied by updateStats(n) as UpgradeMenu
/// describes it, and upgrades[n-1] is 1 once it can no longer be offered.
/// </summary>
public class PlayerStats {
    /// <summary>
    /// The cap on max health.
    /// </summary>
    public static int maxHealthUpdate = 6;

    public int[] upgrades;
    public int maxHealth;
    public int health;

    public float pickupPointsModifier;
    public float enemyPointsModifier;
    public bool doubleJump;
    public float attackRange;
    public bool flyingStopChase;
    public bool vampiric;
    public int airAttacks;
    public bool resurrection;
    public int potionStrength;

    public PlayerStats() {
        resetStats();
    }

    public void resetStats() {
        upgrades = new int[11];
        maxHealth = 3;
        health = 3;

        pickupPointsModifier = 1;
        enemyPointsModifier = 1;
        doubleJump = false;
        attackRange = 24;
        flyingStopChase = false;
        vampiric = false;
        airAttacks = 1;
        resurrection = false;
        potionStrength = 1;
    }

    public bool IsMaxed() {
        for (int i = 0; i < upgrades.Length; i++) {
            if (upgrades[i] == 0) {
                return false;
            }
        }
        return true;
    }

    public void updateStats(int upgrade) {
        if (upgrade == 1) {
            maxHealth = Mathf.Min(maxHealth + 1, maxHealthUpdate);
            health = Mathf.Min(health + 1, maxHealth);
        }
        else if (upgrade == 2) {
            pickupPointsModifier += 0.1f;
        }
        else if (upgrade == 3) {
            doubleJump = true;
        }
        else if (upgrade == 4) {
            attackRange += 8;
        }
        else if (upgrade == 5) {
            health = maxHealth;
        }
        else if (upgrade == 6) {
            flyingStopChase = true;
        }
        else if (upgrade == 7) {
            vampiric = true;
        }
        else if (upgrade == 8) {
            airAttacks = 2;
        }
        else if (upgrade == 9) {
            resurrection = true;
        }
        else if (upgrade == 10) {
            enemyPointsModifier += 0.1f;
        }
        else if (upgrade == 11) {
            // There are no potions in the levels, so the strength is only kept.
            potionStrength = 2;
        }
    }
}
