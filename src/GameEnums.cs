/*
 * Holds game-wide state as static fields, so every script reads and writes the same values without
 * needing an instance of this component. There are three kinds of field: string values usable as
 * storage keys, per-session flags and score values, and fixed-size per-level tables. It also holds
 * the current and previous page state, which other code can switch between.
 */
using UnityEngine;

public class GameEnums : MonoBehaviour
{
    /// <summary>
    /// No initializer, so this and the Sniper fields below stay null until other code assigns them.
    /// </summary>
    public static string unlockdGuns;
    public static string NoAdsDone = "noadsdata";

    /// <summary>
    /// Statics keep their last value across scene loads until code resets them.
    /// </summary>
    public static bool sliderTouch;
    public static string environmentPurched = "environmentPurched";
    public static string currentGunActive = "currentGunActive";
    public static string Sniper1;
    public static string Sniper2;
    public static string Sniper3;
    public static string Sniper4;
    public static string Sniper5;
    public static string Sniper6;
    public static string Sniper7;
    public static string Sniper8;
    public static string Sniper9;
    public static string Sniper10;

    public static string LevelsUnlocked = "unlockedLevels";
    public static string moneyInTheBank = "moneyInTheBank";
    public static string goldInTheBank = "goldInTheBank";
    public static string FreecashClaimed = "FreecashClaimed";
    /// <summary>
    /// These bonus, reward and score floats start at 0 and are never reset here.
    /// </summary>
    public static float headShotBonus = 0f;
    public static float legShotBonus = 0f;
    public static float bodyShotBonus = 0f;
    public static float timeBonus = 0f;
    public static float rewardMoney = 0f;
    public static float totalScore = 0f;


    public static string IsShownUpgradeAnims = "IsShownUpgradeAnims";

    public static string ExitTime = "ExitTime";

    public static string LastFreeModeTime = "LastFreeModeTime";
    /// <summary>
    /// The key is the field's value, not its name: lookups through LastCountDownHours use
    /// "LastCountDownHouts" exactly, and changing a value means later lookups use a different key.
    /// </summary>
    public static string LastCountDownHours = "LastCountDownHouts";
    public static string LastCountDownMins = "LastCountDownMins";
    public static string LastCountDownSecs = "LastCountDownSecs";
    public static string IsFreeModePlayedFirstTime = "IsFreeModePlayedFirstTime";

    public static string achievements = "achievements";
    public static string totalAnimalsKilled = "totalAnimalsKilled";
    public static string totalHeadshots = "totalHeadshots";
    public static string totalLegShots = "totalLegShots";
    public static string totalBirdsKilled = "totalBirdsKilled";
    public static string totalDeersKilled = "totalDearsKilled";
    public static string totalLionsKilled = "totalLionsKilled";
    public static string totalFoxesKilledWithHeadShots = "totalFoxesKilledWithHeadShots";
    public static string totalBearsAndZebrasKilled = "totalBearsAndZebrasKilled";
    public static string totalGoatsAndSheepsKilled = "totalGoatsAndSheepsKilled";

    public static string ShownGameHelp = "ShownGameHelp";

    public static bool TargetHited = false;
    public static bool ActionBulletInPlay = false;
    public static bool isBonusLevel = false;
    public static bool IsFreeMode = false;
    /// <summary>
    /// Both level numbers start at 1, while the level arrays below are zero-based.
    /// </summary>
    public static int CurrentLevelNo = 1; 

    public static int SelectedLevel = 1;
    public static bool IsInHelp = false;
    public static bool ShowAchievements = false;

    /// <summary>
    /// Each table has exactly 100 elements, so valid indices are 0 to 99, and index 100 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int[] LevelTime = new int[100];
    public static int[] AttackMode = new int[100];
    public static string[] loadingAnimalsList = new string[100];
    public static int[] TargetList = new int[100];
    public static string[] requiredClassOfHits = new string[100];

    public static string[] TargetListString = new string[100];
    public static int helpIndex;
    public static bool alertAll;

    public static bool Zoomed;
    public static float zoomValue;

    public static int rangeValue;
    public static int ammoValue;
    public static int damageForSelectedGun;
	public static bool DoneDownloadingXML;
	public static string TargetTextForInGame;

	public static int menuPage_NativeCounter = 0;
	public static int upgradePage_NativeCounter = 0;
	
	
	/// <summary>
	/// Members take the values 0 to 13 in declaration order.
	/// </summary>
	public enum PageStates { State_Pause, State_Help, State_LevelComplete, State_BonusComplete, State_LevelFail, State_Ingame, State_Intro, State_GunUpgradePopup, State_Menu, State_LevelSelection, State_Upgrade, State_Store, State_Settings, State_Credits}
    public static GameEnums.PageStates CurrentPage_State = GameEnums.PageStates.State_Menu;
    /// <summary>
    /// With no initializer this defaults to State_Pause, the value 0, until a page change sets it.
    /// </summary>
    public static GameEnums.PageStates PreviousPage_State;
}
