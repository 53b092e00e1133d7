using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools the short-lived objects of a level: cannonballs, boss shots, effect animations and point
/// texts. Game drives them through onEnterFrame, so they stop while the game is paused.
/// </summary>
public class FXManager : MonoBehaviour {
    private static FXManager instance;

    public static FXManager Instance {
        get { return instance; }
    }

    public List<Cannonball> cannonballs = new List<Cannonball>();
    public List<BossProjectile> bossProjectiles = new List<BossProjectile>();
    private List<Effect> effects = new List<Effect>();

    /// <summary>
    /// An animation or point text that shows for life ticks, rising by rise a tick.
    /// </summary>
    private class Effect {
        public BasicEntity clip;
        public tk2dTextMesh text;
        public float life;
        public float rise;
    }

    void Awake() {
        instance = this;
    }

    public void onEnterFrame(float dt) {
        for (int i = 0; i < cannonballs.Count; i++) {
            cannonballs[i].onEnterFrame(dt);
        }
        for (int i = 0; i < bossProjectiles.Count; i++) {
            bossProjectiles[i].onEnterFrame(dt);
        }
        foreach (Effect effect in effects) {
            if (effect.life <= 0) {
                continue;
            }
            effect.life -= dt;
            effect.clip.frame++;
            effect.clip.y += effect.rise * dt;
            effect.clip.gotoAndStop(effect.clip.frame - 1);
            effect.clip.applyTransform();
            if (effect.life <= 0) {
                effect.clip.gameObject.SetActive(false);
            }
        }
    }

    public void emitCannonball(float x, float y, float xVel, float yVel, int gravity) {
        Cannonball ball = take(cannonballs, "Cannonball");
        ball.reset();
        ball.x = x;
        ball.y = y;
        ball.Fire(xVel, yVel, gravity);
        ball.updateRect();
        ball.applyTransform();
    }

    public void emitBossProjectile(float x, float y, int type) {
        BossProjectile shot = take(bossProjectiles, "BossProjectile");
        shot.reset();
        shot.Fire(x, y, type);
        shot.updateRect();
    }

    private T take<T>(List<T> pool, string name) where T : Entity {
        foreach (T pooled in pool) {
            if (!pooled.alive) {
                pooled.gameObject.SetActive(true);
                return pooled;
            }
        }
        GameObject obj = new GameObject(name);
        obj.AddComponent<tk2dSprite>().SetSprite(name);
        T created = obj.AddComponent<T>();
        pool.Add(created);
        return created;
    }

    public void emitGenericFX(Vector2 position, FXParticleTypes type) {
        show(type.ToString().ToLower(), position.x, position.y, 8, 0, null);
    }

    public void emitBossGfx(float x, float y) {
        show("boss_gfx", x, y, 36, 0, null);
    }

    public void emitBossExplosion(float x, float y) {
        show("boss_explosion", x, y, 16, 0, null);
    }

    /// <summary>
    /// Adds the points, times the combo modifier, to the score and shows them rising.
    /// </summary>
    public void emitPointText(float x, float y, int points, FXPointsTypes type) {
        int total = Mathf.RoundToInt(points * Game.comboSystem.modifier);
        Game.scoreCounter.addPoints(total);
        show(type == FXPointsTypes.BIG ? "points_big" : "points", x, y, 30, 1, "+" + total.ToString("N0"));
    }

    private void show(string spriteName, float x, float y, float life, float rise, string text) {
        Effect effect = effects.Find(e => e.life <= 0 && (e.text != null) == (text != null));
        if (effect == null) {
            effect = new Effect();
            GameObject obj = new GameObject(text != null ? "PointText" : "Effect");
            obj.AddComponent<tk2dSprite>();
            effect.clip = obj.AddComponent<BasicEntity>();
            if (text != null) {
                effect.text = obj.AddComponent<tk2dTextMesh>();
            }
            effects.Add(effect);
        }
        effect.clip.gameObject.SetActive(true);
        effect.clip.currentSprite.SetSprite(spriteName);
        effect.clip.x = x;
        effect.clip.y = y;
        effect.clip.frame = 1;
        effect.clip.applyTransform();
        if (text != null) {
            effect.text.text = text;
        }
        effect.life = life;
        effect.rise = rise;
    }
}
