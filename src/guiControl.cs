using UnityEngine;

/// <summary>
/// Proportional sizing for GUITextures: after buttoncalculations, Screen.width / ydashval and
/// Screen.width / zval give the design width and height scaled by the screen width.
/// </summary>
public class guiControl : MonoBehaviour
{
    public static float ydashval = 1.0f;
    public static float zval = 1.0f;

    public static void buttoncalculations(float width, float height, float designWidth, float designHeight)
    {
        ydashval = designWidth / width;
        zval = designWidth / height;
    }
}
