/*
 * Shows level progress as up to six fill bars and a level-up number, both kept in PlayerPrefs.
 * Awake publishes the instance in levelBarObj and delays initLevelBars by 0.4 seconds, which finds
 * the bars and draws them; onGameWin updates the saved counts without redrawing.
 */
using UnityEngine;

public class levelBar : MonoBehaviour {
    public static levelBar levelBarObj;
    GUITexture[] levelFillBars = new GUITexture[6];
    
    GUIText levelUpNo;
    int levelBarCount, unLockLevelNo, levelCount, temPvalue;

    void Awake()
    {
        levelUpNo = GameObject.Find("lvNo").GetComponent<GUIText>();
        levelUpNo.fontSize = Mathf.RoundToInt(0.018f * Screen.width);
        levelBarObj = GetComponent<levelBar>();
        levelBarCount = PlayerPrefs.GetInt("levelBarCount");
        Invoke("initLevelBars", 0.4f);

    }
    public void initLevelBars()
    {
        for (int i = 1; i < 7; i++)
        {
            levelFillBars[i-1] = GameObject.Find("levelbarfill"+i).GetComponent<GUITexture>();
        }
        
        levelUpNo = GameObject.Find("lvNo").GetComponent<GUIText>();
        levelUpNo.fontSize = Mathf.RoundToInt(0.018f * Screen.width);
        

        unLockLevelNo = PlayerPrefs.GetInt(GameEnums.LevelsUnlocked);

        temPvalue = PlayerPrefs.GetInt("levelUpNo");
        levelUpNo.text = temPvalue.ToString();
        levelBarCount = PlayerPrefs.GetInt("levelBarCount");

        UpdateBars();
    }

    public void onGameWin()
    {        
        // Two bars are earned only when the level won is the highest unlocked one; replaying an
        // earlier level adds none.
        if ((GameEnums.CurrentLevelNo) == PlayerPrefs.GetInt(GameEnums.LevelsUnlocked))
        {
            levelBarCount = levelBarCount+2;
        }
        PlayerPrefs.SetInt("levelBarCount", levelBarCount);
        // On levels 1, 4, 7 and so on the number becomes level / 3 + 1 (level 4 saves 2) and the
        // bar empties, so levels 2 and 3 fill it to at most 4 bars.
        if(((GameEnums.CurrentLevelNo - 1)%3)==0)
        {
            print("morgan");
            PlayerPrefs.SetInt("levelUpNo", ((GameEnums.CurrentLevelNo / 3)+1));
            PlayerPrefs.SetInt("levelBarCount",0);
            levelBarCount = 0;
        }
    }
    public void UpdateBars()
    {
        for (int i = 0; i < 6; i++)
        {
            if (i < levelBarCount)
            

                levelFillBars[i].enabled = true;
            else
                levelFillBars[i].enabled = false;

        }
    }
    
}
