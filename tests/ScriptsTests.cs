using System;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The scripts no scene places: each is put on the few objects it looks up, as the editor would, and played.</summary>
    public class ScriptsTests
    {
        static GameObject Obj(string name, Vector3 pos = default, GameObject parent = null, bool active = true)
        {
            var go = Make.Obj(name, parent, active);
            go.transform.localPosition = pos;
            return go;
        }
        static T Add<T>(GameObject go, Action<T> set = null) where T : Component => Make.Add(go, set);
        static GUITexture Gui(string name, float w, float h, GameObject parent = null) => Make.GuiTexture(name, 10, 10, w, h, parent);
        static string R(params GUITexture[] g) => string.Join("|", g.Select(t => t.pixelInset).Select(r => $"{r.x:0.#} {r.y:0.#} {r.width:0.#} {r.height:0.#}"));
        static string V(params Vector3[] v) => string.Join("|", v.Select(p => $"{p.x:0.##} {p.y:0.##} {p.z:0.##}"));
        static string On(params GameObject[] gos) => string.Concat(gos.Select(g => g.activeSelf ? 1 : 0));

        [Fact]
        public void ScreenFittingScalesTexturesAndObjectsToTheScreen()
        {
            Game.Start(null);
            PlayerPrefs.SetInt("ForestUnlocked", 1);
            PlayerPrefs.SetInt("ThemeDesertTotalStarsCount", 12);
            Screen.width = 1920; Screen.height = 1080; // 1.5 times the 1280x800 design across, 1.35 times down
            GUITexture[] g = null;
            Transform[] t = null;
            GUIText stars = null;
            Engine.Build(() =>
            {
                var theme = Gui("Forest", 200, 100);
                g = new[] { Gui("Bg", 100, 100), Gui("Btn", 200, 100), Gui("Own", 200, 100), theme, Gui("Lock", 50, 50, theme.gameObject), Gui("promo", 10, 10),
                    Gui("LevelUpBg", 300, 200, Add<levelUpPop>(Obj("LevelUp")).gameObject), Gui("Logo", 100, 100, Add<AchievementUnlocked>(Obj("Achievement")).gameObject) };
                g[0].tag = "Bg"; Add<BgScaler>(g[0].gameObject); Add<BgScaler>(g[1].gameObject); Add<selfAdjustSize>(g[2].gameObject); Add<ThemesScript>(theme.gameObject);
                stars = Make.GuiText("Desert", "", 0.5f, 0.5f); Add<ThemesScript>(stars.gameObject);
                Add<promoAllignment>(Obj("PromoAds"));
                Make.Camera("Cam", Vector3.zero, true).orthographic = true;
                t = new[] { "Ground", "Sky", "Plane", "Scaled" }.Select(n => Obj(n).transform).ToArray();
                foreach (var s in t.Take(2)) Add<SpriteRenderer>(s.gameObject, r => r.sprite = new Sprite());
                Add<SpriteStretch>(t[0].gameObject, s => s.offset = new Vector2(0.5f, 0));
                Add<SpriteStretch>(t[1].gameObject, s => s.stretchDirection = SpriteStretch.Stretch.Both);
                Add<PlaneController>(t[2].gameObject).transform.localScale = new Vector3(1, 2, 1);
                Add<ScaleMe>(t[3].gameObject);
            });
            Engine.Step();
            // Bg fills the screen, BgScaler's others keep their proportion by the width, the rest scale by width and height.
            Assert.Equal("0 0 1920 1080|0 0 300 150|0 0 300 135|0 0 300 135|0 0 75 67.5|0 0 960 480|0 0 450 270|0 0 150 135", R(g));
            Assert.False(g[4].gameObject.activeSelf); // the unlocked theme's lock
            Assert.Equal("12 / 75 73", stars.text + " " + stars.fontSize);
            // The view is 17.78 x 10 units; planes stretch by how much wider the screen is than 16:10.
            Assert.Equal("18.28 1 1|17.78 10 1|1.11 2 1|1.11 1 1", V(t.Select(s => s.localScale).ToArray()));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void MenuAnimalsComeOnTheirEventsRunOffAndCanBeShot()
        {
            Game.Start(null);
            GameObject[] all = null;
            GameObject runner = null, shotType = null;
            Engine.Build(() =>
            {
                all = new[] { "Title1", "Title2", "Title3", "Lion", "Goat", "Fox1", "Fox2", "Stag" }.Select(n => Obj(n, active: false)).ToArray();
                var handler = Obj("Animals");
                Add<AudioSource>(handler);
                var clip = Add<Animation>(handler, a => a.clip = new AnimationClip { name = "Intro" });
                clip.AddEvent("Intro", 2, "ActivateLionGoat"); clip.AddEvent("Intro", 3, "ActivateFoxes");
                clip.AddEvent("Intro", 4, "ActivateStag"); clip.AddEvent("Intro", 6, "DeactivateStag");
                Add<AnimalHandlerUI>(handler, h => { h.title = all[0..3]; h.lionGoat = all[3..5]; h.Foxes = all[5..7]; h.stag = all[7]; });

                shotType = Obj("ShotType", parent: Obj("FPS_Camera"), active: false);
                Add<GameStateHandler>(Obj("GameStateHandler"), g => g.enabled = false); // only its count
                runner = Obj("Runner");
                Add<NavMeshAgent>(runner); Add<Animation>(runner);
                Add<AnimalBehaviour_UI>(runner, a => a.escapePoint = Obj("EscapePoint", new Vector3(20, 0, 0)).transform);
            });
            var anim = runner.GetComponent<Animation>();
            Engine.Run(0.9f);
            Assert.Equal("00000000 Run 8", On(all) + " " + anim.Current + " " + runner.GetComponent<NavMeshAgent>().speed);
            Engine.Run(0.2f);
            Assert.Equal("11100000", On(all));
            Engine.Run(1.5f); // the runner is within 2 of its escape point by now
            Assert.Equal("11111000 0 0 0 0", On(all) + " " + On(runner) + " " + V(runner.transform.position));
            Engine.Run(1.5f);
            Assert.Equal("11111111", On(all));
            Engine.Run(2);
            Assert.Equal("11111110", On(all));

            runner.SetActive(true);
            runner.SendMessage("ApplyDamage", 100f);
            Assert.Equal("1 1 Death 2", On(shotType) + " " + GameStateHandler.SharedInstance.NoOfTargetAnimalsKilled + " " + anim.Current + " " + runner.layer);
            Engine.Run(8.1f);
            Assert.True(runner == null);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void MenuDecorationsDriftFlashSpinAndPulse()
        {
            Game.Start(null);
            GameObject flash = null, button = null;
            Transform[] t = null;
            TextMesh text = null;
            Engine.Build(() =>
            {
                flash = Obj("Flash", new Vector3(0, 40, 0), active: false);
                var sky = Obj("Sky"); Add<AudioSource>(sky);
                Add<LightningScript>(sky, l => { l.light = flash; l.thunderSound = Make.Clip("Thunder"); });
                var rotater = Add<loadRotater>(Obj("Spinner"));
                typeof(loadRotater).GetField("loadingTxt", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(rotater, text = Add<TextMesh>(Obj("LoadingText")));
                Make.Camera("Camera", new Vector3(0, 0, -10), true);
                button = Obj("Play_Btn_Menu", new Vector3(0, -4, 0)); Make.Box(button, Vector3.one); Add<ButtonScalingAnimation>(button);
                t = new Component[] { Add<cloudMovement>(Obj("Cloud", new Vector3(10, 5, 0))), Add<cloudMovement>(Obj("Cloud2", new Vector3(-2.49f, 5, 0))),
                    Add<UpDown>(Obj("Bob")), Add<rotateMe>(Obj("SpinY")), Add<rotateMeX>(Obj("SpinX")), Add<rotateMeY>(Obj("SpinZ")), rotater, Add<RotateMe>(Obj("Turntable")),
                    Gui("PlayBtn", 100, 100), Obj("Play3D").transform }.Select(c => c.transform).ToArray();
                foreach (var go in t[8..].Select(p => p.gameObject))
                {
                    Add<Animation>(go, a => a.clip = new AnimationClip { name = "Pulse" }).AddEvent("Pulse", 0.9f, "Ping");
                    Add<PlayBtnPingPongScript>(go);
                }
            });
            Engine.Run(1);
            Assert.InRange(t[0].position.x, 9.9f, 9.95f); // a cloud drifts left
            Assert.InRange(t[1].position.x, 36.9f, 37); // and wraps past -2.5
            Assert.Equal(0.33f, t[2].position.y, 0.01f); // the sum of the sine samples so far
            Assert.Equal("30 30 330 270", $"{t[3].eulerAngles.y:0} {t[4].eulerAngles.x:0} {t[5].eulerAngles.z:0} {t[6].eulerAngles.z:0}");
            Assert.Equal("0.01 0.01 0|1.1 1.1 1", V(t[8].localScale, t[9].localScale)); // Ping, a tenth of it on a GUITexture
            float yaw = t[7].eulerAngles.y;
            Assert.InRange(yaw, 1, 20); // the slow spin
            Engine.Run(0.2f);
            Assert.Equal("0 0 0|1 1 1", V(t[8].localScale, t[9].localScale)); // Pong
            Assert.Contains(flash.transform.position.x, new[] { -134f, -50, 50, 80, 110 });
            Assert.Equal("1 Thunder Loading..", On(flash) + " " + string.Join(",", AudioSource.Played) + " " + text.text);
            Engine.Run(0.8f);
            Assert.Equal("Loading.", text.text); // an eleventh character starts the dots again
            Game.Do("drag 400 300 800 300");
            Assert.InRange((yaw - t[7].eulerAngles.y + 360) % 360, 30, 180); // dragging right turns it back, fast
            Game.Do("click Play_Btn_Menu");
            Assert.True(MenuPage.playBtnPress && button.transform.localScale.x > 1);
            Engine.Run(1.2f);
            Assert.False(flash.activeSelf); // off after 1 or 2 s
            Engine.Run(8);
            Assert.True(flash.activeSelf);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void SceneDecorationsTweenFollowSwitchAndKeepSnowInSnowLevels()
        {
            Game.Start(null);
            GameObject scene1 = null, scene2 = null;
            Transform[] t = null;
            Engine.Build(() =>
            {
                var popup = Obj("Popup"); Add<AudioSource>(popup);
                scene2 = Obj("Scene2", active: false);
                scene1 = Obj("Scene1");
                Add<SelfDestroyScene>(scene1, s => { s.nextScene = scene2; s.myScene = scene1; });
                t = new Component[] { Add<SpriteRotateLevComplete>(Obj("Star", parent: popup), s => { s.time = 0.5f; s.delay = 0.2f; }),
                    Add<SpriteScaleLevComplete>(Obj("Badge", parent: popup), s => { s.time = 0.5f; s.scaleSound = Make.Clip("Pop"); }),
                    Add<SmoothFollow>(Obj("Follower"), f => { f.target = Obj("Target").transform; f.minDistance = 2; }), Add<AutoBloodScale>(Obj("Blood")) }
                    .Select(c => c.transform).ToArray();
            });
            Engine.Run(0.5f);
            Assert.True(scene2.activeSelf);
            Assert.Equal(-30, t[2].position.z, 0.5f); // half way from 2 to 10, five times over
            Engine.Run(0.6f);
            Assert.Equal("2.08 2.16 1|2.08 2.16 1|0 4.49 -50|0 -0.09 1", V(t[0].localScale, t[1].localScale, t[2].position, t[2].forward));
            Assert.Equal(new[] { "Pop" }, AudioSource.Played);
            Assert.Equal(0.82f, t[3].localScale.y, 0.01f); // a fifth of the gap a second, eased
            t[2].GetComponent<SmoothFollow>().target.Rotate(0, 90, 0);
            Engine.Run(2);
            Assert.True(t[2].position.x < -45); // behind the target as it turns
            Engine.Run(9);
            Assert.False(scene1.activeSelf);

            foreach (var level in new[] { "Level2", "Level3" })
                Engine.RegisterScene(level, () => Add<SnowEnabler>(Obj("Snow")));
            Engine.LoadScene("Level2"); Engine.Step();
            Assert.NotNull(GameObject.Find("Snow"));
            Engine.LoadScene("Level3"); Engine.Step();
            Assert.Null(GameObject.Find("Snow"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void InGameOddsShowTheGunAndHealthWakeHiddenEnemiesPushAndLoad()
        {
            Game.Start(null);
            PlayerPrefs.SetInt(GameEnums.environmentPurched, 2);
            GameObject[] npcs = null;
            GameObject trap = null, player = null, crate = null, arrow = null;
            GUITexture[] g = null;
            Rigidbody shooter = null;
            LevelController level = null;
            Engine.Build(() =>
            {
                Add<PlayerWeapons>(Obj("FPS_Weapons"), w => w.currentWeapon = 3);
                Add<UIGunsScript>(Obj("HUD"), u => u.Wader = Make.Tex("Wader"));
                Add<DemoScript>(Obj("Demo"), d => d.guiSkin = new GUISkin());
                var music = Obj("LevelController"); Add<AudioSource>(music, a => a.clip = Make.Clip("Music"));
                level = Add<LevelController>(music);
                g = new[] { Gui("HealthBar", 200, 20), Gui("AMissionBg", 10, 10), Gui("SMissionBtn", 10, 10), Gui("CrossHair", 64, 64) };
                Add<PlayerHealth>(g[0].gameObject); Add<CrossHairHandler>(g[3].gameObject);
                Add<SavingMission>(Obj("Mission"), m => m.levelNum = 3);

                npcs = new[] { Obj("Wolf1"), Obj("Wolf2"), Obj("Bear") };
                trap = Obj("Trap", new Vector3(0, 0, 10)); Make.Box(trap, Vector3.one * 2).isTrigger = true;
                Add<MonsterTrigger>(trap, m => m.npcsToTrigger = npcs[0..2]);
                player = Obj("Player"); player.tag = "Player"; Make.Box(player, Vector3.one);
                Add<Rigidbody>(player, r => r.isKinematic = true);
                crate = Obj("Crate", parent: Add<MonsterItemTrap>(Obj("Item"), m => m.npcsToTrigger = npcs[2..]).gameObject);

                Make.Box(Obj("Zone", new Vector3(30, 0, 0)), Vector3.one).isTrigger = true;
                arrow = Obj("Arrow", new Vector3(30, 0, 0)); Make.Box(arrow, Vector3.one); Add<SelfRemoveRigidBody>(arrow);
                Add<Rigidbody>(arrow, r => r.useGravity = false);
                var body = Obj("Shooter", new Vector3(60, 0, 0));
                shooter = Add<Rigidbody>(body, r => r.useGravity = false);
                Make.Box(Add<ShooterColliderScript>(Obj("Feet", parent: body)).gameObject, Vector3.one).isTrigger = true;
                Make.Box(Obj("Ground", body.transform.position), Vector3.one * 4);
            });
            Engine.Step();
            Assert.Equal("Texture Wader (x:1076, y:-11, w:197, h:110)|TextArea Click Here (x:540, y:50, w:200, h:30)", string.Join("|", GUI.Drawn));
            Assert.Equal("2 Music -1", level.LevelsPurchased + " " + string.Join(",", AudioSource.Played) + " " + GUI.depth);
            g[0].SendMessage("AdjustHealthBar", 0f);
            g[0].SendMessage("AdjustHealthBar", 50f); // each call scales the full width, so it grows back from empty
            Assert.Equal("10 10 100 20|0 0 1280 800|0 0 232.7 94.8", R(g[0..3]));
            Assert.Equal("000", On(npcs));

            player.transform.position = trap.transform.position;
            crate.SendMessageUpwards("ActivateObject", SendMessageOptions.DontRequireReceiver); // as FPSPlayer's use key does
            Engine.Run(0.2f);
            Assert.Equal("111", On(npcs));
            Assert.True(trap == null && arrow.GetComponent<Rigidbody>() == null);
            Assert.True(shooter.velocity.x > 5); // 50 a step while it stays on the ground
            Assert.Empty(Engine.Errors);

            Game.Do("click SMissionBtn");
            Assert.Equal("level3 Loading", Loading.levelName + " " + Application.loadedLevelName);
        }

        [Fact]
        public void TestAnimalIdlesWalksEscapesAttacksAndFreezes()
        {
            Game.Start(null);
            GameObject animal = null;
            Engine.Build(() =>
            {
                Obj("WayPoint", new Vector3(0, 0, 30)).tag = "WayPoints";
                Obj("FPS_Player"); Obj("FPS_Camera", new Vector3(10, 0, 0));
                Add<InputHandlerForUIPages_Ingame>(Obj("Pages"), p => p.enabled = false); // only its page check
                animal = Obj("TestAnimal");
                Add<NavMeshAgent>(animal); Add<Animation>(animal, a => a.wrapMode = WrapMode.Loop);
                Add<AnimalTest>(animal, a => a.EscapePoint = Obj("Escape", new Vector3(-30, 0, 0)).transform);
            });
            var anim = animal.GetComponent<Animation>(); var agent = animal.GetComponent<NavMeshAgent>();
            string State() => $"{anim.Current} {agent.speed} {anim[anim.Current].speed} {V(agent.destination)}";
            Engine.Run(0.5f);
            Assert.StartsWith("Idle 0 1", State());
            Engine.Run(1);
            Assert.Equal("Walk 1 1 0 0 30", State());
            animal.SendMessage("Freeze");
            Assert.StartsWith("Walk 0 0", State());
            animal.SendMessage("UnFreeze");
            Assert.StartsWith("Walk 1 1", State());
            Engine.Run(26);
            Assert.StartsWith("Idle 0", State()); // near the waypoint it idles, to walk again
            animal.SendMessage("Escape");
            Assert.Equal("Run 2 1 -30 0 0", State());
            animal.SendMessage("Attack");
            Assert.Equal("Attack 0 1 -30 0 0|0.37 0 -0.93", State() + "|" + V(animal.transform.forward)); // facing the camera
            Engine.Run(2.1f); // the bite lands only on the game page, so off it nothing happens
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ATestAnimalKilledDuringItsAttackDoesNotBite()
        {
            LevelTests.Play(1);
            LevelTests.ToGame();
            Game.Do("add UnityEngine.NavMeshAgent Deer", "add UnityEngine.Animation Deer", "add AnimalTest Deer EscapePoint=EscapePoint1", "wait 0.1");
            var deer = Game.Find("Deer");
            deer.SendMessage("Attack");
            Game.Do("wait 1");
            GameStateHandler.SharedInstance.initialHit = new RaycastHit { collider = LevelTests.Animals("Stag")[0].transform.Find("Body").GetComponent<Collider>() };
            GameStateHandler.SharedInstance.hitType = "Body";
            deer.SendMessage("ApplyDamage", 100f);
            Game.Do("wait 1.5");
            Assert.Equal(100, Game.Find("FPS_Player").GetComponent<FPSPlayer>().hitPoints);
        }

        [Fact]
        public void TouchPadsFollowTheFingerAndTheZoomSliderItsDrag()
        {
            Game.Start(null);
            TouchPad[] pads = null;
            GUITexture page = null, slider = null;
            Engine.Build(() =>
            {
                pads = new TouchPad[] { Add<TouchPadPositional>(Obj("Positional")), Add<TouchPadRelativePositional>(Obj("Relative")), Add<TouchPadSwipe>(Obj("Swipe")) };
                Make.Camera("Camera", Vector3.zero, true);
                page = Gui("ScopeBg", 200, 100); slider = Gui("Slider", 20, 20); slider.transform.position = new Vector3(0.5f, 0.3f, 0);
                Add<TestSample>(Obj("ZoomTest"), t => { t.allPages = new[] { page }; t._slider = slider; t._sliderBar = page; });
            });
            string Pads() => string.Join("|", pads.Select(p => $"{p.position.x:0.##} {p.position.y:0.##}"));
            Input.Press(new Vector2(400, 300)); Engine.Step();
            for (int i = 1; i <= 10; i++) { Input.MoveTo(new Vector2(400 + 4 * i, 300 + 4 * i)); Engine.Step(); }
            // By where the finger is (left of and below the centre), by how far it moved, by how fast it moves (the other way).
            Assert.Equal("-1 -1|0.8 0.8|-0.39 -0.39", Pads());
            Input.Release(); Engine.Run(0.2f);
            Assert.Equal("0 0|0 0|0 0", Pads());

            Assert.Equal("0 0 200 100|0 22.1 20 20", R(page, slider));
            Game.Do("drag 650 530 650 100", "drag 100 530 100 700"); // on the knob, then off it
            Assert.Equal(0.59f, slider.transform.position.y); // held to 59% of the screen's height
            Assert.Empty(Engine.Errors);
        }

        class Listener : AppodealAds.Unity.Common.IBannerAdListener
        {
            public string heard = "";
            public void onBannerLoaded() => heard += "loaded ";
            public void onBannerFailedToLoad() => heard += "failed ";
            public void onBannerShown() => heard += "shown ";
            public void onBannerClicked() => heard += "clicked ";
        }

        [Fact]
        public void AdGlueHandsOutTheClientAndForwardsBannerCallbacks()
        {
            var game = typeof(GameEnums).Assembly;
            var client = game.GetType("AppodealAds.Unity.AppodealAdsClientFactory").GetMethod("GetAppodealAdsClient", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            Assert.Equal("AndroidAppodealClient", client.GetType().Name);
            var listener = new Listener();
            var callbacks = (AndroidJavaProxy)Activator.CreateInstance(game.GetType("AppodealAds.Unity.Android.AppodealBannerCallbacks"),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { listener }, null);
            foreach (var call in new[] { "onBannerLoaded", "onBannerShown", "onBannerClicked", "onBannerFailedToLoad" })
                callbacks.Invoke(call, null); // as the Java SDK calls its BannerCallbacks interface
            Assert.Equal("loaded shown clicked failed ", listener.heard);
        }
    }
}
