// Stand-in for the Realistic FPS Prefab screen fades: LevelLoadFade and PainFade, objects FPSPlayer instantiates.
// A full-screen colour whose alpha runs over the given time (recorded through OnGUI); the object then destroys itself.
using UnityEngine;

/// <summary>Shared by both fades: alpha goes from `from` to `to` times the colour's alpha over the time, in unscaled time.</summary>
public abstract class ScreenFadeBase : MonoBehaviour
{
    static Texture2D blank;
    public Color fadeColor = Color.clear;
    Color target; float duration = 1, elapsed, from, to; bool running;

    protected void Begin(Color color, float time, float fromAlpha, float toAlpha)
    {
        target = color; duration = Mathf.Max(time, 0.0001f); elapsed = 0; from = fromAlpha; to = toAlpha; running = true;
        fadeColor = color; fadeColor.a = color.a * from;
    }
    protected virtual void Finished() { Destroy(gameObject); }

    void Update()
    {
        if (!running) return;
        elapsed += Time.unscaledDeltaTime;
        float t = Mathf.Clamp01(elapsed / duration);
        fadeColor.a = target.a * Mathf.Lerp(from, to, t);
        if (t >= 1) { running = false; Finished(); }
    }

    void OnGUI()
    {
        if (!running) return;
        if (blank == null) blank = new Texture2D(1, 1) { name = "fade" };
        var old = GUI.color; GUI.color = fadeColor;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blank);
        GUI.color = old;
    }
}

/// <summary>fadeIn true: the level has just loaded, the colour clears away. False: the colour comes in, then the current level reloads.</summary>
public class LevelLoadFade : ScreenFadeBase
{
    bool reload;
    public void FadeAndLoadLevel(Color color, float fadeLength, bool fadeIn) { reload = !fadeIn; Begin(color, fadeLength, fadeIn ? 1 : 0, fadeIn ? 0 : 1); }
    protected override void Finished() { if (reload) Application.LoadLevel(Application.loadedLevelName); base.Finished(); }
}

/// <summary>Flash when the player is hurt: shows the colour at once and clears it over the time.</summary>
public class PainFade : ScreenFadeBase
{
    public void FadeIn(Color color, float fadeLength) => Begin(color, fadeLength, 1, 0);
}
