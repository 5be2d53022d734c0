using UnityEngine;
using System.Collections;

/// <summary>
/// Switches the level scene's pages, the children of this object (Ingame, Pause, LevelComplete,
/// LevelFail, BonusComplete, Help, GunUpgradePopup): one is active at a time, and
/// GameEnums.CurrentPage_State follows it ("State_" + page name). The intro shows none of them
/// and ends on a tap or after introTime.
/// </summary>
public class InputHandlerForUIPages_Ingame : MonoBehaviour
{
    public static InputHandlerForUIPages_Ingame SharedInstance;
    public float introTime = 8;

    GUIText missionObjective;
    GUITexture Yes_Btn, No_Btn;
    float introStart = -1;

    void Awake()
    {
        SharedInstance = this;
    }

    void Start()
    {
        missionObjective = GameObject.Find("MissionObjective").GetComponent<GUIText>();
        missionObjective.text = GameEnums.TargetTextForInGame;
        missionObjective.enabled = CheckIfInGame();
        Yes_Btn = transform.Find("GunUpgradePopup/Yes_Btn_GU").GetComponent<GUITexture>();
        No_Btn = transform.Find("GunUpgradePopup/No_Btn_GU").GetComponent<GUITexture>();
    }

    void Update()
    {
        if (GameEnums.CurrentPage_State == GameEnums.PageStates.State_Intro)
        {
            if (introStart < 0)
            {
                introStart = Time.time;
            }
            if (Input.GetMouseButtonDown(0) || Time.time - introStart > introTime)
            {
                StartCoroutine(CallPage("Ingame"));
            }
        }
        else if (CheckIfInGame() && Input.GetKeyDown(KeyCode.Escape))
        {
            StartCoroutine(CallPage("Pause"));
        }
        else if (GameEnums.CurrentPage_State == GameEnums.PageStates.State_GunUpgradePopup && Input.GetMouseButtonDown(0))
        {
            // Yes goes to upgrade the gun, No on to the level selection.
            if (Yes_Btn.GetScreenRect().Contains(Input.mousePosition))
            {
                LoadThroughLoading("UpgradePage");
            }
            else if (No_Btn.GetScreenRect().Contains(Input.mousePosition))
            {
                LoadThroughLoading("LevelSelectionPage");
            }
        }
    }

    void LoadThroughLoading(string sceneName)
    {
        Loading.levelName = sceneName;
        Application.LoadLevel("Loading");
    }

    public bool CheckIfInGame()
    {
        return GameEnums.CurrentPage_State == GameEnums.PageStates.State_Ingame;
    }

    /// <summary>
    /// Shows the named page. Pages look up their labels in Start, which runs on the next frame, so
    /// the count-up of a result page starts a frame later.
    /// </summary>
    public IEnumerator CallPage(string pageName)
    {
        GameEnums.PreviousPage_State = GameEnums.CurrentPage_State;
        GameEnums.CurrentPage_State = (GameEnums.PageStates)System.Enum.Parse(typeof(GameEnums.PageStates), "State_" + pageName);
        foreach (Transform page in transform)
        {
            page.gameObject.SetActive(page.name == pageName);
        }
        missionObjective.enabled = CheckIfInGame();
        yield return null;
        if (pageName == "LevelComplete")
        {
            LevelCompletePage page = GetComponentInChildren<LevelCompletePage>();
            page.StartCoroutine(page.SetAllScoreTexts());
        }
        else if (pageName == "BonusComplete")
        {
            BonusCompletePage page = GetComponentInChildren<BonusCompletePage>();
            page.StartCoroutine(page.SetAllScoreTexts());
        }
        else if (pageName == "LevelFail")
        {
            GetComponentInChildren<LevelFailPage>().SetAllScoreTexts();
        }
    }

    /// <summary>
    /// Back to the page shown before the current one (from Pause to the game).
    /// </summary>
    public void Reversepage()
    {
        StartCoroutine(CallPage(GameEnums.PreviousPage_State.ToString().Substring("State_".Length)));
    }
}
