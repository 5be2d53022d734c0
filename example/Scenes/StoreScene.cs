/*
 * Registers two scenes, "Store" and "OldStore". Build makes the camera, StorePage and its texts,
 * then four tab colliders assigned to StorePage in the order of Tabs. It then makes two scrolling
 * strips, each with a manager and a per-row GUI component. Each row's data is taken from the
 * parallel static tables by parsing the row's name back to its index. BuildOldStore only creates
 * the Store component and its named GUITextures at fixed depths.
 */
using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// The Store scene: StorePage (back button, cash and gold texts, four tab colliders with Animators), the FreeCash strip
    /// (rows 0..19) and the Cash/Gold/Convert strip (rows 0..8), each with its manager and its own pager; and OldStore, the older
    /// Store.cs screen. Strips: a 700x540 viewport at (340, 200), rows 80 high every 90, six in view.
    /// The FreeCash strip is made first, so SwipeControlForFreeCash.SharedInstance (FindObjectOfType) finds its own pager
    /// rather than the CGC one, which is a SwipeControlForFreeCash too.
    /// </summary>
    public static class StoreScene
    {
        /// <summary>
        /// The index order here decides which tab goes to which StorePage field.
        /// </summary>
        static readonly string[] Tabs = { "Cash", "FreeCash", "Gold", "Convert" };
        /// <summary>
        /// There is one entry per Convert row, which matches the nine CGC rows.
        /// </summary>
        static readonly int[] ConvertGold = { 5, 10, 25, 50, 100, 250, 500, 1000, 2000 };
        /// <summary>
        /// These hold the gold rewards for the twenty FreeCash rows. Each entry is paired by index
        /// with Goals, so both arrays must keep twenty entries.
        /// </summary>
        static readonly int[] FreeGold = { 10, 15, 2, 15, 10, 15, 8, 25, 25, 5, 50, 50, 25, 15, 25, 50, 500, 75, 75, 100 };
        static readonly string[] Goals = { "5 leg shots", "Kill 25 deer", "Kill 10 animals", "Kill 25 lions", "15 head shots", "Unlock the second gun",
            "Kill 15 birds", "Kill 50 animals", "Kill 25 bears and zebras", "Upgrade the first gun", "Unlock 51 levels", "Hold 50000 cash",
            "Kill 25 goats and sheep", "15 fox head shots", "Unlock 26 levels", "Unlock the fifth and sixth guns", "Unlock all levels",
            "Kill 100 animals", "Hold 100000 cash", "Kill 100 birds" };
        /// <summary>
        /// This list and OldDepth are parallel arrays, with 11 entries each.
        /// </summary>
        static readonly string[] OldScreen = { "StoreBg", "BoardBg", "Title", "BackBtn", "HomeBtn", "SoundBtn", "MoreGameBtn", "NoAdsBtn", "LUnlockBtn", "NoAdsBuyBtn", "LUnlockBuyBtn" };
        static readonly float[] OldDepth = { 0, 0.5f, 1, 4, 4, 4, 4, 6, 6, 7, 7 };

        public static void Register()
        {
            Engine.RegisterScene("Store", Build);
            Engine.RegisterScene("OldStore", BuildOldStore);
        }

        static void Build()
        {
            Make.Camera("Main Camera", new Vector3(0, 0, -10), true).orthographic = true;
            var page = Make.Obj("StorePage");
            var store = Make.Add<StorePage>(page);
            // z 5 is the GUITexture draw depth.
            Make.GuiTexture("Back_Btn_Store", 0, 0, 150, 80, page).transform.position = new Vector3(0.02f, 0.03f, 5);
            Make.GuiText("Coins_Text_Menu", "", 0.4f, 0.95f);
            Make.GuiText("Gold_Text_Menu", "", 0.55f, 0.95f);
            var tabs = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                tabs[i] = Make.Obj(Tabs[i] + "_Btn");
                // The tabs stack down the left side at y 2, 0.5, -1 and -2.5.
                tabs[i].transform.position = new Vector3(-6, 2 - 1.5f * i, 0);
                Make.Box(tabs[i], new Vector3(3, 1.2f, 1));
                tabs[i].AddComponent<Animator>();
            }
            store.CashWithAnim = tabs[0]; store.FreeCashWithAnim = tabs[1]; store.GoldWithAnim = tabs[2]; store.ConvertWithAnim = tabs[3];

            var fc = Make.Obj("FreeCash_Strip");
            var fcm = Make.Add<SwipeManagerForFreeCash>(fc);
            fc.AddComponent<SwipeControlForFreeCash>();
            fcm.obj = Rows(fc, 20);
            fcm.FreeCashStrip = Textures("FreeCashStrip", 20);
            // Scrolling stops after the rows that cannot fit in view. Twenty rows minus six
            // visible leaves 14 rows of 90, so the limit is 1260. The CGC strip below follows the
            // same rule: 9 - 6 = 3 rows, so its limit is 270.
            fcm.maxYPos = 90 * 14; fcm.limiter = 6;
            // The chained assignment gives MouseRect and x1..x4 the same 700x540 rectangle at
            // (340, 200).
            fcm.MouseRectX = fcm.x1 = 340; fcm.MouseRectY = fcm.x2 = 200; fcm.MouseRectWidth = fcm.x3 = 700; fcm.MouseRectHeight = fcm.x4 = 540;
            fcm.guiStyleForText = new GUIStyle(); fcm.guistyleForAchievedGoldText = new GUIStyle();
            fcm.buyBtnRed = Make.Tex("ClaimBtnRed");
            foreach (var row in fcm.obj)
            {
                var g = row.gameObject.AddComponent<SwipeGUIForFreeCash>();
                // Rows names the children "0".."19", so parsing the name recovers the index into
                // Goals and FreeGold. Renaming the rows breaks this lookup.
                int i = int.Parse(row.name);
                g.WidthOfGUITexture = 660; g.HeightOfGUITexture = 80;
                g.buyBtnRed = fcm.buyBtnRed; g.buyBtnWhite = Make.Tex("ClaimBtnWhite"); g.goldBar = Make.Tex("GoldBar");
                g.achievementLogo = Make.Tex("AchievementLogo" + i);
                g.achievementText = Goals[i]; g.goldsAchievedText = FreeGold[i].ToString();
            }

            var cgc = Make.Obj("CGC_Strip");
            var cm = Make.Add<SwipeManagerForCGC>(cgc);
            cgc.AddComponent<SwipeControlForCGC>();
            cm.obj = Rows(cgc, 9);
            cm.CashStrip = Textures("CashStrip", 9); cm.GoldStrip = Textures("GoldStrip", 9); cm.ConvertStrip = Textures("ConvertStrip", 9);
            cm.maxYPos = 90 * 3; cm.limiter = 6;
            cm.MouseRectX = cm.x1 = 340; cm.MouseRectY = cm.x2 = 200; cm.MouseRectWidth = cm.x3 = 700; cm.MouseRectHeight = cm.x4 = 540;
            cm.guiStyle = new GUIStyle(); cm.convertTextStyle = new GUIStyle();
            foreach (var row in cm.obj)
            {
                var g = row.gameObject.AddComponent<SwipeGUIForCGC>();
                int i = int.Parse(row.name);
                g.WidthOfGUITexture = 660; g.HeightOfGUITexture = 80;
                g.buyBtnCash = Make.Tex("BuyBtnCash"); g.buyBtnGold = Make.Tex("BuyBtnGold"); g.buyBtnConvert = Make.Tex("BuyBtnConvert");
                g.cashMoneySym = Make.Tex("CashSym"); g.GoldSym = Make.Tex("GoldSym"); g.GoldSym_Convert = g.GoldSym; g.CashSym_Convert = g.cashMoneySym;
                g.cashStripText = "Cash pack " + (i + 1); g.goldStripText = "Gold pack " + (i + 1);
                // Each gold unit converts to 200 cash. For example, i = 2 gives "25 gold = 5000
                // cash".
                g.convertStripText = ConvertGold[i] + " gold = " + ConvertGold[i] * 200 + " cash";
                g.cash_StripText_X = g.gold_StripText_X = 200; g.cash_StripText_Y = g.gold_StripText_Y = 30;
            }
        }

        /// <summary>The older store screen (Store.cs), a scene of its own: it sizes these from the screen and slides them in from below.</summary>
        static void BuildOldStore()
        {
            Make.Add<Store>(Make.Obj("Store"));
            for (int i = 0; i < OldScreen.Length; i++)
                Make.GuiTexture(OldScreen[i], 0, 0, 0, 0).transform.position = new Vector3(i < 2 ? 0.25f * i : 0, i < 2 ? 0.15f * i : -1, OldDepth[i]);
        }

        static Transform[] Rows(GameObject strip, int n)
        {
            var rows = new Transform[n];
            // Each row is named by its index, which the row loops in Build parse back.
            for (int i = 0; i < n; i++) rows[i] = Make.Obj(i.ToString(), strip).transform;
            return rows;
        }

        static Texture2D[] Textures(string name, int n)
        {
            var t = new Texture2D[n];
            for (int i = 0; i < n; i++) t[i] = Make.Tex(name + i);
            return t;
        }
    }
}
