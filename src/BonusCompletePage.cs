/*
 * Drives the level-complete panel. Start looks up its texts, buttons and effect anchors by name,
 * sizes fonts from Screen.width and hides the level-up popup, so SetAllScoreTexts must run after
 * it. That coroutine plays the win sound, waits two seconds, then launches six staggered
 * coroutines that each spawn an effect under an anchor and count a score up on screen. The total
 * row finishes by telling levelBar about the win and, every third level, opening a popup that adds
 * random cash and gold to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class BonusCompletePage : MonoBehaviour
{
    GUITexture[] allPages;
    GUIText CashInTheBank;
    GUIText HeadShotBonus, BodyShotBonus, LegShotBonus, TimeBonus, Total, Rewards, TargetText;

    public GameObject scoreEffects, totalScoreEffect;
    private GameObject totalScoreEffectObj;
    /// <summary>
    /// Static, so it is shared by all instances and readable without a reference; it is set true
    /// when SetAllScoreTexts starts.
    /// </summary>
    public static bool isGameWin;

    public GameObject levelUpPopUp, blackBg;
    public GUIText levelUpGold, levelUpCash;

    GUITexture NextLevel_Btn, Share_Btn, MG_Btn;
    public GUITexture closeBtn;

    /// <summary>
    /// Slots 0 to 4 hold the anchors for the five small score effects and slot 5 the anchor for the
    /// total effect; Start overwrites whatever the inspector assigned.
    /// </summary>
    public GameObject[] scoreEffectPos = new GameObject[6];
    /// <summary>
    /// Holds the five spawned small effects by the same index as their anchor; the total effect is
    /// kept in totalScoreEffectObj instead.
    /// </summary>
    GameObject[] scoreEffectObjs = new GameObject[5];

    private float tempScoreVAl1 = 0.0f, tempScoreVAl2 = 0.0f, tempScoreVAl3 = 0.0f, tempScoreVAl4 = 0.0f, tempScoreVAl5 = 0.0f, tempScoreVAl6 = 0.0f;

    private AudioClip levelCompleteSound;
    private AudioSource audioSrc;
    public AudioClip smallScoresSound, totalSound;

    int[] gold = { 2, 3, 4, 5 };
    int[] cash = { 100, 200, 300, 400 };
    int cashValue, goldValue;

    void Start()
    {
        allPages = this.GetComponentsInChildren<GUITexture>();

        audioSrc = GetComponentInParent<AudioSource>();
        levelCompleteSound = Resources.Load("HUNTER3DSounds/SOUNDS/WIN_NO LOOP") as AudioClip;
        HeadShotBonus = GameObject.Find("HeadShotBonus_BC").GetComponent<GUIText>();
        // Font sizes follow screen width: at 1280 pixels wide, 0.025 gives 32 and 0.035 gives 45
        // (44.8 rounded).
        HeadShotBonus.fontSize = Mathf.RoundToInt(0.025f * Screen.width);
        BodyShotBonus = GameObject.Find("BodyShotBonus_BC").GetComponent<GUIText>();
        BodyShotBonus.fontSize = Mathf.RoundToInt(0.025f * Screen.width);
        LegShotBonus = GameObject.Find("LegShotBonus_BC").GetComponent<GUIText>();
        LegShotBonus.fontSize = Mathf.RoundToInt(0.025f * Screen.width);
        TimeBonus = GameObject.Find("TimeBonus_BC").GetComponent<GUIText>();
        TimeBonus.fontSize = Mathf.RoundToInt(0.025f * Screen.width);
        Total = GameObject.Find("Total_BC").GetComponent<GUIText>();
        Total.fontSize = Mathf.RoundToInt(0.03f * Screen.width);
        Rewards = GameObject.Find("Rewards_BC").GetComponent<GUIText>();
        Rewards.fontSize = Mathf.RoundToInt(0.025f * Screen.width);
        TargetText = GameObject.Find("TargetText_BC").GetComponent<GUIText>();
        TargetText.fontSize = Mathf.RoundToInt(0.035f * Screen.width);

        NextLevel_Btn = GameObject.Find("NextLevel_Btn_BC").GetComponent<GUITexture>();
        Share_Btn = GameObject.Find("Share_Btn_BC").GetComponent<GUITexture>();
        MG_Btn = GameObject.Find("MG_Btn_BC").GetComponent<GUITexture>();



        // Find returns null for a missing name, and the coroutines that parent effects to these
        // anchors would then fail.
        for (int i = 0; i < 5; i++)
        {
            scoreEffectPos[i] = GameObject.Find("scoreEffectPos" + (i + 1));
        }

        scoreEffectPos[5] = GameObject.Find("totalScoreEffect");
        ResplutionIndependent();

        levelUpPopUp.SetActive(false);
        blackBg.SetActive(false);
        closeBtn.gameObject.SetActive(false);

        levelUpGold.text = string.Empty;
        levelUpCash.text = string.Empty;

        levelUpGold.fontSize = Mathf.RoundToInt(0.02f * Screen.width);
        levelUpCash.fontSize = Mathf.RoundToInt(0.02f * Screen.width);


    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            MovingControls(Input.mousePosition);
        }


    }

    /// <summary>
    /// The next-level and close tests are independent of each other, while the MG and Share tests
    /// exclude each other and only print a name.
    /// </summary>
    void MovingControls(Vector2 position)
    {
        if (NextLevel_Btn.GetScreenRect().Contains(position))
        {
            // After level 4 the gun-upgrade popup is shown instead of leaving the scene; the
            // coroutine runs on the shared input handler rather than on this panel.
            if (GameEnums.CurrentLevelNo == 4)
            {
                InputHandlerForUIPages_Ingame.SharedInstance.StartCoroutine(InputHandlerForUIPages_Ingame.SharedInstance.CallPage("GunUpgradePopup"));
            }
            else
            {
                // Other levels return to level selection after a 2 second delay, through
                // LoadNextLevel.
                Invoke("LoadNextLevel", 2.0f);
            }
            
        }
        if (closeBtn.GetScreenRect().Contains(position))
        {
            hideLevelUpPopUp();
        }
        if (MG_Btn.GetScreenRect().Contains(position))
        {
            print("MG_Btn");
        }
        else if (Share_Btn.GetScreenRect().Contains(position))
        {
            print("Share_Btn");
        }
    }
    /// <summary>
    /// The reward goes into the saved bank totals as soon as the popup opens, before the player
    /// closes it; GetInt gives 0 for a key not yet saved.
    /// </summary>
    void showLevelUpPop()
    {
        levelUpPopUp.SetActive(true);
        iTween.FadeTo(levelUpPopUp.gameObject, iTween.Hash("alpha", 0.8, "time", 0.5, "delay", 0.4, "easetype", iTween.EaseType.easeInOutElastic));
        blackBg.SetActive(true);
        closeBtn.gameObject.SetActive(true);
        Invoke("delay", 0.3f);

        //Randomise gold and cash values
        cashValue = cash[Random.Range(0, 4)];
        // Random.Range with int arguments excludes 4, so both picks use indices 0 to 3: gold is 2
        // to 5 and cash 100 to 400.
        goldValue = gold[Random.Range(0, 4)];

        PlayerPrefs.SetInt(GameEnums.moneyInTheBank, PlayerPrefs.GetInt(GameEnums.moneyInTheBank) + cashValue);
        PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + goldValue);


    }
    /// <summary>
    /// Invoked by name from showLevelUpPop, so renaming it breaks that call.
    /// </summary>
    void delay()
    {
        levelUpGold.text = goldValue.ToString();
        levelUpCash.text = cashValue.ToString();
    }
    void hideLevelUpPopUp()
    {
        levelUpGold.text = string.Empty;
        levelUpCash.text = string.Empty;
        levelUpPopUp.SetActive(false);
        blackBg.SetActive(false);
        closeBtn.gameObject.SetActive(false);

    }

    /// <summary>
    /// The texts show zeros for 2 seconds and are then blanked; the six coroutines run in parallel,
    /// and their own waits of 1, 1.5, 2, 2.5, 3 and 4 seconds stagger the rows top to bottom.
    /// </summary>
    public IEnumerator SetAllScoreTexts()
    {
        isGameWin = true;
        audioSrc.PlayOneShot(levelCompleteSound);
        ResetAllScoreTexts();
        yield return new WaitForSeconds(2);
        HeadShotBonus.text = string.Empty;
        LegShotBonus.text = string.Empty;
        BodyShotBonus.text = string.Empty;
        TimeBonus.text = string.Empty;
        Rewards.text = string.Empty;
        Total.text = string.Empty;
        // Started by string name, so these strings must match the method names below exactly.
        StartCoroutine("SetScoreOfHeadShot");

        StartCoroutine("SetScoreOfBodyShot");
        StartCoroutine("SetScoreOfLegShot");
        StartCoroutine("SetScoreOfTimeBonus");
        StartCoroutine("SetScoreOfRewards");
        StartCoroutine("SetScoreOfTotal");

    }
    public void ResetAllScoreTexts()
    {
        HeadShotBonus.text = "HeadShotBonus :" + 0;
        LegShotBonus.text = "LegShotBonus :" + 0;
        BodyShotBonus.text = "BodyShotBonus :" + 0;
        TimeBonus.text = "TimeBonus :" + 0;
        Rewards.text = "Rewards :" + 0;
        Total.text = "Total :" + 0;

    }

    /// <summary>
    /// Each step adds deltaTime times val and lasts at least a frame, so the display reaches val in
    /// about one second: at 60 frames a second with val 300 it climbs about 5 per frame. A val of 0
    /// or less skips the count, and the last line shows val exactly because the float overshoots.
    /// </summary>
    IEnumerator SetScoreOfHeadShot()
    {
        int val = (int)GameEnums.headShotBonus;
        yield return new WaitForSeconds(1.0f);
        scoreEffectObjs[0] = Instantiate(scoreEffects, transform.position, Quaternion.Euler(0, 0, 0));
        scoreEffectObjs[0].transform.parent = scoreEffectPos[0].transform;
        scoreEffectObjs[0].transform.localPosition = new Vector3(0, 0, 0);
        scoreEffectObjs[0].transform.localRotation = Quaternion.Euler(0, 0, 0);

        while (val > tempScoreVAl1)
        {
            tempScoreVAl1 += Time.deltaTime * val;
            HeadShotBonus.text = "HeadShots   :          " + ((int)(tempScoreVAl1));
            yield return new WaitForSeconds(0.01f);
        }
        tempScoreVAl1 = 0.0f;
        audioSrc.PlayOneShot(smallScoresSound);
        HeadShotBonus.text = "HeadShots   :          " + val;

    }
    IEnumerator SetScoreOfBodyShot()
    {
        int val = (int)GameEnums.bodyShotBonus;
        yield return new WaitForSeconds(1.5f);
        scoreEffectObjs[1] = Instantiate(scoreEffects, transform.position, Quaternion.Euler(0, 0, 0));
        scoreEffectObjs[1].transform.parent = scoreEffectPos[1].transform;
        scoreEffectObjs[1].transform.localPosition = new Vector3(0, 0, 0);
        scoreEffectObjs[1].transform.localRotation = Quaternion.Euler(0, 0, 0);

        while (val > tempScoreVAl2)
        {
            tempScoreVAl2 += Time.deltaTime * val;
            BodyShotBonus.text = "BodyShots   :          " + ((int)tempScoreVAl2);
            yield return new WaitForSeconds(0.01f);
        }
        tempScoreVAl2 = 0.0f;
        audioSrc.PlayOneShot(smallScoresSound);
        BodyShotBonus.text = "BodyShots   :          " + val;
    }
    IEnumerator SetScoreOfLegShot()
    {
        int val = (int)GameEnums.legShotBonus;
        yield return new WaitForSeconds(2.0f);
        scoreEffectObjs[2] = Instantiate(scoreEffects, transform.position, Quaternion.Euler(0, 0, 0));
        scoreEffectObjs[2].transform.parent = scoreEffectPos[2].transform;
        scoreEffectObjs[2].transform.localPosition = new Vector3(0, 0, 0);
        scoreEffectObjs[2].transform.localRotation = Quaternion.Euler(0, 0, 0);

        while (val > tempScoreVAl3)
        {
            tempScoreVAl3 += Time.deltaTime * val;
            LegShotBonus.text = "LegShots     :          " + ((int)tempScoreVAl3);
            yield return new WaitForSeconds(0.01f);
        }

        tempScoreVAl3 = 0.0f;
        audioSrc.PlayOneShot(smallScoresSound);
        LegShotBonus.text = "LegShots     :          " + val;


    }
    /// <summary>
    /// Shows the time-bonus row at 2.5 seconds with its effect and sound but no count-up, as its
    /// value is fixed at 0.
    /// </summary>
    IEnumerator SetScoreOfTimeBonus()
    {
        int val = 0;
        yield return new WaitForSeconds(2.5f);
        scoreEffectObjs[3] = Instantiate(scoreEffects, transform.position, Quaternion.Euler(0, 0, 0));
        scoreEffectObjs[3].transform.parent = scoreEffectPos[3].transform;
        scoreEffectObjs[3].transform.localPosition = new Vector3(0, 0, 0);
        scoreEffectObjs[3].transform.localRotation = Quaternion.Euler(0, 0, 0);

        audioSrc.PlayOneShot(smallScoresSound);
        TimeBonus.text = "TimeBonus  :          " + val;


    }
    IEnumerator SetScoreOfRewards()
    {
        // Reward money plus 500 per target animal killed: 1000 with 3 kills gives 2500.
        int val = (int)GameEnums.rewardMoney + (GameStateHandler.SharedInstance.NoOfTargetAnimalsKilled * 500);
        yield return new WaitForSeconds(3.0f);
        scoreEffectObjs[4] = Instantiate(scoreEffects, transform.position, Quaternion.Euler(0, 0, 0));
        scoreEffectObjs[4].transform.parent = scoreEffectPos[4].transform;
        scoreEffectObjs[4].transform.localPosition = new Vector3(0, 0, 0);
        scoreEffectObjs[4].transform.localRotation = Quaternion.Euler(0, 0, 0);

        while (val > tempScoreVAl5)
        {
            tempScoreVAl5 += Time.deltaTime * val;
            Rewards.text = "Rewards      :          " + ((int)tempScoreVAl5);
            yield return new WaitForSeconds(0.01f);
        }

        tempScoreVAl5 = 0.0f;
        audioSrc.PlayOneShot(smallScoresSound);
        Rewards.text = "Rewards      :          " + val;

    }
    /// <summary>
    /// Latest row; after its count it plays the total sound, records the win on the level bar and
    /// may open the level-up popup.
    /// </summary>
    IEnumerator SetScoreOfTotal()
    {
        int val = (int)GameEnums.totalScore;
        yield return new WaitForSeconds(4.0f);

        totalScoreEffectObj = Instantiate(totalScoreEffect, transform.position, Quaternion.Euler(0, 0, 0));
        totalScoreEffectObj.transform.parent = scoreEffectPos[5].transform;
        totalScoreEffectObj.transform.localPosition = new Vector3(0, 0, 0);
        totalScoreEffectObj.transform.localRotation = Quaternion.Euler(0, 0, 0);

        while (val > tempScoreVAl6)
        {
            tempScoreVAl6 += Time.deltaTime * val;
            Total.text = ("Total        :      " + (int)tempScoreVAl6);
            yield return new WaitForSeconds(0.01f);
        }

        tempScoreVAl6 = 0.0f;
        audioSrc.PlayOneShot(totalSound);
        Total.text = ("Total        :      " + val);
        levelBar.levelBarObj.onGameWin();
        // True on levels 1, 4, 7 and so on: for level 4, (4 - 1) % 3 is 0, for level 5 it is 1.
        // levelBar.onGameWin resets its bar on the same levels.
        if (((GameEnums.CurrentLevelNo - 1) % 3) == 0)
        {
            Invoke("showLevelUpPop", 0.3f);
        }

    }
    /// <summary>
    /// levelName must be set before the switch, because the Loading scene streams whatever it
    /// names.
    /// </summary>
    void LoadNextLevel()
    {
        Loading.levelName = "LevelSelectionPage";
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Rescales each collected texture's inset through ScaleController.scaledRect from its current
    /// width and height, with the origin moved to 0,0.
    /// </summary>
    void ResplutionIndependent()
    {
        foreach (GUITexture section in allPages)
        {
            section.pixelInset = ScaleController.scaledRect(0.0f, 0.0f, section.pixelInset.width, section.pixelInset.height);
        }
    }    
}
