/*
 * Runs a settings screen. Start rescales every child GUITexture and finds the home and sound
 * buttons. Each frame a left click is hit-tested against these two buttons, and Escape also
 * returns home. Returning home starts the shared UI handler's menu coroutines and turns the energy
 * bar animation back on two seconds later. The sound button flips mute1, swaps the button texture
 * and sets the global AudioListener volume to 0 or 1.
 */
using System;
using UnityEngine;

public class SettingsPage : MonoBehaviour {
    
    GUITexture[] allPages;
    GUITexture Home_Btn_Settings;

    GUITexture Sound_Btn_Setting;
    GUITexture MG_Btn_Settings;
    GUITexture Achievement_Btn_Settings;
    GUITexture Leaderboard_Btn_Settings;
    GUITexture Credits_Btn;

    /// <summary>
    /// Static, so the mute state outlives this page and is shared by every instance.
    /// </summary>
    public static bool mute1 = false;
    public GameObject energyBarAnim;
    public Texture2D muteTex,unMuteTex;
    
    void Start()
    {
        allPages = GetComponentsInChildren<GUITexture>();
        ResplutionIndependent();

        Home_Btn_Settings=GameObject.Find("Home_Btn_Settings").GetComponent<GUITexture>();
        Sound_Btn_Setting = GameObject.Find("Sound_Btn_Settings").GetComponent<GUITexture>();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            MovingControls(Input.mousePosition);
        }
		
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ReturnHome();
        }
    }

    void ReturnHome()
    {
        // Both coroutines run on the shared handler rather than on this object, so disabling this
        // page does not stop them.
        InputHandlerForUIPages.SharedInstance.StartCoroutine(InputHandlerForUIPages.SharedInstance.drawMenu());
        InputHandlerForUIPages.SharedInstance.StartCoroutine(InputHandlerForUIPages.SharedInstance.CallPage("Menu"));
        Invoke("EnableEnrgyBarAnim", 2f);
    }

    void MovingControls(Vector2 position)
    {

        if (Home_Btn_Settings.GetScreenRect().Contains(position))//home button 
        {
            ReturnHome();
        }
        else if (Sound_Btn_Setting.GetScreenRect().Contains(position))//sound button
        {
           ToggleSound();
        }
    }

    void EnableEnrgyBarAnim()
    {
        energyBarAnim.SetActive(true);
    }

    void ResplutionIndependent()
    {
        foreach (GUITexture page in allPages)
        {
            page.pixelInset = ScaleController.scaledRect(0, 0, page.pixelInset.width, page.pixelInset.height);
        }
    }

    void ToggleSound()
    {
        print("setting p..");
        if (!mute1)
        {
            print("mute true....");
            mute1 = true;
            Sound_Btn_Setting.texture = muteTex;
            AudioListener.volume = 0f;
        }
        else
        {
            mute1 = false;
            print("mute false....");
            Sound_Btn_Setting.texture = unMuteTex;    
            AudioListener.volume = 1f;
        }
        

    }
}
