/*
 * Draws one row of a swipeable free-cash strip with Unity's immediate-mode GUI and pays out a
 * fixed gold reward the first time its button is pressed. Each row learns its slot number from its
 * GameObject name in Start and loads the shared dash-separated claimed flags from PlayerPrefs.
 * OnGUI then draws inside clip groups whose bounds come from the SwipeManagerForFreeCash singleton
 * and from the row's own transform position. A press on an unclaimed row adds gold to the bank,
 * marks the slot claimed in PlayerPrefs and in the cached array, and asks the StorePage to refresh
 * its money and gold texts.
 */
using UnityEngine;
using System;

public class SwipeGUIForFreeCash : MonoBehaviour {

	/// <summary>
	/// Cached transform; its name supplies the slot number and its position offsets the row inside
	/// the strip.
	/// </summary>
	Transform mytransform;
	/// <summary>
	/// Slot number parsed from the GameObject name; it selects the strip texture, the fill width,
	/// the claimed flag and the gold reward.
	/// </summary>
	int index;
	float alpha;
	/// <summary>
	/// Design-space size of the row; OnGUI uses it unscaled for the row's clip group and scaled for
	/// the background texture.
	/// </summary>
	public float WidthOfGUITexture;
	public float HeightOfGUITexture;

	public float GlowOffsetX;
	public float GlowOffsetY;
	public float GlowWidth;
	public float GlowHeight;

    public Texture buyBtnRed;
    public Texture buyBtnWhite;
    public Texture goldBar;

    public float xpos;
    public float ypos;
    public float widht;
    public float height;

    public string achievementText;
    public string goldsAchievedText;
    public float x1;
    public float x2;

    public Texture achievementLogo;

    public StorePage store;

    public int GuiDepth  = 1;

    /// <summary>
    /// Last claimed-flags string read from or written to PlayerPrefs, with one dash-separated entry
    /// per slot, such as "0-1-0".
    /// </summary>
    string freecashClaimedPrefsString;

    int NumOfChapter = 1;

    /// <summary>
    /// Mouse-down and mouse-up positions and the distance between them, used to tell a tap from a
    /// swipe.
    /// </summary>
    Vector3 firstTouch;
    Vector3 secTouch;
    float diffTouch;
    bool isDirectTouch;

    public static int levelIndex;

    /// <summary>
    /// One flag per slot, where 1 means the reward was already taken; slot i holds the i-th
    /// dash-separated entry of the saved string.
    /// </summary>
    public int[] freecashClaimed = new int[20];

    void Start()
    {
        mytransform = transform;
        // The GameObject must be named with a plain integer such as "3", because int.Parse throws
        // on any other name.
        index = int.Parse(mytransform.name);
        store = GameObject.Find("StorePage").GetComponent<StorePage>();

        freecashClaimedPrefsString = PlayerPrefs.GetString(GameEnums.FreecashClaimed);
        print(freecashClaimedPrefsString);
        // Example: a stored "1-0-0" gives flags 1, 0 and 0 for slots 0 to 2, and entries past the
        // string's length stay 0.
        string[] tempBool = freecashClaimedPrefsString.Split('-');

        for (int i = 0; i < tempBool.Length; i++)
        {
            freecashClaimed[i] = int.Parse(tempBool[i]);
        }
    }

    void OnGUI()
    {
        GUI.depth = GuiDepth;
        // The press and release positions are kept in fields so the distance can be measured when
        // the button is released.
        if (Input.GetMouseButtonDown(0))
        {
            firstTouch = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            secTouch = Input.mousePosition;
            diffTouch = Vector3.Distance(secTouch, firstTouch);

            // A release within 11 pixels of the press counts as a direct tap; anything farther
            // counts as a swipe.
            if(diffTouch < 11) {
                isDirectTouch = true;
            } else {
                isDirectTouch = false;
            }
        }

        // Outermost clip group for the whole strip, bounded by the manager's four shared values
        // and scaled to the screen.
        GUI.BeginGroup(ScaleController.scaledRect(SwipeManagerForFreeCash.SharedInstance.x1, SwipeManagerForFreeCash.SharedInstance.x2, SwipeManagerForFreeCash.SharedInstance.x3, SwipeManagerForFreeCash.SharedInstance.x4));
        {
            // In horizontal mode the row is shifted by its transform's x, otherwise by its y, so
            // moving the transforms scrolls the rows within the clip area.
            if (SwipeManagerForFreeCash.SharedInstance.HorizontalSlide)
            {
                GUI.BeginGroup(ScaleController.scaledRect(mytransform.position.x, 0, ScaleController.DesignWidth, ScaleController.DesignHeight));
            }
            else
            {
                GUI.BeginGroup(ScaleController.scaledRect(0, mytransform.position.y, ScaleController.DesignWidth, SwipeManagerForFreeCash.SharedInstance.x4));
            }
            Rect GuiTextureRect = new Rect(0, 0, WidthOfGUITexture, HeightOfGUITexture);
            // Rows are drawn only while the manager's selected strip is "FreeCash".
            if (SwipeManagerForFreeCash.SharedInstance.SelectedStrip == "FreeCash")
            {
                GUI.BeginGroup(GuiTextureRect);
                {
                    GUI.DrawTexture(ScaleController.scaledRect(0, 0, GuiTextureRect.width, GuiTextureRect.height), SwipeManagerForFreeCash.SharedInstance.FreeCashStrip[index]);
                    GUI.Label(ScaleController.scaledRect(115.92f, 20.03f, 500, 20), achievementText, SwipeManagerForFreeCash.SharedInstance.guiStyleForText);
                    GUI.DrawTexture(ScaleController.scaledRect(0,-14.71f, achievementLogo.width, achievementLogo.height), achievementLogo);
                    // The white button is drawn with GUIStyle.none so only its texture shows, and
                    // GUI.Button returns true on the event of a completed click.
                    if (GUI.Button(ScaleController.scaledRect(509.4f, -2.79f, buyBtnWhite.width, buyBtnWhite.height), buyBtnWhite, GUIStyle.none))
                    {
                        // A slot whose flag is 1 pays nothing again, so each reward is granted
                        // once per saved flags string.
                        if (freecashClaimed[index] != 1)
                        {
                            // Rewards per slot are hard-coded. For example, slot 2 adds 2 gold, so
                            // a bank of 40 becomes 42, and slot 16 adds 500.
                            switch (index)
                            {
                                case 0:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 10);
                                    print("Add " + 10 + "Golds In Bank");
                                    break;
                                case 1:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 15);
                                    print("Add " + 15 + "Golds In Bank");
                                    break;
                                case 2:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 2);
                                    print("Add " + 2 + "Golds In Bank");
                                    break;
                                case 3:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 15);
                                    print("Add " + 15 + "Golds In Bank");
                                    break;
                                case 4:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 10);
                                    print("Add " + 10 + "Golds In Bank");
                                    break;
                                case 5:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 15);
                                    print("Add " + 15 + "Golds In Bank");
                                    break;
                                case 6:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 8);
                                    print("Add " + 8 + "Golds In Bank");
                                    break;
                                case 7:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 25);
                                    print("Add " + 25 + "Golds In Bank");
                                    break;
                                case 8:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 25);
                                    print("Add " + 25 + "Golds In Bank");
                                    break;
                                case 9:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 5);
                                    print("Add " + 5 + "Golds In Bank");
                                    break;
                                case 10:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 50);
                                    print("Add " + 50 + "Golds In Bank");
                                    break;
                                case 11:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 50);
                                    print("Add " + 50 + "Golds In Bank");
                                    break;
                                case 12:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 25);
                                    print("Add " + 25 + "Golds In Bank");
                                    break;
                                case 13:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 15);
                                    print("Add " + 15 + "Golds In Bank");
                                    break;
                                case 14:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 25);
                                    print("Add " + 25 + "Golds In Bank");
                                    break;
                                case 15:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 50);
                                    print("Add " + 50 + "Golds In Bank");
                                    break;
                                case 16:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 500);
                                    print("Add " + 500 + "Golds In Bank");
                                    break;
                                case 17:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 75);
                                    print("Add " + 75 + "Golds In Bank");
                                    break;
                                case 18:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 75);
                                    print("Add " + 75 + "Golds In Bank");
                                    break;
                                case 19:
                                    PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) + 100);
                                    print("Add " + 100 + "Golds In Bank");
                                    break;
                                default:
                                    print("Add default Golds In Bank");
                                    break;
                            }
                            // Marks the slot claimed in both PlayerPrefs and the cached flags,
                            // then has the store update its money and gold texts.
                            UpdateAchievementsClaimedString(index);
                            store.UpdateMoneyGoldTexts();
                        }
                    }

                    // The red texture is drawn over the white button inside a group only
                    // fillAmount[index] design units wide, so it shows as a partial bar. For
                    // example, a fill of 40 reveals just the leftmost 40 units of the red image.
                    GUI.BeginGroup(ScaleController.scaledRect(509.4f, -2.79f, SwipeManagerForFreeCash.SharedInstance.fillAmount[index], buyBtnRed.height));
                    {
                        GUI.DrawTexture(ScaleController.scaledRect(0, 0, buyBtnRed.width, buyBtnRed.height), buyBtnRed);
                    }
                    GUI.EndGroup();
                    GUI.EndGroup();
                    // The reward text and the gold icon are placed to the right of the button in
                    // design coordinates.
                    GUI.Label(ScaleController.scaledRect(577, 9.1f, 500, 20), goldsAchievedText, SwipeManagerForFreeCash.SharedInstance.guistyleForAchievedGoldText);
                    GUI.DrawTexture(ScaleController.scaledRect(545.9f, 0, 30, 40), goldBar);
                }
                }
                GUI.EndGroup();
            }
        GUI.EndGroup();
        // Restores GUI.enabled so later GUI code is not left disabled.
        GUI.enabled = true;
    }

    /// <summary>
    /// Rebuilds the flags from the PlayerPrefs string rather than from the cached copy, sets this
    /// slot to "1", saves the result and refreshes both caches. Example: a stored "0-0-1" with
    /// index 1 is saved as "0-1-1", and the array becomes 0, 1, 1.
    /// </summary>
    void UpdateAchievementsClaimedString(int index)
    {
        string[] tempBool = PlayerPrefs.GetString(GameEnums.FreecashClaimed).Split('-');
        tempBool[index] = "1";
        string saveStr = string.Empty;
        for (int i = 0; i < tempBool.Length; i++)
        {
            saveStr += tempBool[i];
            // Dashes go only between entries, so the rebuilt string keeps the format that Start
            // parses.
            if (i < tempBool.Length - 1)
                saveStr += "-";
        }
        PlayerPrefs.SetString(GameEnums.FreecashClaimed, saveStr);
        freecashClaimedPrefsString = saveStr;

        for (int i = 0; i < tempBool.Length; i++)
        {
            freecashClaimed[i] = int.Parse(tempBool[i]);
        }
    }
}
