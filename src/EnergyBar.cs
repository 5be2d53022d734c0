using UnityEngine;

/// <summary>
/// The energy the player spends to start a level: up to five units, saved, one lit bar
/// (energybarfill1..5) per unit. The plus button (Plus_Btn_Energy) shows while energy is not full
/// and opens the energy popup, hiding the page's buttons meanwhile.
/// </summary>
public class EnergyBar : MonoBehaviour
{
    public static EnergyBar SharedInstance;
    public static int count;
    public const int maxEnergy = 5;
    public const string energyCount = "energyCount";
    public GameObject[] allBtnInUi;
    public GameObject energyPopup;
    public System.DateTime gameStartTime;

    GUITexture[] bars = new GUITexture[maxEnergy];
    GUITexture plusBtn;
    GameObject[] pageButtons;

    void Awake()
    {
        SharedInstance = this;
        count = PlayerPrefs.GetInt(energyCount);
        pageButtons = allBtnInUi;
        // The pages call initPlusBtn from their Start, so the parts are looked up here.
        for (int i = 1; i <= maxEnergy; i++)
        {
            bars[i - 1] = GameObject.Find("energybarfill" + i).GetComponent<GUITexture>();
        }
        plusBtn = GameObject.Find("Plus_Btn_Energy").GetComponent<GUITexture>();
        UpdateBars();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && plusBtn.gameObject.activeInHierarchy && plusBtn.GetScreenRect().Contains(Input.mousePosition))
        {
            callEnergyPopUp();
        }
    }

    /// <summary>
    /// Lights one bar per unit and saves the count; callers change count first (the popup adds 2
    /// or fills to 5), so more than five is cut back to five.
    /// </summary>
    public void UpdateBars()
    {
        count = Mathf.Clamp(count, 0, maxEnergy);
        for (int i = 0; i < maxEnergy; i++)
        {
            bars[i].enabled = i < count;
        }
        PlayerPrefs.SetInt(energyCount, count);
    }

    public void initPlusBtn()
    {
        plusBtn.gameObject.SetActive(count < maxEnergy);
    }

    /// <summary>
    /// Hides the page's buttons and opens the popup; its close button brings back those that were
    /// shown (allBtnInUi holds them while the popup is open).
    /// </summary>
    public void callEnergyPopUp()
    {
        allBtnInUi = System.Array.FindAll(pageButtons, b => b.activeSelf);
        for (int i = 0; i < allBtnInUi.Length; i++)
        {
            allBtnInUi[i].SetActive(false);
        }
        energyPopup.SetActive(true);
    }

    public void EnergyReduceByOne()
    {
        count--;
        UpdateBars();
        initPlusBtn();
    }
}
