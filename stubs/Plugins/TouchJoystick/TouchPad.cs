// Stand-in for the TouchJoystick plugin: TouchPad, a stick worked by a finger (or the mouse) inside a screen area.
using UnityEngine;

/// <summary>
/// Each frame every touch goes to ForEachTouch; the first one that begins inside touchZoneRect (screen pixels,
/// origin bottom left; empty means the whole screen) becomes lastFingerId, the finger the subclasses follow,
/// until it ends. While no finger holds the pad, ZeroWhenUnused runs.
/// </summary>
public class TouchPad : JoystickAbstract
{
    public Rect touchZoneRect;
    /// <summary>Pixels of travel for a full deflection, and the pixels per unit of a swipe's delta.</summary>
    public float sensitivityRelativeX = 80, sensitivityRelativeY = 80, swipeScale = 10;
    public int lastFingerId = -1;
    /// <summary>Where the held touch began, where it was last frame, and the smoothed move per frame.</summary>
    public Vector2 touchStart, lastTouchPos, touchDelta;

    protected virtual void Update()
    {
        if (touchZoneRect.width <= 0 || touchZoneRect.height <= 0) touchZoneRect = new Rect(0, 0, Screen.width, Screen.height);
        foreach (var touch in Input.touches)
        {
            ForEachTouch(touch, new Vector2(touch.position.x, Screen.height - touch.position.y));
            if (touch.fingerId == lastFingerId && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)) ResetJoystick();
        }
        if (lastFingerId < 0) ZeroWhenUnused();
    }

    /// <summary>Takes hold of a touch that begins inside the zone while the pad is free.</summary>
    protected virtual void ForEachTouch(Touch touch, Vector2 guiTouchPos)
    {
        if (lastFingerId < 0 && touch.phase == TouchPhase.Began && touchZoneRect.Contains(touch.position))
        {
            lastFingerId = touch.fingerId;
            touchStart = touch.position;
        }
    }

    public override void ResetJoystick() { lastFingerId = -1; touchDelta = Vector2.zero; }
}
