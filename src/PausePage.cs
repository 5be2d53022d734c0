/*
 * Runs an in-game pause screen. Start gathers every child GUITexture, finds the target text,
 * mission text and three buttons by scene name, and rescales the textures. Each frame a left click
 * is hit-tested against the buttons: home and quit each schedule a switch to the MenuPage loading
 * path after one second, and resume hands control back to the shared in-game page handler.
 */
using System;
using UnityEngine;

public class PausePage : MonoBehaviour
{
    GUITexture[] allPages;

    GUIText HeadShotBonus;
    GUIText BodyShotBonus;
    GUIText LegShotBonus;
    GUIText TimeBonus;
    GUIText Total;
    GUIText Rewards;
    GUIText TargetText;
    GUIText InGameMissionText;

    GUITexture NextLevel_Btn;

    GUITexture Home_Btn_Pause;
    GUITexture Quit_Btn_Pause;
    GUITexture Resume_Btn_Pause;


    void Start()
    {
        allPages = GetComponentsInChildren<GUITexture>();

        TargetText = GameObject.Find("TargetText_Pause").GetComponent<GUIText>();
        // Font size follows screen width, so on a 1280-pixel-wide screen 0.03 × 1280 = 38.4 rounds
        // to 38.
        TargetText.fontSize = Mathf.RoundToInt(0.03f * Screen.width);

        InGameMissionText = GameObject.Find("MissionObjective").GetComponent<GUIText>();

        //Pause Button
        Home_Btn_Pause = GameObject.Find("Home_Btn_Pause").GetComponent<GUITexture>();
        Quit_Btn_Pause = GameObject.Find("Quit_Btn_Pause").GetComponent<GUITexture>();
        Resume_Btn_Pause = GameObject.Find("Resume_Btn_Pause").GetComponent<GUITexture>();

        TargetText.text = GameEnums.TargetTextForInGame;
        ResplutionIndependent();
    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            MovingControls(Input.mousePosition);
        }
    }

    void MovingControls(Vector2 position)
    {

        // The buttons are tested in order and the first rect holding the point wins, so a click
        // outside all three does nothing.
        if (Home_Btn_Pause.GetScreenRect().Contains(position))//home button
        {
            Invoke("LoadMenu", 1f);
        }
        else if (Resume_Btn_Pause.GetScreenRect().Contains(position))//resume button
        {
            InputHandlerForUIPages_Ingame.SharedInstance.Reversepage();
            InGameMissionText.enabled = true;
        }
        else if (Quit_Btn_Pause.GetScreenRect().Contains(position))//quit button
        {
            Invoke("LoadMenu", 1f);
            print("Quit_Btn_Pause");
        }
    }

    void LoadMenu()
    {
        // Stores the destination scene name in the static field before switching to the Loading
        // scene.
        Loading.levelName = "MenuPage";
        Application.LoadLevel("Loading");
    }

    void ResplutionIndependent()
    {
        foreach (GUITexture page in allPages)
        {
            // Puts each inset's origin at 0,0 and passes its current width and height through
            // ScaleController.scaledRect, so every child texture is resized once at Start.
            page.pixelInset = ScaleController.scaledRect(0, 0, page.pixelInset.width, page.pixelInset.height);
        }
    }

}
