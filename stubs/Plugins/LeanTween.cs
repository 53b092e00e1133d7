// Stand-in for the LeanTween tweening plug-in: tweens really move an object's local position each
// frame, after their delay, with their ease, and call their completion at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInExpo, easeOutExpo, easeOutSine }

public class LTDescr
{
    internal GameObject target;
    internal Vector3 from, to;
    internal bool moveX, moveY, moveZ, started;
    internal float time, delay, elapsed;
    internal LeanTweenType ease;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr moveLocal(GameObject target, Vector3 to, float time) { return add(target, to, time, true, true, true); }

    public static LTDescr moveLocalX(GameObject target, float to, float time) { return add(target, new Vector3(to, 0, 0), time, true, false, false); }

    public static LTDescr moveLocalY(GameObject target, float to, float time) { return add(target, new Vector3(0, to, 0), time, false, true, false); }

    static LTDescr add(GameObject target, Vector3 to, float time, bool x, bool y, bool z)
    {
        if (runner == null)
        {
            tweens.Clear();
            GameObject holder = new GameObject("LeanTween");
            DontDestroyOnLoad(holder);
            runner = holder.AddComponent<LeanTween>();
        }
        LTDescr tween = new LTDescr { target = target, to = to, time = time, moveX = x, moveY = y, moveZ = z };
        tweens.Add(tween);
        return tween;
    }

    static float eased(LeanTweenType ease, float t)
    {
        if (ease == LeanTweenType.easeInExpo) return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
        if (ease == LeanTweenType.easeOutExpo) return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
        if (ease == LeanTweenType.easeOutSine) return (float)Math.Sin(t * Math.PI / 2);
        return t;
    }

    void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            if (tween.delay > 0)
            {
                tween.delay -= Time.deltaTime;
                continue;
            }
            Transform transform = tween.target.transform;
            if (!tween.started)
            {
                tween.started = true;
                tween.from = transform.localPosition;
            }
            tween.elapsed += Time.deltaTime;
            float t = tween.time <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.time);
            Vector3 position = tween.from + (tween.to - tween.from) * eased(tween.ease, t);
            transform.localPosition = new Vector3(tween.moveX ? position.x : transform.localPosition.x,
                tween.moveY ? position.y : transform.localPosition.y, tween.moveZ ? position.z : transform.localPosition.z);
            if (t >= 1)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
