/*
 * Opens the Store scene on a fresh save and checks its tabs, the two swipe strips and their
 * pagers, gold-to-cash conversion, free-gold claims that persist across a reload, achievement
 * progress bars, purchases sent to billing and back navigation, plus the older OldStore screen.
 * Open runs MenuPage.initNewSave and then an optional prepare step before the scene starts, so any
 * saved values set in prepare are what the store reads on load. Row turns a strip row index into a
 * tap at that row's current height, so it still hits the row after a swipe. Results are read back
 * from PlayerPrefs, the swipe managers' shared instances, tab animators and the GUI draw list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StoreTests
    {
        static void Open(System.Action prepare = null) => Game.Start("Store", _ => { MenuPage.initNewSave(); prepare?.Invoke(); });

        /// <summary>Taps the buy/claim button of row i of a strip (its rows sit in a viewport whose top is at y 200).</summary>
        static string Row(string strip, int i) => "click 900 " + (int)(235 + GameObject.Find(strip).transform.Find(i.ToString()).position.y);

        /// <summary>
        /// Reads the tab button's State_Anim animator integer, which is 1 for the selected, shining
        /// tab and 0 for the others.
        /// </summary>
        static int Shine(string tab) => GameObject.Find(tab + "_Btn").GetComponent<Animator>().GetInteger("State_Anim");
        /// <summary>
        /// True when any texture drawn through GUI has the given name.
        /// </summary>
        static bool Drawn(string texture) => GUI.Drawn.Any(d => d.content == texture);
        static int Gold => PlayerPrefs.GetInt(GameEnums.goldInTheBank);
        static int Cash => PlayerPrefs.GetInt(GameEnums.moneyInTheBank);

        [Fact]
        public void TabsShineAndShowTheirStrip()
        {
            Open();
            // Cash is the tab selected on open.
            Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { Shine("Cash"), Shine("FreeCash"), Shine("Gold"), Shine("Convert") });
            Assert.True(Drawn("CashStrip0"));
            foreach (var tab in new[] { "FreeCash", "Gold", "Convert", "Cash" })
            {
                Game.Do("click " + tab + "_Btn");
                Assert.Equal(1, Shine(tab));
                Assert.Equal(1, new[] { "Cash", "FreeCash", "Gold", "Convert" }.Sum(Shine));
                // FreeCash has its own swipe manager, so choosing it clears the CGC manager's
                // strip and the reverse. Only the chosen tab's first strip row is drawn.
                Assert.Equal(tab == "FreeCash" ? "" : tab, SwipeManagerForCGC.SharedInstance.SelectedStrip);
                Assert.Equal(tab == "FreeCash" ? "FreeCash" : "", SwipeManagerForFreeCash.SharedInstance.SelectedStrip);
                Assert.Equal(new[] { tab + "Strip0" }, new[] { "CashStrip0", "FreeCashStrip0", "GoldStrip0", "ConvertStrip0" }.Where(Drawn));
            }
            Assert.Empty(Engine.Errors);

            // With ShowAchievements set before load, the store opens on FreeCash instead of Cash.
            Open(() => GameEnums.ShowAchievements = true);
            Assert.Equal(1, Shine("FreeCash"));
            Assert.True(Drawn("FreeCashStrip0"));
            Assert.False(Drawn("CashStrip0"));
        }

        [Fact]
        public void EachStripPagesWithItsOwnPager()
        {
            Open();
            var freeCash = SwipeControlForFreeCash.SharedInstance;
            var cgc = SwipeControlForCGC.SharedInstance;
            Assert.Equal("FreeCash_Strip", freeCash.name);
            Assert.Equal("CGC_Strip", cgc.name);
            Assert.Equal(14, freeCash.maxValue);
            Assert.Equal(3, cgc.maxValue);
            // Two long upward drags page the CGC strip to its last page, 3, where row 1 sits at y
            // -180. The same gestures move the FreeCash pager past page 3 but not beyond its 14.
            Game.Do("drag 700 735 700 205", "drag 700 735 700 205", "wait 1");
            Assert.Equal(3, cgc.currentValue);
            Assert.Equal(-180f, GameObject.Find("CGC_Strip").transform.Find("1").position.y, 0);
            Assert.True(freeCash.currentValue > 3 && freeCash.currentValue <= 14);
        }

        [Fact]
        public void StripsSpanMinToMaxYPosAndAPausedPagerStillSetsUp()
        {
            Game.Start(null);
            MenuPage.initNewSave();
            Engine.LoadScene("Store");
            // The strip ranges are changed after the scene loads but before the first Step, so the
            // first layout uses them: row 1 sits at min plus the span divided by the pager's
            // maxValue.
            SwipeManagerForCGC.SharedInstance.minYPos = SwipeManagerForFreeCash.SharedInstance.minYPos = 10;
            SwipeManagerForCGC.SharedInstance.maxYPos = 280;
            SwipeManagerForFreeCash.SharedInstance.maxYPos = 1270;
            Engine.Step();
            Assert.Equal(100f, GameObject.Find("CGC_Strip").transform.Find("1").position.y, 3); // 10 + 270 / 3
            Assert.Equal(100f, GameObject.Find("FreeCash_Strip").transform.Find("1").position.y, 3); // 10 + 1260 / 14

            // With time stopped, a pager added at runtime must still apply its startValue of 2 and
            // log no errors.
            Time.timeScale = 0;
            Game.Do("add SwipeControlForFreeCash Pager startValue=2 maxValue=4", "wait 0.5");
            Assert.Equal(2, GameObject.Find("Pager").GetComponent<SwipeControlForFreeCash>().currentValue);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ConvertingGoldAddsCashOrSendsToGoldTab()
        {
            Open(() => PlayerPrefs.SetInt(GameEnums.goldInTheBank, 7));
            // With 7 gold, CGC row 0 converts 5 gold to 1000 cash, leaving 2, and the menu texts
            // update at once.
            Game.Do("click Convert_Btn", Row("CGC_Strip", 0));
            Assert.Equal(2, Gold);
            Assert.Equal(1000, Cash);
            Assert.Equal("1000", GameObject.Find("Coins_Text_Menu").GetComponent<GUIText>().text);
            Assert.Equal("2", GameObject.Find("Gold_Text_Menu").GetComponent<GUIText>().text);

            // With too little gold, the same row leaves the bank unchanged and switches to the
            // Gold tab instead.
            Game.Do(Row("CGC_Strip", 0));
            Assert.Equal(2, Gold);
            Assert.Equal(1000, Cash);
            Assert.Equal("Gold", SwipeManagerForCGC.SharedInstance.SelectedStrip);
            Assert.Equal(1, Shine("Gold"));
            Assert.Equal(0, Shine("Convert"));
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData(0, 5, 1000)] [InlineData(1, 10, 2000)] [InlineData(2, 25, 5000)] [InlineData(3, 50, 10000)] [InlineData(4, 100, 20000)]
        [InlineData(5, 250, 50000)] [InlineData(6, 500, 100000)] [InlineData(7, 1000, 200000)] [InlineData(8, 2000, 400000)]
        public void EachConversionTierAtItsLimit(int row, int gold, int cash)
        {
            // Each row's price p is tested with 2p - 1 gold. The first tap spends p and leaves p -
            // 1, one short, so the second tap changes nothing and switches to the Gold tab. For
            // example, row 2 has 49 gold, spends 25 for 5000 cash and leaves 24.
            Open(() => PlayerPrefs.SetInt(GameEnums.goldInTheBank, 2 * gold - 1));
            Game.Do("click Convert_Btn");
            // Rows 6 to 8 are only reachable after paging the strip down.
            if (row > 5) Game.Do("drag 700 735 700 205", "drag 700 735 700 205", "wait 1");
            Game.Do(Row("CGC_Strip", row));
            Assert.Equal((gold - 1, cash), (Gold, Cash));
            Game.Do(Row("CGC_Strip", row));
            Assert.Equal((gold - 1, cash), (Gold, Cash));
            Assert.Equal("Gold", SwipeManagerForCGC.SharedInstance.SelectedStrip);
        }

        [Fact]
        public void FreeGoldIsClaimedOnceEvenAfterAReload()
        {
            Open();
            // Row 1 of the free strip gives 15 gold, and tapping it twice still gives 15.
            // FreecashClaimed stores one 0/1 flag per row, joined by dashes, 20 flags in all.
            Game.Do("click FreeCash_Btn", Row("FreeCash_Strip", 1), Row("FreeCash_Strip", 1));
            Assert.Equal(15, Gold);
            Assert.Equal("0-1-" + string.Join("-", Enumerable.Repeat("0", 18)), PlayerPrefs.GetString(GameEnums.FreecashClaimed));
            Assert.Equal("15", GameObject.Find("Gold_Text_Menu").GetComponent<GUIText>().text);

            // Restarts the store from the saved prefs file. Row 1 stays claimed, while row 0 adds
            // 10 more for a total of 25.
            Example.Host.Start("Store", PlayerPrefs.FilePath);
            Game.Do("click FreeCash_Btn", Row("FreeCash_Strip", 1), Row("FreeCash_Strip", 0));
            Assert.Equal(25, Gold);
            Assert.StartsWith("1-1-0-", PlayerPrefs.GetString(GameEnums.FreecashClaimed));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TwoRowsClaimedInOneVisitStayClaimed()
        {
            Open();
            Game.Do("click FreeCash_Btn", Row("FreeCash_Strip", 1), Row("FreeCash_Strip", 0));
            // Claims made in one visit are all saved, so after the reload row 1 adds nothing to
            // the 25.
            Example.Host.Start("Store", PlayerPrefs.FilePath);
            Game.Do("click FreeCash_Btn", Row("FreeCash_Strip", 1));
            Assert.Equal(25, Gold);
        }

        [Fact]
        public void ProgressBarsFollowTheSavedCounts()
        {
            Open(() =>
            {
                PlayerPrefs.SetInt(GameEnums.totalLegShots, 4);
                PlayerPrefs.SetInt(GameEnums.totalAnimalsKilled, 9);
                PlayerPrefs.SetInt(GameEnums.LevelsUnlocked, 13);
                PlayerPrefs.SetInt(GameEnums.moneyInTheBank, 25000);
                PlayerPrefs.SetInt("UnlockSniper2", 1);
                PlayerPrefs.SetString("Sniper1", "1-1-0-0-0");
                PlayerPrefs.SetString(GameEnums.achievements, string.Join("-", Enumerable.Range(0, 20).Select(i => i == 16 ? 1 : 0)));
            });
            // A full bar is 256 wide, and each bar is scaled from the counts saved in prepare.
            var fill = SwipeManagerForFreeCash.SharedInstance.fillAmount;
            Assert.Equal(256f, fill[0]);                   // (4 + 1) / 5 leg shots
            Assert.Equal(256f / 25, fill[1], 3);           // no deer yet: (0 + 1) / 25
            Assert.Equal(256f, fill[2]);                   // (9 + 1) / 10 kills
            // Kills again, against a target of 50: (9 + 1) / 50 gives 51.2.
            Assert.Equal(256f * 10 / 50, fill[7], 3);
            Assert.Equal(256f, fill[5]);                   // second gun unlocked
            Assert.Equal(256f * 3 / 4, fill[9], 3);        // two upgrades of the first gun
            Assert.Equal(256f * 13 / 51, fill[10], 3);     // levels unlocked
            Assert.Equal(128f, fill[11], 3);               // 25000 of 50000 cash
            Assert.Equal(256f, fill[15]);                  // achievement 16 reached
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void PacksAskBillingForTheRowsProductAndCreditNothingUnpaid()
        {
            Open();
            var asked = new List<string>();
            System.Action<string, string> failed = (sku, _) => asked.Add(sku);
            // A failed-purchase handler records each requested SKU. It is unsubscribed in finally
            // so later tests never receive it.
            GoogleIABManager.purchaseFailedEvent += failed;
            try
            {
                // Cash row 2, then Gold tab rows 0 and 3, should request allSkus entries 2, 8 and
                // 11, so gold rows start eight entries after cash.
                Game.Do(Row("CGC_Strip", 2), "click Gold_Btn", Row("CGC_Strip", 0), Row("CGC_Strip", 3));
            }
            finally { GoogleIABManager.purchaseFailedEvent -= failed; }
            var skus = OBMENOInApps.Instance.allSkus;
            Assert.Equal(new[] { skus[2], skus[8], skus[11] }, asked);
            // No purchase completes, so the bank stays empty.
            Assert.Equal((0, 0), (Gold, Cash));
        }

        [Theory]
        [InlineData(GameEnums.PageStates.State_Menu, "click Back_Btn_Store", "MenuPage")]
        [InlineData(GameEnums.PageStates.State_LevelSelection, "key Escape", "LevelSelectionPage")]
        [InlineData(GameEnums.PageStates.State_Upgrade, "click Back_Btn_Store", "UpgradePage")]
        [InlineData(GameEnums.PageStates.State_Pause, "key Escape", "Store")]
        public void BackReturnsToTheSendingPageAfterAboutAHalfSecondAndMore(GameEnums.PageStates from, string back, string scene)
        {
            // Back waits between 0.65 and 0.85 s before loading the page recorded in
            // PreviousPage_State, and from Pause it reloads Store itself. It also clears
            // ShowAchievements.
            Open(() => { GameEnums.PreviousPage_State = from; GameEnums.ShowAchievements = true; });
            // Registers the target scenes with an empty setup so the load can be observed.
            foreach (var s in new[] { "MenuPage", "LevelSelectionPage", "UpgradePage" }) Engine.RegisterScene(s, () => { });
            Game.Do(back, "wait 0.65");
            Assert.Equal("Store", Application.loadedLevelName);
            Game.Do("wait 0.2");
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.False(GameEnums.ShowAchievements);
        }

        [Theory]
        [InlineData("HomeBtn")]
        [InlineData("BackBtn")]
        public void OldStoreScreenSlidesInAndLeavesForTheMenu(string button)
        {
            Game.Start("OldStore");
            Engine.RegisterScene("MenuPage", () => { });
            GUITexture T(string n) => GameObject.Find(n).GetComponent<GUITexture>();
            Assert.Equal(new Rect(0, 0, 1280, 800), T("StoreBg").pixelInset);
            Assert.Equal(new Rect(0, 0, 1280 / 3.5f, 142), T("Title").pixelInset);
            Assert.Equal(new Rect(0, 0, 213, 116), T("BackBtn").pixelInset);
            // The layout is sized for a 1280 by 800 screen, and HomeBtn starts below view at y -1.
            // After 1.7 s the buttons have slid to their final viewport positions and the
            // background is fully opaque.
            Assert.Equal(-1f, T("HomeBtn").transform.position.y);
            Game.Do("wait 1.7");
            Assert.Equal(new Vector3(0, 0.82f, 4), T("BackBtn").transform.position);
            Assert.Equal(new Vector3(0.75f, 0.78f, 4), T("HomeBtn").transform.position);
            Assert.Equal(new Vector3(0.27f, 0.22f, 6), T("NoAdsBtn").transform.position);
            Assert.Equal(1f, T("StoreBg").color.a);
            // Both buttons lead to MenuPage.
            Game.Do("click " + button);
            Assert.Equal("MenuPage", Application.loadedLevelName);
            Assert.Empty(Engine.Errors);
        }
    }
}
