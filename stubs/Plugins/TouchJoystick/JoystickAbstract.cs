// Stand-in for the TouchJoystick plugin: JoystickAbstract, the base of its on-screen sticks and pads.
using UnityEngine;

/// <summary>A virtual stick: position runs from -1 to 1 on each used axis, and returns to zero when let go.</summary>
public abstract class JoystickAbstract : MonoBehaviour
{
    public enum ReturnStyleOption { Linear, Curved }

    public Vector2 position;
    public bool useX = true, useY = true;
    /// <summary>Scales the input; interpolateTime is how fast (per second) position follows it.</summary>
    public float sensitivity = 1, interpolateTime = 10;
    /// <summary>How ZeroWhenUnused overrides bring position back, and how fast on each axis.</summary>
    public ReturnStyleOption autoReturnStyle = ReturnStyleOption.Linear;
    public Vector2 autoReturnSpeed = new Vector2(4, 4);

    /// <summary>Lets go of the stick; from the next check on it counts as unused.</summary>
    public virtual void ResetJoystick() { }

    /// <summary>Runs every frame nothing holds the stick: back to the centre at once.</summary>
    protected virtual void ZeroWhenUnused() { position = Vector2.zero; }
}
