using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the state of a level in play: targets, kills, time, and how the level ends.
/// </summary>
public class GameStateHandler : MonoBehaviour
{
    public static GameStateHandler SharedInstance;
    public int NoOfTargetAnimalsKilled;
    /// <summary>
    /// The animals still in the level, counted when the game page first shows; each escape and
    /// each death takes one off.
    /// </summary>
    public int validAnimalsRemainingInGame;
    public bool levelfail;
    public RaycastHit initialHit;
    public string hitType = "";
    public float timeLeft;

    /// <summary>
    /// Bonus per counted kill of each shot type, and per whole second left.
    /// </summary>
    public int headShotValue = 300, bodyShotValue = 200, legShotValue = 100, secondValue = 10;

    static readonly string[] shotTypes = { "Head", "Body", "Legs" };
    int[] validShots = new int[3];
    /// <summary>
    /// The kinds in AnimalLoader's order, the order of the level's TargetListString.
    /// </summary>
    static readonly string[] kinds = { "Elephant", "Bear", "Fox", "Goat", "Lion", "Dino", "Sheep", "Stag", "Wolf", "Zebra", "Eagle" };
    int[] validKinds = new int[11];
    /// <summary>
    /// Each death of the level as "Kind ShotType", for the saved kill totals.
    /// </summary>
    List<string> kills = new List<string>();
    bool started, levelOver, levelWon;
    /// <summary>
    /// A bonus level (or a free-mode level, which is one) ends only when its time is up, on the
    /// BonusComplete page; every kill counts there, and 500 more each.
    /// </summary>
    public static bool Bonus { get { return GameEnums.isBonusLevel || GameEnums.IsFreeMode; } }

    void Awake()
    {
        SharedInstance = this;
        // These outlive the level they were set in.
        GameEnums.alertAll = false;
        GameEnums.ActionBulletInPlay = false;
        GameEnums.TargetHited = false;
    }

    void Update()
    {
        if (levelOver || !InputHandlerForUIPages_Ingame.SharedInstance.CheckIfInGame())
        {
            return;
        }
        if (!started)
        {
            started = true;
            validAnimalsRemainingInGame = FindObjectsOfType<AnimalBehaviour>().Length;
            timeLeft = GameEnums.LevelTime[GameEnums.CurrentLevelNo - 1];
            // The reward the level popup shows: 200 a target and 100 a level number.
            GameEnums.rewardMoney = GameEnums.TargetList[GameEnums.CurrentLevelNo - 1] * 200 + GameEnums.CurrentLevelNo * 100;
        }
        // Wolves and eagles count their own kills; the saved totals take their kind and shot type from the shot.
        if (NoOfTargetAnimalsKilled > kills.Count)
        {
            kills.Add(initialHit.collider.transform.root.name + " " + hitType);
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            timeLeft = 0;
            if (Bonus)
            {
                LevelComplete();
            }
            else
            {
                LevelFailed();
            }
        }
    }

    /// <summary>
    /// Asked once by each animal that dies: the kill counts when its kind (the animal's name) is one
    /// of the level's TargetListString and its shot type (hitType) one of its HitTypeRequired
    /// ("head-body-legs" counts), both still wanted; on a bonus level every kill counts.
    /// </summary>
    public bool CheckIfValidShotType()
    {
        validAnimalsRemainingInGame--;
        kills.Add(initialHit.collider.transform.root.name + " " + hitType);
        int type = System.Array.IndexOf(shotTypes, hitType);
        int kind = System.Array.IndexOf(kinds, initialHit.collider.transform.root.name);
        string[] required = GameEnums.requiredClassOfHits[GameEnums.CurrentLevelNo - 1].Split('-');
        string[] wanted = GameEnums.TargetListString[GameEnums.CurrentLevelNo - 1].Split('-');
        if (type < 0 || !Bonus && (validShots[type] >= int.Parse(required[type]) || kind < 0 || validKinds[kind] >= int.Parse(wanted[kind])))
        {
            return false;
        }
        validShots[type]++;
        if (kind >= 0)
        {
            validKinds[kind]++;
        }
        return true;
    }

    /// <summary>
    /// Won once the counted kills reach the level's target; failed once fewer animals remain than
    /// kills still needed.
    /// </summary>
    public void CheckIfLevelCanBePlayedFurther()
    {
        if (Bonus)
        {
            return;
        }
        int target = GameEnums.TargetList[GameEnums.CurrentLevelNo - 1];
        if (NoOfTargetAnimalsKilled >= target)
        {
            LevelComplete();
        }
        else if (validAnimalsRemainingInGame < target - NoOfTargetAnimalsKilled)
        {
            LevelFailed();
        }
    }

    public void LevelFailed()
    {
        if (levelOver)
        {
            return;
        }
        levelOver = true;
        levelfail = true;
        StartCoroutine(OpenPage("LevelFail"));
    }

    void LevelComplete()
    {
        if (levelOver)
        {
            return;
        }
        levelOver = true;
        // Free mode plays a bonus level out of turn, so it opens no level.
        levelWon = !GameEnums.IsFreeMode;
        GameEnums.headShotBonus = validShots[0] * headShotValue;
        GameEnums.bodyShotBonus = validShots[1] * bodyShotValue;
        GameEnums.legShotBonus = validShots[2] * legShotValue;
        GameEnums.timeBonus = (int)timeLeft * secondValue;
        GameEnums.totalScore = GameEnums.headShotBonus + GameEnums.bodyShotBonus + GameEnums.legShotBonus + GameEnums.timeBonus + GameEnums.rewardMoney + (Bonus ? NoOfTargetAnimalsKilled * 500 : 0);
        PlayerPrefs.SetInt(GameEnums.moneyInTheBank, PlayerPrefs.GetInt(GameEnums.moneyInTheBank) + (int)GameEnums.totalScore);
        SaveKills(GameEnums.totalAnimalsKilled, "", "");
        SaveKills(GameEnums.totalHeadshots, "", " Head");
        SaveKills(GameEnums.totalLegShots, "", " Legs");
        SaveKills(GameEnums.totalBirdsKilled, "Eagle", "");
        SaveKills(GameEnums.totalDeersKilled, "Stag", "");
        SaveKills(GameEnums.totalLionsKilled, "Lion", "");
        SaveKills(GameEnums.totalFoxesKilledWithHeadShots, "Fox", " Head");
        SaveKills(GameEnums.totalBearsAndZebrasKilled, "Bear Zebra", "");
        SaveKills(GameEnums.totalGoatsAndSheepsKilled, "Goat Sheep", "");
        StartCoroutine(OpenPage(Bonus ? "BonusComplete" : "LevelComplete"));
    }

    /// <summary>
    /// Adds to a saved total the kills whose kind is one of kinds (any when empty) and whose text
    /// ends with shot.
    /// </summary>
    void SaveKills(string key, string kinds, string shot)
    {
        int n = 0;
        foreach (string kill in kills)
        {
            if ((kinds == "" || kinds.Contains(kill.Split(' ')[0])) && kill.EndsWith(shot))
            {
                n++;
            }
        }
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + n);
    }

    /// <summary>
    /// The page opens once the action camera of the last shot has handed the view back.
    /// </summary>
    IEnumerator OpenPage(string pageName)
    {
        while (GameEnums.ActionBulletInPlay)
        {
            yield return null;
        }
        InputHandlerForUIPages_Ingame.SharedInstance.StartCoroutine(InputHandlerForUIPages_Ingame.SharedInstance.CallPage(pageName));
    }

    /// <summary>
    /// A won level opens the next one when the scene is left, after the level bar (which adds
    /// only for a win on the newest unlocked level) has counted the win.
    /// </summary>
    void OnDestroy()
    {
        if (levelWon && GameEnums.CurrentLevelNo >= PlayerPrefs.GetInt(GameEnums.LevelsUnlocked))
        {
            PlayerPrefs.SetInt(GameEnums.LevelsUnlocked, GameEnums.CurrentLevelNo + 1);
        }
    }
}
