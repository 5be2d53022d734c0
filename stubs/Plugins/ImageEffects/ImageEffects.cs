// Stand-in for Unity's Standard Assets image effects BlurEffect and MotionBlur: they keep their settings and render nothing.
using UnityEngine;

/// <summary>Blurs the camera image (the Upgrade page enables it). Like every ImageEffectBase, it disables itself at Start without a supported shader.</summary>
public class BlurEffect : ImageEffectBase { }

/// <summary>Motion blur on the action camera; the bullet cameras set and ease blurAmount.</summary>
public class MotionBlur : ImageEffectBase
{
    public float blurAmount = 0.8f;
}
