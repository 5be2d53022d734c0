using UnityEngine;

/// <summary>
/// Maps the 1280x800 design layout onto the real screen: rects and the GUI matrix scale by the
/// screen's width and height against the design size.
/// </summary>
public class ScaleController : MonoBehaviour
{
    public const float DesignWidth = 1280.0f;
    public const float DesignHeight = 800.0f;

    public static Rect scaledRect(Rect rect)
    {
        return scaledRect(rect.x, rect.y, rect.width, rect.height);
    }

    public static Rect scaledRect(float x, float y, float width, float height)
    {
        float sx = Screen.width / DesignWidth;
        float sy = Screen.height / DesignHeight;
        return new Rect(x * sx, y * sy, width * sx, height * sy);
    }

    public static void setGUIScale()
    {
        GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / DesignWidth, Screen.height / DesignHeight, 1.0f));
    }

    /// <summary>
    /// Stretches an object along x by how much wider the screen is than the design aspect, so a
    /// plane laid out for 1280x800 still fills the width.
    /// </summary>
    public static void setGameObjectScale(Transform target)
    {
        float aspect = (Screen.width / (float)Screen.height) / (DesignWidth / DesignHeight);
        Vector3 scale = target.localScale;
        target.localScale = new Vector3(scale.x * aspect, scale.y, scale.z);
    }
}
