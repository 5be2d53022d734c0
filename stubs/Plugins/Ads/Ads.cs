// Stand-in for the ad and cross-promotion SDKs (gameConfigs, PlusButtonsAPIExample, GameConfigs2015, the Appodeal client).
// No ad or promotion is ever shown; each call only logs what it was asked to do.
using UnityEngine;

/// <summary>Cross-promotion config: runs the ad actions of a page. `mee` is set only when a scene places one.</summary>
public class gameConfigs : MonoBehaviour
{
    public static gameConfigs mee;
    public const int MENU_page = 0;
    void Awake() { mee = this; }
    public void runActions(int page, int option) { Debug.Log("gameConfigs.runActions " + page + " " + option + " (no ad shown)"); }
}

/// <summary>The "plus" promotion buttons. `mee` is set only when a scene places one.</summary>
public class PlusButtonsAPIExample : MonoBehaviour
{
    public static PlusButtonsAPIExample mee;
    void Awake() { mee = this; }
    public void ShoweButtons() { Debug.Log("PlusButtonsAPIExample.ShoweButtons (no buttons shown)"); }
}

public static class GameConfigs2015
{
    public static void moreGames() { Debug.Log("GameConfigs2015.moreGames (nothing opened)"); }
    public static void share() { Debug.Log("GameConfigs2015.share (nothing shared)"); }
}

namespace AppodealAds.Unity.Common
{
    /// <summary>The Appodeal client the factory hands out; the game's scripts call none of its members.</summary>
    internal interface IAppodealAdsClient { }
}

namespace AppodealAds.Unity.Android
{
    /// <summary>Would talk to the Appodeal Java SDK; here it shows no ad.</summary>
    internal class AndroidAppodealClient : AppodealAds.Unity.Common.IAppodealAdsClient { }
}
