// Stand-in for iTween (the tweening library): Hash, MoveTo, ScaleTo, FadeTo, FadeFrom with the keys the scripts pass.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each tween is an iTween component on the tweened object: its Update advances it in scaled time, so it stops
/// with its object. Keys (any case): position/scale and x/y/z, alpha/a, time (default 1), speed, delay, easetype
/// (enum or name), looptype, islocal, oncomplete + oncompletetarget (default: the tweened object) + oncompleteparams.
/// oncomplete is sent at the end of every cycle; a looping tween runs forever. When a tween starts it stops the
/// running tweens of the same kind (move, scale, fade) on its object, so the newest one wins.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuint, easeOutExpo, easeOutBack, easeOutBounce, easeInOutElastic }
    public enum LoopType { none, loop, pingPong }

    string kind, ease;
    Dictionary<string, object> args;
    bool from, started, done, back, local;
    float delay, time, elapsed;
    LoopType loop;
    Vector3 start, end;
    (Func<float> get, Action<float> set)[] alphas;
    float[] startA, endA;

    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) Debug.LogError("iTween.Hash needs key, value pairs");
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Add(target, "move", args, false);
    public static void ScaleTo(GameObject target, Hashtable args) => Add(target, "scale", args, false);
    public static void FadeTo(GameObject target, Hashtable args) => Add(target, "fade", args, false);
    /// <summary>Sets the given alpha at once and fades back to the present alpha after the delay.</summary>
    public static void FadeFrom(GameObject target, Hashtable args) => Add(target, "fade", args, true);

    static void Add(GameObject go, string kind, Hashtable h, bool from)
    {
        var t = go.AddComponent<iTween>();
        t.kind = kind; t.from = from;
        t.args = h.Keys.Cast<object>().ToDictionary(k => k.ToString().ToLowerInvariant(), k => h[k]);
        t.delay = t.Num("delay", 0);
        t.time = t.Num("time", 1);
        t.local = t.args.TryGetValue("islocal", out var l) && l is bool b && b;
        t.loop = t.args.TryGetValue("looptype", out var lt) ? (LoopType)Enum.Parse(typeof(LoopType), lt.ToString(), true) : LoopType.none;
        t.ease = t.args.TryGetValue("easetype", out var e) ? e.ToString() : "easeOutExpo";
        if (from || t.delay <= 0) t.Begin();
    }

    float Num(string key, float fallback) =>
        args.TryGetValue(key, out var v) && v != null ? Convert.ToSingle(v, CultureInfo.InvariantCulture) : fallback;

    /// <summary>Takes the start values from the object as it is now.</summary>
    void Begin()
    {
        started = true;
        foreach (var other in GetComponents<iTween>())
            if (other != this && other.kind == kind && other.started && !other.done) other.Stop();
        if (kind == "fade")
        {
            alphas = Alphas(gameObject).ToArray();
            startA = alphas.Select(p => p.get()).ToArray();
            endA = alphas.Select(p => Num("alpha", Num("a", 0))).ToArray();
            if (from) { (startA, endA) = (endA, startA); Apply(0); }
            return;
        }
        start = kind == "scale" ? transform.localScale : local ? transform.localPosition : transform.position;
        end = args.TryGetValue(kind == "scale" ? "scale" : "position", out var v) && v is Vector3 to ? to : start;
        end = new Vector3(Num("x", end.x), Num("y", end.y), Num("z", end.z));
        if (args.ContainsKey("speed")) time = Vector3.Distance(start, end) / Num("speed", 1);
    }

    /// <summary>The alpha of every GUITexture, GUIText, SpriteRenderer and renderer material on the object and its children.</summary>
    static IEnumerable<(Func<float>, Action<float>)> Alphas(GameObject go)
    {
        foreach (var c in go.GetComponentsInChildren<Component>(true))
            switch (c)
            {
                case GUITexture g: yield return (() => g.color.a, a => g.color.a = a); break;
                case GUIText g: yield return (() => g.color.a, a => g.color.a = a); break;
                case SpriteRenderer s: yield return (() => s.color.a, a => s.color.a = a); break;
                case Renderer r:
                    foreach (var m in r.materials)
                        if (m != null) yield return (() => m.color.a, a => { var col = m.color; col.a = a; m.color = col; });
                    break;
            }
    }

    static float Ease(string name, float t) =>
        name == "linear" ? t : name.StartsWith("easeInOut") ? t * t * (3 - 2 * t) : name.StartsWith("easeIn") ? t * t : 1 - (1 - t) * (1 - t);

    /// <summary>Puts the values at progress p (0 start, 1 end; the ends are exact).</summary>
    void Apply(float p)
    {
        float e = p <= 0 ? 0 : p >= 1 ? 1 : Ease(ease, p);
        if (kind == "fade")
        {
            for (int i = 0; i < alphas.Length; i++) alphas[i].set(e >= 1 ? endA[i] : e <= 0 ? startA[i] : startA[i] + (endA[i] - startA[i]) * e);
            return;
        }
        var v = e >= 1 ? end : e <= 0 ? start : start + (end - start) * e;
        if (kind == "scale") transform.localScale = v;
        else if (local) transform.localPosition = v;
        else transform.position = v;
    }

    void Stop() { done = true; Destroy(this); }

    void Update()
    {
        if (done) return;
        if (kind == null) { Stop(); return; } // a copy made by Instantiate carries no tween
        float dt = Time.deltaTime;
        if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; delay = 0; }
        if (!started) Begin();
        elapsed += dt;
        float p = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
        Apply(back ? 1 - p : p);
        if (p < 1) return;
        if (loop == LoopType.none) Stop();
        else { elapsed = 0; if (loop == LoopType.pingPong) back = !back; }
        if (args.TryGetValue("oncomplete", out var method) && method != null)
        {
            var target = args.TryGetValue("oncompletetarget", out var t) && t is GameObject g ? g : gameObject;
            args.TryGetValue("oncompleteparams", out var param);
            target.SendMessage(method.ToString(), param, SendMessageOptions.DontRequireReceiver);
        }
    }
}
