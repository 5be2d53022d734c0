/*
 * Draws the exit confirmation dialog with IMGUI while isExitButtonClicked is set. Yes restores
 * normal time and loads the TitlePage scene. No hides the dialog, asks LeanTweenManager to slide
 * its panel away and restores normal time.
 */
using UnityEngine;

public class AreUSure : MonoBehaviour {

    public Texture Bg;
    public Texture AreUSure_Bg;
    public Texture Yes_Btn, No_Btn;

    public float x1, x2;

    public bool isExitButtonClicked;

    void OnGUI()
    {
        // Scaling is applied first, so all rects below are in design units. The lower depth of -5
        // draws this GUI above GUIs with higher depth.
        ScaleController.setGUIScale();
        GUI.depth = -5;
        if (!isExitButtonClicked)
        {
            return;
        }
        GUI.DrawTexture(new Rect(0, 0, ScaleController.DesignWidth, ScaleController.DesignHeight), Bg);
        GUI.BeginGroup(new Rect(298, 290, 698, 179));
        GUI.DrawTexture(new Rect(0, 0, 698, 179), AreUSure_Bg, ScaleMode.ScaleToFit, alphaBlend: true);
        if (GUI.Button(new Rect(499.83002f, 116.28f, 146, 48), Yes_Btn, GUIStyle.none))
        {
            // Time is restored because showing the dialog through LeanTweenManager pauses the game
            // by setting timeScale to 0.
            Time.timeScale = 1;
            Application.LoadLevel("TitlePage");
        }
        else if (GUI.Button(new Rect(45.39f, 116.28f, 146, 48), No_Btn, GUIStyle.none))
        {
            isExitButtonClicked = false;
            LeanTweenManager.SharedInstance.setCurrentTween(LEANTWEEN_STATES.DISABLE_ARE_YOU_SURE_SCREEN, false);
            Time.timeScale = 1;
        }
        GUI.EndGroup();
    }
}
