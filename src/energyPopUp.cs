/*
 * Runs an energy purchase popup built from GUITexture children. On start it rescales them; it then
 * hit-tests mouse presses against the close button and the two energy options, acting after a
 * short delay so the press animation can play. Choosing an option spends bank money from
 * PlayerPrefs to raise EnergyBar.count, or sends the player to the Store scene when the bank is
 * too small. The static sceneName selects which page's money text and return state to use, and
 * closing or finishing a choice restores the EnergyBar buttons and hides the popup.
 */
using UnityEngine;

public class energyPopUp : MonoBehaviour
{

    private GUITexture[] allPages;

    public GUITexture glow;
    public GUITexture close_Btn;

    public GUITexture energy1;
    public GUITexture energy2;

    /// <summary>
    /// Marks which option the delayed onEnergySelected acts on; buttonClick sets it just before
    /// scheduling that call.
    /// </summary>
    private bool isEnergy1Selectd;
    private bool isEnergy2Selectd;

    /// <summary>
    /// Name of the page that opened the popup. It must be "MenuPage", "LevelSelectionPage" or
    /// "UpgradePage" for the money text and the store return state to be set.
    /// </summary>
    public static string sceneName;

    // Use this for initialization
    void Start()
    {
        allPages = GetComponentsInChildren<GUITexture>();
        ResplutionIndependent();
        isEnergy1Selectd = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            buttonClick(Input.mousePosition);
        }
    }

    void buttonClick(Vector3 pos)
    {

        if (close_Btn.GetScreenRect().Contains(pos))
        {
            print("energy_Close");
            callButtonAnim(close_Btn.gameObject);
            // The 0.3 second delays let the scale tween play before the popup reacts.
            Invoke("callUIButtons", 0.3f);
        }
        if (energy1.GetScreenRect().Contains(pos))
        {
            isEnergy1Selectd = true;
            isEnergy2Selectd = false;
            // The glow moves to a fixed position next to the chosen option.
            glow.transform.position = new Vector3(0.322f, 0.34f, 2);
            callButtonAnim(energy1.gameObject);
            Invoke("onEnergySelected", 0.3f);
        }
        if (energy2.GetScreenRect().Contains(pos))
        {
            isEnergy1Selectd = false;
            isEnergy2Selectd = true;
            glow.transform.position = new Vector3(0.515f, 0.34f, 2);
            callButtonAnim(energy2.gameObject);
            Invoke("onEnergySelected", 0.3f);
        }
    }

    void onEnergySelected()
    {
        print("energy ok");
        if (isEnergy1Selectd)
        {
            // The bank must hold strictly more than 500. A bank of 500 goes to the store, while a
            // bank of 501 buys two energy and leaves 1.
            if (PlayerPrefs.GetInt(GameEnums.moneyInTheBank) > 500)
            {
                EnergyBar.count += 2;
                EnergyBar.SharedInstance.UpdateBars();
                PlayerPrefs.SetInt(GameEnums.moneyInTheBank, (PlayerPrefs.GetInt(GameEnums.moneyInTheBank) - 500));
                UpdateMoneyText();
            }
            else
            {
                Invoke("callStore", 0.3f);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt(GameEnums.moneyInTheBank) > 1000)
            {
                // The larger option sets energy to 5 outright instead of adding to it.
                EnergyBar.count = 5;
                EnergyBar.SharedInstance.UpdateBars();
                PlayerPrefs.SetInt(GameEnums.moneyInTheBank, (PlayerPrefs.GetInt(GameEnums.moneyInTheBank) - 1000));
                UpdateMoneyText();
            }
            else
            {
                Invoke("callStore", 0.3f);
            }
        }
        // This runs whether or not the purchase succeeded.
        callUIButtons();
    }

    void UpdateMoneyText()
    {
        switch (sceneName)
        {
            case "MenuPage":
                    MenuPage.moneyInTheBank.text = PlayerPrefs.GetInt(GameEnums.moneyInTheBank).ToString();
                break;

            case "LevelSelectionPage":
                    LevelSelectionPage.moneyInTheBank.text = PlayerPrefs.GetInt(GameEnums.moneyInTheBank).ToString();
                break;

            case "UpgradePage":
                    UpgradePage.moneyInTheBank.text = PlayerPrefs.GetInt(GameEnums.moneyInTheBank).ToString();
                break;
        }
    }

    void callStore()
    {
        switch (sceneName)
        {
            case "MenuPage":
                GameEnums.PreviousPage_State = GameEnums.PageStates.State_Menu;
                break;

            case "LevelSelectionPage":
                GameEnums.PreviousPage_State = GameEnums.PageStates.State_LevelSelection;
                break;

            case "UpgradePage":
                GameEnums.PreviousPage_State = GameEnums.PageStates.State_Upgrade;
                break;
        }
        // The previous page state is recorded before the Store scene loads.
        Application.LoadLevel("Store");
    }

    void callUIButtons()
    {
        for (int i = 0; i < EnergyBar.SharedInstance.allBtnInUi.Length; i++)
        {
            EnergyBar.SharedInstance.allBtnInUi[i].SetActive(true);
        }
        gameObject.SetActive(false);
        EnergyBar.SharedInstance.initPlusBtn();
    }

    public void callButtonAnim(GameObject obj)
    {
        scaleValue = obj.transform.localScale;
        // The x and y scale grow by 0.025 with an easeOutBack tween of 0.1 s, and the second
        // tween, delayed 0.05 s, returns to the saved scale.
        newScaleValue = scaleValue + (new Vector3(0.025f, 0.025f, obj.transform.localScale.z));
        iTween.ScaleTo(obj, iTween.Hash("scale", newScaleValue, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(obj, iTween.Hash("scale", scaleValue, "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
    }

    Vector3 scaleValue;
    Vector3 newScaleValue;

    void ResplutionIndependent()
    {
        foreach (GUITexture btn in allPages)
        {
            // Keeps each texture's width and height but scales them, and resets the inset origin
            // to 0, 0.
            btn.pixelInset = ScaleController.scaledRect(0, 0, btn.pixelInset.width, btn.pixelInset.height);
        }
    }

}
