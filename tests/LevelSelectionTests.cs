using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LevelSelectionTests
    {
        /// <summary>The level selection with LevelsUnlocked = levels and the level data loaded, as the menu left it.</summary>
        static LevelSelectionPage Open(int levels, Action save = null)
        {
            Game.Start("LevelSelectionPage", _ =>
            {
                PlayerPrefs.SetInt(GameEnums.LevelsUnlocked, levels);
                save?.Invoke();
                Engine.Build(() => new GameObject("XMLLoader").AddComponent<XMLLoader>());
                Engine.Step();
            });
            Game.Do("wait 0.7");
            return LevelSelectionPage.levelSelectObj;
        }

        static T Get<T>(string name) where T : Component => Engine.SceneObjects().First(g => g.name == name).GetComponent<T>();
        static string Text(string name) => Get<GUIText>(name).text;
        static bool PopupOpen => Get<Transform>("Play_Btn").gameObject.activeSelf;

        [Fact]
        public void UnlockedLevelsShowAndTheHighestOpensAtStart()
        {
            var page = Open(5);
            for (int i = 1; i <= 7; i++)
            {
                Assert.Equal(i <= 5, Get<SpriteRenderer>("Level_" + i).enabled);
                Assert.Equal(i <= 5, Get<BoxCollider2D>("Level_" + i).enabled);
                Assert.Equal(i == 5, Get<SpriteRenderer>("Lev" + i).enabled);
            }
            Assert.Same(page.animalSprites[2], Get<SpriteRenderer>("Lev5").sprite); // level 5: foxes
            Assert.Equal(5, GameEnums.SelectedLevel);
            Assert.True(PopupOpen);
            Assert.Equal(Get<Transform>("Level_5").position, page.selectedBtnGlow.transform.position);

            Game.Do("click closeBtn", "wait 0.2", "click Level_7", "wait 0.7");
            Assert.False(PopupOpen);
            Assert.Equal(5, GameEnums.SelectedLevel);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void WithEveryLevelWonTheLastOneOpens()
        {
            Open(101);
            Assert.True(PopupOpen);
            Assert.Equal(100, GameEnums.SelectedLevel);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TappingALevelOpensItsMissionPopupAfterClose()
        {
            var page = Open(6);
            Assert.Equal("Kill Bunchens Zebra as Many as You Can!!", Text("LevelObjectiveText"));
            Assert.Equal("BONUS LEVEL", Text("MissionText"));
            Assert.Equal("1800", Text("RewardText")); // 6 zebras x 200 + level 6 x 100
            Assert.Same(page.targetUIs[9], Get<GUITexture>("targetUI").texture);
            Assert.True(GameEnums.isBonusLevel);

            Game.Do("click closeBtn", "wait 0.1");
            Assert.False(PopupOpen);
            Assert.Equal(0, Get<GUITexture>("PopUp").color.a);
            Assert.Equal("", Text("MissionText"));
            Assert.True(Get<CameraMoverHandler>("Main Camera").enabled);

            Game.Do("click Level_1", "wait 0.15");
            Assert.True(PopupOpen);
            Assert.Equal(Get<Transform>("Level_1").position, page.selectedBtnGlow.transform.position);
            Game.Do("wait 0.6");
            Assert.Equal("Kill 2 Caucasus Stag\nWith BodyShot.", Text("LevelObjectiveText"));
            Assert.Equal("MISSION OBJECTIVE", Text("MissionText"));
            Assert.Equal("500", Text("RewardText"));
            Assert.Same(page.targetUIs[7], Get<GUITexture>("targetUI").texture);
            Assert.Equal(1, GameEnums.SelectedLevel);
            Assert.False(GameEnums.isBonusLevel);
            Assert.Equal(Text("LevelObjectiveText"), GameEnums.TargetTextForInGame);
            foreach (var part in new[] { "targetUI", "blackBg", "PopUp", "Play_Btn", "closeBtn" })
                Assert.Equal(0.5f, Get<GUITexture>(part).color.a);
            Assert.Equal(Vector3.zero, Get<Transform>("PopUp").localScale);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void MissionWordingFollowsAnimalsAndShotMix()
        {
            Open(73);
            Game.Do("click closeBtn", "wait 0.1");
            var cam = Camera.main.transform;
            void Check(int level, string expected)
            {
                cam.position = new Vector3(Get<Transform>("Level_" + level).position.x, 0, -10);
                Game.Do("wait 0.1", "click Level_" + level, "wait 0.7"); // the camera keeps to its bounds
                Assert.EndsWith(expected, Text("LevelObjectiveText"));
                Game.Do("click closeBtn", "wait 0.1");
            }
            Check(1, "Kill 2 Caucasus Stag\nWith BodyShot.");
            Check(13, "Kill 2 Lupus Wolf,2 Bunchells Zebra\nWith BodyShot & LegShot.");
            Check(27, "Kill 1 Andean Bear,1 Fox\n2 Caucasus Stag\nWith HeadShot.");
            Check(28, "\nWith LegShot.");
            Check(7, "\nWith HeadShot & LegShot.");
            Check(10, "\nWith HeadShot & BodyShot.");
            Check(43, "\nWith HeadShot,BodyShot & LegShot.");
            Check(12, "Kill Maximum Eagles in One Minute!!");
            Assert.Empty(Engine.Errors);
        }

        class PhysicsSteps : MonoBehaviour { public int count; void FixedUpdate() => count++; }

        [Fact]
        public void ATapInAFrameWithoutAPhysicsStepOpensTheLevel()
        {
            Open(3);
            Game.Do("click closeBtn", "wait 0.2");
            PhysicsSteps steps = null;
            Engine.Build(() => steps = new GameObject("PhysicsSteps").AddComponent<PhysicsSteps>());
            // At 60 frames a second and 50 physics steps, every sixth frame runs none: find one, then tap on the next such frame.
            for (int before = -1; before != steps.count;) { before = steps.count; Engine.Step(1 / 60f); }
            for (int i = 0; i < 5; i++) Engine.Step(1 / 60f);
            var at = Example.Host.Locate("Level_2").Value;
            var last = steps.count;
            Input.Press(new Vector2(at.x, Screen.height - at.y)); Engine.Step(1 / 60f);
            Assert.Equal(last, steps.count);
            Input.Release(); Game.Do("wait 0.7");
            Assert.True(PopupOpen);
            Assert.Equal(2, GameEnums.SelectedLevel);
        }

        [Fact]
        public void PlayBackEscapeAndStoreLoadTheirScenes()
        {
            Open(2);
            Game.Do("key Escape", "wait 0.1");
            Assert.Equal("LevelSelectionPage", Application.loadedLevelName); // the popup is open
            Game.Do("click Play_Btn", "wait 0.6");
            Assert.Equal(2, GameEnums.CurrentLevelNo);
            Assert.Equal("UpgradePage", Application.loadedLevelName);

            foreach (var command in new[] { "click Back_Btn", "key Escape" })
            {
                Open(2);
                Game.Do("click closeBtn", "wait 0.1", command, "wait 0.1");
                Assert.Equal("MenuPage", Application.loadedLevelName);
            }

            Open(2);
            Game.Do("click closeBtn", "wait 0.1", "click Store_Btn_Menu", "wait 0.4");
            Assert.Equal(GameEnums.PageStates.State_LevelSelection, GameEnums.PreviousPage_State);
            Assert.Equal("Store", Application.loadedLevelName);
        }

        [Fact]
        public void FreeModeStartsARandomBonusLevelThroughLoading()
        {
            Open(2);
            Game.Do("click FreeMode_Btn_Menu");
            Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.IsFreeModePlayedFirstTime));
            Assert.True(PlayerPrefs.HasKey(GameEnums.LastFreeModeTime));
            Game.Do("wait 1.1");
            Assert.True(GameEnums.IsFreeMode);
            Assert.Contains(GameEnums.CurrentLevelNo, new[] { 6, 12, 18, 24, 30 });
            Assert.Equal(GameEnums.CurrentLevelNo, GameEnums.SelectedLevel);
            Assert.Equal("Level" + GameEnums.CurrentLevelNo, Loading.levelName);
            Assert.Equal("Loading", Application.loadedLevelName);
        }

        [Fact]
        public void FreeModeWaitsThreeHoursAfterTheLastFreeGame()
        {
            void Played(TimeSpan ago)
            {
                PlayerPrefs.SetInt(GameEnums.IsFreeModePlayedFirstTime, 1);
                PlayerPrefs.SetString(GameEnums.LastFreeModeTime, (DateTime.Now - ago).ToString());
            }
            Open(2, () => Played(new TimeSpan(2, 59, 55)));
            var countdown = Get<GUIText>("FreeModeCountdwn");
            Assert.True(countdown.enabled);
            Assert.Equal(0.05f, Get<GUITexture>("FreeMode_Btn_Menu").color.a);
            var saved = PlayerPrefs.GetString(GameEnums.LastFreeModeTime);
            Game.Do("click FreeMode_Btn_Menu", "wait 0.5");
            Assert.Equal(1f, Get<GUITexture>("FreeModePopup").color.a);
            Game.Do("wait 3");
            Assert.Equal(0f, Get<GUITexture>("FreeModePopup").color.a);
            Assert.Equal(saved, PlayerPrefs.GetString(GameEnums.LastFreeModeTime));
            Assert.Equal("LevelSelectionPage", Application.loadedLevelName);
            Assert.Matches(@"^0:[01]:\d\d$", countdown.text);

            Game.Do("wait 65"); // the countdown ends and the button is free again
            Assert.False(countdown.enabled);
            Assert.Equal(0.5f, Get<GUITexture>("FreeMode_Btn_Menu").color.a);

            Open(2, () => Played(TimeSpan.FromHours(25)));
            Assert.False(Get<GUIText>("FreeModeCountdwn").enabled);
            Assert.Equal(0.5f, Get<GUITexture>("FreeMode_Btn_Menu").color.a);
        }

        [Fact]
        public void DraggingTheMapMovesTheCameraWithinBoundsAndBirdsFly()
        {
            Open(2);
            var cam = Camera.main.transform;
            var bird = Get<Transform>("Eagle1");
            var birdStart = bird.position;
            Game.Do("drag 900 400 500 400", "wait 0.5");
            Assert.Equal(0, cam.position.x); // the mover is off while the popup is open

            Game.Do("click closeBtn", "wait 0.1", "drag 900 400 500 400", "wait 0.5");
            Assert.InRange(cam.position.x, 5f, 10f); // 400 px at 80 px a unit, then the glide
            Assert.True(LevelSelectionPage.isSwipe);
            Game.Do("drag 300 400 1200 400", "drag 300 400 1200 400", "wait 1");
            Assert.InRange(cam.position.x, -0.5f, 0.01f);
            Game.Do("drag 256 320 656 320", "wait 0.5"); // a swipe that starts on Level_2 opens no popup
            Assert.False(PopupOpen);
            Assert.NotEqual(birdStart, bird.position);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void LoadingShowsItsBarAndDotsThenLoadsTheNamedScene()
        {
            Game.Start("Loading", _ => { PlayerPrefs.SetInt(GameEnums.LevelsUnlocked, 1); Loading.levelName = "LevelSelectionPage"; });
            Game.Do("wait 1.1");
            Assert.Equal(new Rect(0, 0, 1280, 800), Get<GUITexture>("menuBg").pixelInset);
            Assert.True(Get<Image>("Dot1").enabled);
            Assert.False(Get<Image>("Dot3").enabled);
            Assert.InRange(Get<Image>("LoadingBar").fillAmount, 0.5f, 0.99f);
            var bg = Get<RandomTextureChanger>("Upgrade_Bg");
            Assert.Same(bg.texture[bg.GetIndex()], Get<GUITexture>("Upgrade_Bg").texture);
            Assert.Same(Get<TextureSelector>("LoadingTip").texture[bg.GetIndex()], Get<GUITexture>("LoadingTip").texture);
            Assert.Equal("Loading", Application.loadedLevelName);
            Game.Do("wait 1");
            Assert.Equal("LevelSelectionPage", Application.loadedLevelName);
        }
    }
}
