// Stands in for LeanTween (tweening library): tweens run over the engine's frames with their ease type, then call onComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only these ease types exist in this stub, while LeanTween also has others, such as easeOutBack
/// and easeInOutSine.
/// </summary>
public enum LeanTweenType { notUsed, linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic }

public class LTDescr
{
    public int id;
    internal GameObject target;
    internal Action<float> apply;
    internal float time, passed;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal int repeat, legsDone;
    internal bool pingPong, backwards;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    // With ping-pong each leg (there or back) counts once, and 0 legs means forever.
    public LTDescr setRepeat(int repeat) { this.repeat = repeat; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }

    internal static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2f - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: t -= 1f; return t * t * t + 1f;
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : (t - 1f) * (2f * t - 2f) * (2f * t - 2f) + 1f;
            default: return t;
        }
    }

    // Advances by dt; returns true when the tween has finished.
    internal bool Step(float dt)
    {
        passed += dt;
        float p = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
        apply(Ease(ease, backwards ? 1f - p : p));
        if (p < 1f) return false;
        legsDone++;
        if (repeat == 0 && pingPong || legsDone < repeat)
        {
            passed = Mathf.Max(0f, passed - time);
            if (pingPong) backwards = !backwards;
            return false;
        }
        return true;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween driver;
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int nextId;

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, time, e => callOnUpdate(from + (to - from) * e));
    }

    public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time)
    {
        return Add(gameObject, time, e => callOnUpdate(from + (to - from) * e));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.position;
        return Add(gameObject, time, e => t.position = from + (to - from) * e);
    }

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(t => ReferenceEquals(t.target, gameObject));
    }

    public static void cancel(GameObject gameObject, int uniqueId)
    {
        tweens.RemoveAll(t => ReferenceEquals(t.target, gameObject) && t.id == uniqueId);
    }

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        if (driver == null)
        {
            tweens.Clear();
            var go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            driver = go.AddComponent<LeanTween>();
        }
        var d = new LTDescr { id = ++nextId, target = target, time = time, apply = apply };
        tweens.Add(d);
        return d;
    }

    void Update()
    {
        foreach (LTDescr t in tweens.ToArray())
        {
            if (!tweens.Contains(t)) continue;
            if (t.target == null) { tweens.Remove(t); continue; }
            bool done;
            try { done = t.Step(Time.deltaTime); }
            catch (Exception e) { Debug.LogException(e); tweens.Remove(t); continue; }
            if (!done) continue;
            tweens.Remove(t);
            if (t.onComplete != null) t.onComplete();
        }
    }
}
