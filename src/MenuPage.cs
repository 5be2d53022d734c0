using UnityEngine;

/// <summary>
/// The menu scene's controller, on the Menu page: Play (a sprite button whose
/// ButtonScalingAnimation sets playBtnPress), store, achievements and settings buttons, the saved
/// cash, and the quit dialog on Escape.
/// </summary>
public class MenuPage : MonoBehaviour
{
    public static MenuPage SharedInstance;
    public static bool playBtnPress;
    public static GUIText moneyInTheBank;

    public GameObject energyBarAnim;

    GUITexture[] allPages;
    GUITexture Store_Btn_Menu, Achievement_Btn_Menu, Settings_Btn_Menu;
    AreUSure areUSure;
    string loadLevelName = string.Empty;
    Vector3 scaleValue, newScaleValue;

    void Awake()
    {
        SharedInstance = this;
    }

    void Start()
    {
        allPages = GetComponentsInChildren<GUITexture>();
        ResplutionIndependent();

        Store_Btn_Menu = GameObject.Find("Store_Btn_Menu").GetComponent<GUITexture>();
        Achievement_Btn_Menu = GameObject.Find("Achievement_Btn_Menu").GetComponent<GUITexture>();
        Settings_Btn_Menu = GameObject.Find("Settings_Btn_Menu").GetComponent<GUITexture>();
        areUSure = FindObjectOfType(typeof(AreUSure)) as AreUSure;

        moneyInTheBank = GameObject.Find("Coins_Text").GetComponent<GUIText>();
        moneyInTheBank.fontSize = Mathf.RoundToInt(0.018f * Screen.width);
        moneyInTheBank.text = PlayerPrefs.GetInt(GameEnums.moneyInTheBank).ToString();

        EnergyBar.SharedInstance.initPlusBtn();
        energyPopUp.sceneName = "MenuPage";
        Invoke("ShowEnergyBarAnim", 2f);
    }

    /// <summary>
    /// Fills in what a new save lacks, so that every page parses it: the first level unlocked,
    /// ten guns without upgrades, twenty unclaimed achievements and free cash rows, full energy.
    /// Values already saved are kept.
    /// </summary>
    public static void initNewSave()
    {
        string twentyZeros = string.Join("-", System.Linq.Enumerable.Repeat("0", 20));
        if (!PlayerPrefs.HasKey(GameEnums.LevelsUnlocked))
            PlayerPrefs.SetInt(GameEnums.LevelsUnlocked, 1);
        for (int i = 1; i <= 10; i++)
        {
            if (!PlayerPrefs.HasKey("Sniper" + i))
                PlayerPrefs.SetString("Sniper" + i, "0-0-0-0-0");
        }
        if (!PlayerPrefs.HasKey(GameEnums.achievements))
            PlayerPrefs.SetString(GameEnums.achievements, twentyZeros);
        if (!PlayerPrefs.HasKey(GameEnums.FreecashClaimed))
            PlayerPrefs.SetString(GameEnums.FreecashClaimed, twentyZeros);
        if (!PlayerPrefs.HasKey(EnergyBar.energyCount))
            PlayerPrefs.SetInt(EnergyBar.energyCount, EnergyBar.maxEnergy);
    }

    void Update()
    {
        // The quit dialog takes the taps while it is open.
        bool dialogOpen = areUSure.isExitButtonClicked;
        if (playBtnPress)
        {
            playBtnPress = false;
            if (!dialogOpen)
            {
                loadLevelName = "LevelSelectionPage";
                Invoke("LoadLevel", 0.3f);
            }
        }
        if (dialogOpen)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            MovingControls(Input.mousePosition);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            areUSure.isExitButtonClicked = true;
            LeanTweenManager.SharedInstance.setCurrentTween(LEANTWEEN_STATES.SHOW_ARE_YOU_SURE_SCREEN);
        }
    }

    void MovingControls(Vector2 position)
    {
        if (Store_Btn_Menu.HitTest(position))
        {
            GameEnums.PreviousPage_State = GameEnums.PageStates.State_Menu;
            callButtonAnim(Store_Btn_Menu.gameObject);
            loadLevelName = "Store";
            Invoke("LoadLevel", 0.3f);
        }
        else if (Achievement_Btn_Menu.HitTest(position))
        {
            // The store opens on its FreeCash tab, where the achievements are.
            GameEnums.ShowAchievements = true;
            GameEnums.PreviousPage_State = GameEnums.PageStates.State_Menu;
            callButtonAnim(Achievement_Btn_Menu.gameObject);
            loadLevelName = "Store";
            Invoke("LoadLevel", 0.3f);
        }
        else if (Settings_Btn_Menu.HitTest(position))
        {
            callButtonAnim(Settings_Btn_Menu.gameObject);
            // The settings page turns the animation back on when it returns home.
            energyBarAnim.SetActive(false);
            InputHandlerForUIPages.SharedInstance.StartCoroutine(InputHandlerForUIPages.SharedInstance.CallPage("Settings"));
        }
    }

    void LoadLevel()
    {
        Application.LoadLevel(loadLevelName);
    }

    void ShowEnergyBarAnim()
    {
        energyBarAnim.SetActive(true);
    }

    public void callButtonAnim(GameObject obj)
    {
        scaleValue = obj.transform.localScale;
        newScaleValue = scaleValue + new Vector3(0.025f, 0.025f, obj.transform.localScale.z);
        iTween.ScaleTo(obj, iTween.Hash("scale", newScaleValue, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(obj, iTween.Hash("scale", scaleValue, "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
    }

    void ResplutionIndependent()
    {
        foreach (GUITexture page in allPages)
        {
            page.pixelInset = ScaleController.scaledRect(0, 0, page.pixelInset.width, page.pixelInset.height);
        }
    }
}
