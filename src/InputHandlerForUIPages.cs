using UnityEngine;
using System.Collections;

/// <summary>
/// Switches the menu scene's pages (Title, Menu, Settings): one page object is active at a time.
/// The scene opens on the title; tapping its start text starts the game and draws the menu.
/// </summary>
public class InputHandlerForUIPages : MonoBehaviour
{
    public static InputHandlerForUIPages SharedInstance;

    public GameObject[] pages;

    GUIText startText;
    bool gameStarted;

    /// <summary>
    /// Pages change after the tapped button's feedback has played.
    /// </summary>
    const float pageDelay = 0.5f;

    void Awake()
    {
        SharedInstance = this;
        // The game starts here, so a first start has a save every page can read.
        MenuPage.initNewSave();
    }

    void Start()
    {
        startText = GameObject.Find("StartText").GetComponent<GUIText>();
    }

    void Update()
    {
        if (!gameStarted && Input.GetMouseButtonDown(0) && startText.HitTest(Input.mousePosition))
        {
            callgameStart.callGamestartObj.startGame();
        }
    }

    public void GameStart()
    {
        gameStarted = true;
        StartCoroutine(drawMenu());
        StartCoroutine(CallPage("Menu"));
    }

    /// <summary>
    /// Once the menu page is up (a frame after CallPage has switched it on), shows the saved cash
    /// and fades the menu's buttons in.
    /// </summary>
    public IEnumerator drawMenu()
    {
        yield return new WaitForSeconds(pageDelay);
        yield return null;
        MenuPage.moneyInTheBank.text = PlayerPrefs.GetInt(GameEnums.moneyInTheBank).ToString();
        foreach (GUITexture btn in MenuPage.SharedInstance.GetComponentsInChildren<GUITexture>())
        {
            iTween.FadeFrom(btn.gameObject, iTween.Hash("alpha", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        }
    }

    public IEnumerator CallPage(string pageName)
    {
        yield return new WaitForSeconds(pageDelay);
        foreach (GameObject page in pages)
        {
            page.SetActive(page.name == pageName);
        }
        GameEnums.CurrentPage_State = pageName == "Settings" ? GameEnums.PageStates.State_Settings : GameEnums.PageStates.State_Menu;
    }
}
