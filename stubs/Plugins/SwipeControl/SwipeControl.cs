// Stand-in for the SwipeControl plugin: a horizontal swipe pager (drag a strip sideways, it snaps to a page).
using System.Collections;
using UnityEngine;

/// <summary>
/// smoothValue follows a horizontal drag that began inside mouseRect (GUI pixels, y down, through the inverse of
/// matrix), one page per partWidth pixels, dragging left towards higher pages. On release the page currentValue
/// (0..maxValue) becomes the one the flick points at, or, for a tap with clickEdgeToSwitch, the neighbour on the
/// tapped half; while nothing holds it, smoothValue eases to currentValue in real time (so also while paused).
/// </summary>
public class SwipeControl : MonoBehaviour
{
    static SwipeControl instance;
    public static SwipeControl SharedInstance
    {
        get { if (instance == null) instance = FindObjectOfType(typeof(SwipeControl)) as SwipeControl; return instance; }
    }

    public bool skipAutoSetup, clickEdgeToSwitch = true, controlEnabled = true;
    public float partWidth = 100, smoothValue;
    public int startValue, currentValue, maxValue, NumberOfLevel;
    public Rect mouseRect, leftEdgeRectForClickSwitch, rightEdgeRectForClickSwitch;
    public Matrix4x4 matrix = Matrix4x4.identity;
    /// <summary>How far past the first and last page a drag may pull; the snap's smoothing time and top speed.</summary>
    public float overscroll = 0.12f, snapTime = 0.12f, maxSpeed = 20;

    bool dragging;
    float grabValue, lastValue, velocity;
    Vector2 pressPos;

    IEnumerator Start()
    {
        // Waits a moment so other scripts can set the rect and values first (or call Setup themselves).
        yield return new WaitForSeconds(0.2f);
        if (!skipAutoSetup) Setup();
    }

    /// <summary>Starts easing from the old page to startValue; with no edge rects, the halves of mouseRect serve.</summary>
    public void Setup()
    {
        smoothValue = currentValue;
        currentValue = startValue;
        if (leftEdgeRectForClickSwitch == new Rect())
        {
            var r = mouseRect;
            leftEdgeRectForClickSwitch = new Rect(r.x, r.y, r.width / 2, r.height);
            rightEdgeRectForClickSwitch = new Rect(r.x + r.width / 2, r.y, r.width / 2, r.height);
        }
    }

    public void SetMouseRect(Rect rect) { mouseRect = rect; }

    void Update()
    {
        if (!controlEnabled) return;
        bool held = false;
        if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
        {
            Vector2 p = matrix.InverseScaleTranslate(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
            float perPixel = partWidth != 0 ? 1 / partWidth : 0;
            if (Input.GetMouseButtonDown(0) && mouseRect.Contains(p))
            {
                dragging = true; pressPos = p; lastValue = smoothValue;
                grabValue = smoothValue + p.x * perPixel;
            }
            if (dragging)
            {
                held = true;
                smoothValue = Mathf.Clamp(grabValue - p.x * perPixel, -overscroll, maxValue + overscroll);
                if (Input.GetMouseButtonUp(0)) { dragging = false; Release(p); }
                lastValue = smoothValue;
            }
        }
        if (!held) smoothValue = Mathf.SmoothDamp(smoothValue, currentValue, ref velocity, snapTime, maxSpeed, Time.unscaledDeltaTime);
    }

    void Release(Vector2 p)
    {
        if ((p - pressPos).sqrMagnitude < 25)
        {
            if (!clickEdgeToSwitch) return;
            if (leftEdgeRectForClickSwitch.Contains(p)) currentValue = Mathf.Max(0, currentValue - 1);
            else if (rightEdgeRectForClickSwitch.Contains(p)) currentValue = Mathf.Min(maxValue, currentValue + 1);
            return;
        }
        // The flick's last frame carries on once more: that is where the strip lands.
        float flick = smoothValue - lastValue, aim = smoothValue + flick;
        if (Mathf.Abs(currentValue - aim) <= 0.2f) return;
        currentValue = Mathf.Clamp(Mathf.RoundToInt(aim), 0, maxValue);
        velocity = Time.unscaledDeltaTime > 0 ? flick / Time.unscaledDeltaTime : 0;
    }
}
