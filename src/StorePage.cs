/*
 * Runs the store screen. On start it highlights one of four tab buttons (Cash, FreeCash, Gold or
 * Convert), shows the banked coin and gold counts, and tells the two swipe managers which strip is
 * active. Each click is tested against the back button's screen rect and, by raycast, against the
 * tab colliders. A hit tab goes through SetButtonAShineAnims, which sets exactly one animator to
 * state 1 and the others to 0. Back, by click or Escape, pops the button and then, after delays,
 * loads the scene chosen by GameEnums.PreviousPage_State.
 */
using UnityEngine;
using System.Collections;


public class StorePage : MonoBehaviour
{
    /// <summary>
    /// Collected once in Start and rescaled there by ResplutionIndependent.
    /// </summary>
    private GUITexture[] allPages;
    /// <summary>
    /// Starting tab; Start replaces it with FreeCash when GameEnums.ShowAchievements is set.
    /// </summary>
    private string selectStrip="Cash";
    public GameObject CashWithAnim;
    public GameObject FreeCashWithAnim;
    public GameObject GoldWithAnim;
    public GameObject ConvertWithAnim;
    GUITexture Back_Btn_Store;
    Vector3 scaleValue, newScaleValue;
    public GUIText moneyInTheBank;
    public GUIText goldInTheBank;
    /// <summary>
    /// Scene name set by loadMenuPage and read by RequestToLoadLevel after its delay.
    /// </summary>
    string loadLevelName = string.Empty;

    void Start()
    {
        allPages = GetComponentsInChildren<GUITexture>();
        Back_Btn_Store = GameObject.Find("Back_Btn_Store").GetComponent<GUITexture>();
        CashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
        FreeCashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 1);
        GoldWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
        ConvertWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
        moneyInTheBank = GameObject.Find("Coins_Text_Menu").GetComponent<GUIText>();
        // Font size is 1.8% of screen width, e.g. 1280 px gives 23.04, which rounds to 23.
        moneyInTheBank.fontSize = Mathf.RoundToInt(0.018f * Screen.width);
        goldInTheBank = GameObject.Find("Gold_Text_Menu").GetComponent<GUIText>();
        goldInTheBank.fontSize = Mathf.RoundToInt(0.018f * Screen.width);
        moneyInTheBank.text = PlayerPrefs.GetInt(GameEnums.moneyInTheBank).ToString();
        goldInTheBank.text = PlayerPrefs.GetInt(GameEnums.goldInTheBank).ToString();

        if (GameEnums.ShowAchievements)
        {
            selectStrip = "FreeCash";
        }
        else
        {
            selectStrip = "Cash";
        }
        // Both managers get the same name here; SetButtonAShineAnims then clears the one that does
        // not own that strip, so only one keeps a non-empty name.
        SwipeManagerForCGC.SharedInstance.SelectedStrip = selectStrip;
        SwipeManagerForFreeCash.SharedInstance.SelectedStrip = selectStrip;
        SetButtonAShineAnims(selectStrip);
        ResplutionIndependent();
    }

    void Update()
    {
        // A press is handled on the frame it starts, at the current mouse position.
        if (Input.GetMouseButtonDown(0))
        {
            MovingControls(Input.mousePosition);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackBtnPressed();
        }
    }

    public void callButtonAnim(GameObject obj)
    {
        scaleValue = obj.transform.localScale;
        // Adds 0.025 to x and y, but the z term is the current z, so z ends at double its value,
        // e.g. (1,1,1) becomes (1.025,1.025,2).
        newScaleValue = scaleValue + new Vector3(0.025f, 0.025f, obj.transform.localScale.z);
        iTween.ScaleTo(obj, iTween.Hash("scale", newScaleValue, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
        // Returns to the recorded scale over 0.1 s, starting 0.05 s after the call.
        iTween.ScaleTo(obj, iTween.Hash("scale", scaleValue, "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
    }

    void BackBtnPressed()
    {
        callButtonAnim(Back_Btn_Store.gameObject);
        // The 0.3 s delay lets the pop play before loadMenuPage runs; with the 0.5 s wait in
        // RequestToLoadLevel, the scene changes about 0.8 s after the press.
        Invoke("loadMenuPage", 0.3f);
    }

    void MovingControls(Vector2 position)
    {
        // Both checks run for the same click, so a press on the back button still raycasts into
        // the tab colliders.
        if (Back_Btn_Store.GetScreenRect().Contains(position))
        {
            BackBtnPressed();
        }
        RaycastHit hit;
        // Uses Input.mousePosition rather than the position argument; Update passes that same
        // value.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            MovingControllsSprites(hit);
        }
    }

    void loadMenuPage()
    {
        // A previous state not listed here loads nothing, yet the achievements flag below is still
        // cleared.
        switch (GameEnums.PreviousPage_State)
        {
            case GameEnums.PageStates.State_Menu:
                loadLevelName = "MenuPage";
                StartCoroutine(RequestToLoadLevel());
                break;
            case GameEnums.PageStates.State_LevelSelection:
                loadLevelName = "LevelSelectionPage";
                StartCoroutine(RequestToLoadLevel());
                break;
            case GameEnums.PageStates.State_Upgrade:
                loadLevelName = "UpgradePage";
                StartCoroutine(RequestToLoadLevel());
                break;
        }
        // Cleared so the next store visit opens on Cash unless the flag is set again.
        GameEnums.ShowAchievements = false;
    }

    IEnumerator RequestToLoadLevel()
    {
        yield return new WaitForSeconds(.5f);

        if (loadLevelName == null)
        {
            loadLevelName = "UpgradePage";
        }

        print(loadLevelName);

        Application.LoadLevel(loadLevelName);
    }

    /// <summary>
    /// Matches the hit collider's name exactly; any other collider is ignored.
    /// </summary>
    void MovingControllsSprites(RaycastHit hit)
    {
        if (hit.collider.name == "Cash_Btn")
        {
            SetButtonAShineAnims("Cash");
        }
        else if (hit.collider.name == "FreeCash_Btn")
        {
            SetButtonAShineAnims("FreeCash");
        }
        else if (hit.collider.name == "Gold_Btn")
        {
            SetButtonAShineAnims("Gold");
        }
        else if (hit.collider.name == "Convert_Btn")
        {
            SetButtonAShineAnims("Convert");
        }
    }

    /// <summary>
    /// Unrecognised names change nothing. Cash, Gold and Convert go to the CGC manager and clear
    /// the FreeCash manager; FreeCash does the reverse.
    /// </summary>
    public void SetButtonAShineAnims(string st)
    {
        if (st == "Cash")
        {
            CashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 1);
            FreeCashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            GoldWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            ConvertWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            SwipeManagerForCGC.SharedInstance.SelectedStrip = "Cash";            
            SwipeManagerForFreeCash.SharedInstance.SelectedStrip = string.Empty;
        }
        else if (st == "FreeCash")
        {            
            CashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            FreeCashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 1);
            GoldWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            ConvertWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            SwipeManagerForCGC.SharedInstance.SelectedStrip = string.Empty;            
            SwipeManagerForFreeCash.SharedInstance.SelectedStrip = "FreeCash";
        }
        else if (st == "Gold")
        {
            CashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            FreeCashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            GoldWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 1);
            ConvertWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            SwipeManagerForCGC.SharedInstance.SelectedStrip = "Gold";            
            SwipeManagerForFreeCash.SharedInstance.SelectedStrip = string.Empty;
        }
        else if (st == "Convert")
        {
            CashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            FreeCashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            GoldWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
            ConvertWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 1);
            SwipeManagerForCGC.SharedInstance.SelectedStrip = "Convert";            
            SwipeManagerForFreeCash.SharedInstance.SelectedStrip = string.Empty;
        }
    }

    /// <summary>
    /// Moves each inset's origin to 0,0 and passes its width and height through
    /// ScaleController.scaledRect.
    /// </summary>
    void ResplutionIndependent()
    {
        foreach (GUITexture texture in allPages)
        {
            texture.pixelInset = ScaleController.scaledRect(0f, 0f,
                                texture.pixelInset.width, texture.pixelInset.height);
        }
    }

    /// <summary>
    /// Same effect as SetButtonAShineAnims("Gold").
    /// </summary>
    public void SetGoldBtnShine()
    {
        CashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
        FreeCashWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
        GoldWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 1);
        ConvertWithAnim.GetComponent<Animator>().SetInteger("State_Anim", 0);
        SwipeManagerForCGC.SharedInstance.SelectedStrip = "Gold";
        SwipeManagerForFreeCash.SharedInstance.SelectedStrip = string.Empty;
    }

    /// <summary>
    /// Re-reads both PlayerPrefs totals, so call it after changing them; in this class the texts
    /// are otherwise set only in Start.
    /// </summary>
    public void UpdateMoneyGoldTexts()
    {
        moneyInTheBank.text = PlayerPrefs.GetInt(GameEnums.moneyInTheBank).ToString();
        goldInTheBank.text = PlayerPrefs.GetInt(GameEnums.goldInTheBank).ToString();
    }
}
