// Stand-in for LeanTween (the tweening library): LeanTween.move on an LTRect, LTRect, LTDescr, LeanTweenType.
using System;
using UnityEngine;

public enum LeanTweenType { linear, easeOutQuart, easeInOutQuint, easeInQuad }

/// <summary>A rect that a tween can move; OnGUI code draws at its rect.</summary>
public class LTRect
{
    public Rect rect;
    public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}

/// <summary>One running tween, set up by chained calls.</summary>
public class LTDescr
{
    internal LTRect target;
    internal Vector2 to;
    internal float time;
    Vector2 from;
    float delay, elapsed;
    LeanTweenType ease;
    Action onComplete;
    bool started, done;

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }

    static float Ease(LeanTweenType type, float t) => type switch
    {
        LeanTweenType.easeOutQuart => 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t),
        LeanTweenType.easeInOutQuint => t * t * (3 - 2 * t),
        LeanTweenType.easeInQuad => t * t,
        _ => t,
    };

    /// <summary>Advances by dt scaled seconds: the delay first, then the move from where the rect is when it starts.</summary>
    internal void Tick(float dt)
    {
        if (done) return;
        if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; delay = 0; }
        if (!started) { started = true; from = target.rect.position; }
        elapsed += dt;
        float p = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
        target.rect.position = p >= 1 ? to : from + (to - from) * Ease(ease, p);
        if (p < 1) return;
        done = true;
        try { onComplete?.Invoke(); }
        catch (Exception e) { Debug.LogException(e); }
    }
}

public static class LeanTween
{
    /// <summary>Moves the rect's position to 'to' over 'time' seconds of the engine's scaled clock.</summary>
    public static LTDescr move(LTRect rect, Vector2 to, float time)
    {
        var d = new LTDescr { target = rect, to = to, time = time };
        // One ticker per tween: it idles once done, and a scene load clears it with the scene.
        Engine.AddTicker(d.Tick);
        return d;
    }
}
