using UnityEngine;

/// <summary>
/// The energy the player spends to start a level.
/// </summary>
public class EnergyBar : MonoBehaviour
{
    public static EnergyBar SharedInstance;
    public static int count;
    public GameObject[] allBtnInUi;
    public System.DateTime gameStartTime;

    void Awake()
    {
        SharedInstance = this;
    }

    public void UpdateBars()
    {
    }

    public void initPlusBtn()
    {
    }

    public void callEnergyPopUp()
    {
    }

    public void EnergyReduceByOne()
    {
    }
}
