/*
 * Lays out the FreeCash achievements strip the same way as the CGC strip, driven by
 * SwipeControlForFreeCash, and also prepares achievement data. Start configures the control and
 * parses the dash-separated achievement flags from PlayerPrefs into achievementsIntArray. It then
 * loads the kill and shot counters and computes a progress width for each of the 20 achievements
 * through AchievementPercentage. Those widths go into fillAmount, in pixels scaled from
 * buyBtnRed's width. Update repositions the strip items every frame from the control's
 * smoothValue.
 */
using UnityEngine;

public class SwipeManagerForFreeCash : MonoBehaviour
{
    public Transform[] obj = new Transform[0];
    public float minXPos;
    public float maxXPos = 115;
    public float minYPos;
    public float maxYPos = 115;
    public float MouseRectX;
    public float MouseRectY;
    public float MouseRectWidth;
    public float MouseRectHeight;
    public bool HorizontalSlide;
    public float xDist;
    public float yDist;
    float swipeSmoothFactor = 1;
    public string SelectedStrip = string.Empty;

    /// <summary>
    /// Found lazily by FindObjectOfType and cached; IsFifthAndSixthGunUnlocked reads through it.
    /// </summary>
    private static SwipeManagerForFreeCash _instance = null;

    public static SwipeManagerForFreeCash SharedInstance
    { 
        get 
        {
            if (_instance == null)            
            {
                _instance = FindObjectOfType(typeof(SwipeManagerForFreeCash)) as SwipeManagerForFreeCash;
            }
            return _instance;
        }
    }

    //textures goldstrip
    public Texture2D[] FreeCashStrip;
    public Texture2D TEX_LOCK;
    public Texture2D TEX_GLOW;

    public int selectedIndex;
    public int limiter;
    public GUIStyle guiStyleForText;
    public GUIStyle guistyleForAchievedGoldText;

    /// <summary>
    /// Holds the parsed achievement flags; slot 16 is read by IsFifthAndSixthGunUnlocked.
    /// </summary>
    public int[] achievementsIntArray = new int[20];

    public int totalAnimalsKilled;
    public int totalHeadshots;
    public int totalLegShots;
    public int totalBirdsKilled;
    public int totalDeersKilled;
    public int totalLionsKilled;
    public int totalFoxesKilledWithHeadShots;
    public int totalBearsAndZebrasKilled;
    public int totalGoatsAndSheepsKilled;
    /// <summary>
    /// Per-achievement bar widths from AchievementPercentage, indexed like achievementsIntArray.
    /// </summary>
    public float[] fillAmount = new float[20];
    float fillAmountOfClaimBtn;

    public Texture buyBtnRed;    
    
    /// <summary>
    /// Scratch buffer for StarsUpgradedForFstGun; it holds at most five entries.
    /// </summary>
    int[] gunUG = new int[5];
    string[] wors = new string[5];

    public int x1, x2, x3, x4;

    // Use this for initialization
    void Start()
    {        
        xDist = maxXPos - minXPos;
        yDist = maxYPos - minYPos;
        SwipeControlForFreeCash.SharedInstance.skipAutoSetup = true;
        SwipeControlForFreeCash.SharedInstance.clickEdgeToSwitch = false;
        SwipeControlForFreeCash.SharedInstance.SetMouseRect(ScaleController.scaledRect(MouseRectX, MouseRectY, MouseRectWidth, MouseRectHeight));
        SwipeControlForFreeCash.SharedInstance.NumberOfLevel = obj.Length;
        SwipeControlForFreeCash.SharedInstance.maxValue = (SwipeControlForFreeCash.SharedInstance.NumberOfLevel) - limiter;
        // Spreads a 960-wide span across the range, e.g. maxValue 4 gives 240 per step.
        SwipeControlForFreeCash.SharedInstance.partWidth = 960 / SwipeControlForFreeCash.SharedInstance.maxValue;
        SwipeControlForFreeCash.SharedInstance.Setup();
        swipeSmoothFactor = 1.0f / SwipeControlForFreeCash.SharedInstance.maxValue;
        // The stored string must hold at most 20 integers separated by dashes; int.Parse throws on
        // any other text, and a 21st entry would fall outside the array.
        string[] achievedFlags = PlayerPrefs.GetString(GameEnums.achievements).Split('-');
        for (int i = 0; i < achievedFlags.Length; i++)
        {
            achievementsIntArray[i] = int.Parse(achievedFlags[i]);
        }

        guiStyleForText.fontSize = Mathf.RoundToInt(Screen.width * 0.020f);
        guistyleForAchievedGoldText.fontSize = Mathf.RoundToInt(Screen.width * 0.017f);

        totalAnimalsKilled = PlayerPrefs.GetInt(GameEnums.totalAnimalsKilled);
        totalHeadshots = PlayerPrefs.GetInt(GameEnums.totalHeadshots);
        totalLegShots = PlayerPrefs.GetInt(GameEnums.totalLegShots);
        totalBirdsKilled = PlayerPrefs.GetInt(GameEnums.totalBirdsKilled);
        totalDeersKilled = PlayerPrefs.GetInt(GameEnums.totalDeersKilled);
        totalLionsKilled = PlayerPrefs.GetInt(GameEnums.totalLionsKilled);
        totalFoxesKilledWithHeadShots = PlayerPrefs.GetInt(GameEnums.totalFoxesKilledWithHeadShots);
        totalBearsAndZebrasKilled = PlayerPrefs.GetInt(GameEnums.totalBearsAndZebrasKilled);
        totalGoatsAndSheepsKilled = PlayerPrefs.GetInt(GameEnums.totalGoatsAndSheepsKilled);

        // Runs after the counters are loaded, since AchievementPercentage reads them.
        for (int j = 0; j < 20; j++)
        {
            fillAmount[j] = AchievementPercentage(j);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (HorizontalSlide)
        {
            for (int i = 0; i < SwipeControlForFreeCash.SharedInstance.NumberOfLevel; i++)
            {
                // Same layout as SwipeManagerForCGC, with smoothValue taken from
                // SwipeControlForFreeCash.
                obj[i].position = new Vector3(minXPos + (i * (xDist * swipeSmoothFactor)) - (SwipeControlForFreeCash.SharedInstance.smoothValue * swipeSmoothFactor) * xDist, obj[i].position.y, obj[i].position.z);
                obj[i].position = new Vector3(obj[i].position.x, 1f * (1f - Mathf.Clamp(Mathf.Abs(i - SwipeControlForFreeCash.SharedInstance.smoothValue), 0, 1)), obj[i].position.z);
            }
        }
        else
        {
            for (int i = 0; i < SwipeControlForFreeCash.SharedInstance.NumberOfLevel; i++)
            {
                obj[i].position = new Vector3(obj[i].position.x, minYPos + (i * (yDist * swipeSmoothFactor)) - (SwipeControlForFreeCash.SharedInstance.smoothValue * swipeSmoothFactor) * yDist, obj[i].position.z);
                obj[i].position = new Vector3(1f * (1f - Mathf.Clamp(Mathf.Abs(i - SwipeControlForFreeCash.SharedInstance.smoothValue), 0, 1)), obj[i].position.y, obj[i].position.z);
            }
        }
    }

    /// <summary>
    /// Returns buyBtnRed.width scaled by progress toward a target. Counter-based cases add 1 before
    /// dividing, e.g. 4 leg shots against a target of 5 give (4+1)/5 = 1, the full width; level and
    /// money cases divide without it. Nothing clamps the ratio, so counts past the target give more
    /// than the full width. An index outside 0..19 returns 1.
    /// </summary>
    float AchievementPercentage(int i)
    {
        float width = 1;
        switch (i)
        {
            case 0:
                width = buyBtnRed.width * (((float)totalLegShots + 1) / 5);
                break;
            case 1:
                width = buyBtnRed.width * (((float)totalDeersKilled + 1)/ 25);
                break;
            case 2:
                width = buyBtnRed.width * (((float)totalAnimalsKilled + 1)/ 10);
                break;
            case 3:
                width = buyBtnRed.width * (((float)totalLionsKilled + 1)/ 25);
                break;
            case 4:
                width = buyBtnRed.width * (((float)totalHeadshots + 1)/ 15);
                break;
            case 5:
                // The UnlockSniper2 value is multiplied in directly, so a stored 1 gives full
                // width and 0 gives none.
                width = buyBtnRed.width * IsSecondGunUnlocked();
                break;
            case 6:
                width = buyBtnRed.width * (((float)totalBirdsKilled + 1)/ 15);
                break;
            case 7:
                width = buyBtnRed.width * (((float)totalAnimalsKilled + 1)/ 50);
                break;
            case 8:
                width = buyBtnRed.width * (((float)totalBearsAndZebrasKilled + 1)/ 25);
                break;
            case 9:
                // StarsUpgradedForFstGun starts at 1, so three upgraded slots give 4/4, the full
                // width.
                width = buyBtnRed.width * (StarsUpgradedForFstGun()/ 4);
                break;
            case 10:
                // With 51 unlocked levels this gives full width; cases 14 and 16 use 26 and 101
                // instead.
                width = buyBtnRed.width * ((float)PlayerPrefs.GetInt(GameEnums.LevelsUnlocked)/ 51);
                break;
            case 11:
                // 25000 in the bank gives half width; case 18 divides by 100000 instead.
                width = buyBtnRed.width * ((float)PlayerPrefs.GetInt(GameEnums.moneyInTheBank)/ 50000);
                break;
            case 12:
                width = buyBtnRed.width * (((float)totalGoatsAndSheepsKilled + 1)/ 25);
                break;
            case 13:
                width = buyBtnRed.width * (((float)totalFoxesKilledWithHeadShots + 1)/ 15);
                break;
            case 14:
                width = buyBtnRed.width * ((float)PlayerPrefs.GetInt(GameEnums.LevelsUnlocked)/ 26);
                break;
            case 15:
                // Depends on achievement 16's parsed flag rather than on a PlayerPrefs unlock key.
                width = buyBtnRed.width * IsFifthAndSixthGunUnlocked();
                break;
            case 16:
                width = buyBtnRed.width * ((float)PlayerPrefs.GetInt(GameEnums.LevelsUnlocked)/ 101);
                break;
            case 17:
                width = buyBtnRed.width * (((float)totalAnimalsKilled + 1)/ 100);
                break;
            case 18:
                width = buyBtnRed.width * ((float)PlayerPrefs.GetInt(GameEnums.moneyInTheBank)/ 100000);
                break;
            case 19:
                width = buyBtnRed.width * (((float)totalBirdsKilled + 1)/ 100);
                break;
        }
        return width;
    }

    int IsSecondGunUnlocked()
    {
        return PlayerPrefs.GetInt("UnlockSniper2");
    }

    int IsFifthAndSixthGunUnlocked()
    {
        if (SwipeManagerForFreeCash.SharedInstance.achievementsIntArray[16] == 1)
        {
            return 1;
        }
        return 0;
    }

    float StarsUpgradedForFstGun()
    {
        // Sniper1 must hold dash-separated integers, at most five to fit gunUG; each entry equal
        // to 1 adds a star.
        wors = PlayerPrefs.GetString("Sniper1").Split('-');
        float stars = 1;
        for (int i = 0; i < wors.Length; i++)
        {
            gunUG[i] = int.Parse(wors[i]);
            if (gunUG[i] == 1)
            {
                stars = stars + 1;
            }
        }
        return stars;
    }
}
