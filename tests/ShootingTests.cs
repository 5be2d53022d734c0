/*
 * Drives the level scene through its HUD and checks zoom, looking, shooting, the bullet's flight
 * with its action camera, wounds and kills, shot-type validity, the level-complete report and the
 * pages that follow. Each test starts a level with Play, usually passes the intro with ToGame,
 * then sends scripted input through Game.Do or Host.Drag and advances time with Engine.Step or
 * timed waits. Shoot and ShootAndWait aim by projecting an animal part's collider center to the
 * screen and dragging it onto the screen center at 640,400. WinLevel1 chains two body shots on
 * level 1 so the win tests share one route to the level-complete page, and results are read from
 * GameEnums statics, GameStateHandler.SharedInstance and PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static Tests.LevelTests;

namespace Tests
{
    /// <summary>The level scene's HUD: zoom, shoot, the bullet and its camera, kills, level complete and what comes next.</summary>
    public class ShootingTests
    {
        static GameStateHandler State => GameStateHandler.SharedInstance;
        /// <summary>
        /// Reads the text of the GUIText on the named object, used for the level-complete report
        /// labels.
        /// </summary>
        static string Text(string name) => Game.Find(name).GetComponent<GUIText>().text;
        static Camera Cam(string name) => Game.Find(name).GetComponent<Camera>();

        /// <summary>Drags the animal's part to the crosshair (twice, as it may walk meanwhile) and taps shoot.</summary>
        static void Shoot(GameObject animal, string part)
        {
            for (int i = 0; i < 2; i++)
            {
                // WorldToScreenPoint measures y up from the bottom while Host.Drag takes y down
                // from the top, so subtracting from the screen height of 800 flips it before
                // dragging the point to the center.
                var at = Camera.main.WorldToScreenPoint(animal.transform.Find(part).GetComponent<Collider>().bounds.center);
                Host.Drag(at.x, 800 - at.y, 640, 400);
            }
            Game.Do("click shootBtn");
        }

        static void ShootAndWait(GameObject animal, string part)
        {
            Shoot(animal, part);
            // Steps at most 900 frames and stops as soon as ActionBulletInPlay clears, so a shot
            // that never resolves ends the loop instead of hanging the test.
            for (int i = 0; i < 900 && GameEnums.ActionBulletInPlay; i++) Engine.Step();
        }

        /// <summary>Level 1 asks for two body shots.</summary>
        static void WinLevel1(Action prepare = null)
        {
            Play(1, prepare);
            ToGame();
            var stags = Animals("Stag");
            ShootAndWait(stags[0], "Body");
            ShootAndWait(stags[1], "Body");
            // The short wait lets the frame after the last shot run before callers assert on the
            // resulting page state.
            Game.Do("wait 0.1");
        }

        [Fact]
        public void ZoomNarrowsTheViewShowsTheScopeHidesTheCrosshairAndSwitchesTheMusic()
        {
            Play(1);
            ToGame();
            var crosshair = Game.Find("CrossHair").GetComponent<GUITexture>();
            var music = Camera.main.GetComponent<AudioSource>();
            // Zoom takes the main field of view from 60 to 20, turns on both scope cameras, hides
            // the weapon camera and crosshair and swaps the music clip. A second tap restores all
            // of it after a longer 0.3 s wait, and the Z key zooms just as the button does.
            Game.Do("click zoomBtn", "wait 0.1");
            Assert.Equal(20, Camera.main.fieldOfView);
            Assert.True(Cam("ScopeCamera").enabled && Cam("ScopeSpriteCam").enabled);
            Assert.False(Cam("Weapon Camera").enabled || crosshair.enabled);
            Assert.Equal("AfterZoomBg", music.clip.name);
            Game.Do("click zoomBtn", "wait 0.3");
            Assert.Equal(60, Camera.main.fieldOfView);
            Assert.True(Cam("Weapon Camera").enabled && crosshair.enabled);
            Assert.Equal("MainBg", music.clip.name);
            Game.Do("key Z", "wait 0.1");
            Assert.Equal(20, Camera.main.fieldOfView);
        }

        [Fact]
        public void LookArrowsAndDragTurnTheView()
        {
            Play(1);
            ToGame();
            Game.Do("click LeftArrow");
            // One tap on LeftArrow turns one degree left. DeltaAngle maps a yaw of 359 to -1, so
            // the check holds across the wrap.
            Assert.Equal(-1, Mathf.DeltaAngle(0, Camera.main.transform.eulerAngles.y), 2);
            Game.Do("drag 640 400 940 400");
            // This is the world direction the camera faced after the arrow tap. After a 300 pixel
            // drag from x 640 it should project near x 940, where the drag ended, so the view
            // follows the finger.
            var at = Camera.main.WorldToScreenPoint(Camera.main.transform.position + Quaternion.Euler(0, -1, 0) * Vector3.forward);
            Assert.InRange(at.x, 935, 945);
        }

        [Fact]
        public void AShotAtAnAnimalSendsTheBulletWithItsCameraAndAShotAtNothingJustFires()
        {
            Play(1);
            ToGame();
            // A shot after this drag meets no collider: the Shot sound plays, but no bullet is put
            // in play.
            Game.Do("drag 640 200 640 600", "click shootBtn");
            Assert.False(GameEnums.ActionBulletInPlay);
            Assert.Contains("Shot", AudioSource.Played);
            var stag = Animals("Stag")[0];
            Shoot(stag, "Head");
            // A hit records the struck collider and its part name in the shared state before the
            // bullet flies. One frame later the ActionCam rig is parented to the bullet, the
            // stag's current animation is frozen at speed 0, and the bullet starts within one unit
            // of BulletPos.
            Assert.Equal(stag.transform.Find("Head").GetComponent<Collider>(), State.initialHit.collider);
            Assert.Equal("Head", State.hitType);
            Assert.True(GameEnums.ActionBulletInPlay);
            Game.Do("wait 0.1");
            var bullet = Game.Find("Bullet(Clone)");
            Assert.Equal(bullet.transform, GameObject.FindGameObjectWithTag("ActionCam").transform.parent);
            Assert.True(Cam("ActionCam").enabled);
            var anim = stag.GetComponent<Animation>();
            Assert.Equal(0, anim[anim.Current].speed);
            Assert.True(Vector3.Distance(bullet.transform.position, Game.Find("BulletPos").transform.position) < 1);
        }

        [Fact]
        public void AHitWoundsOrKillsAndTheCamerasReturnAfterwards()
        {
            // The damage is set before the level loads, so the gun's damage for this run is 40.
            Play(1, () => GameEnums.damageForSelectedGun = 40);
            ToGame();
            var stag = Animals("Stag")[0];
            var bar = stag.transform.Find("HealthBarFront").GetComponent<GUITexture>();
            Shoot(stag, "Body");
            // Steps until TargetHited is raised, capped at 600 frames.
            for (int i = 0; i < 600 && !GameEnums.TargetHited; i++) Engine.Step();
            // A 40-damage body hit leaves 60 hit points, and the health bar's width in pixels
            // matches those points.
            Assert.Equal(60, stag.GetComponent<AnimalBehaviour>().hitPoints);
            Assert.True(bar.enabled);
            Assert.Equal(60, bar.pixelInset.width, 1);
            // After 5.1 s the bar is hidden and the bullet sequence has ended, so a second shot
            // can start.
            Game.Do("wait 5.1");
            Assert.False(bar.enabled || GameEnums.ActionBulletInPlay);

            // A 100-damage shot kills. The AnimalBehaviour is removed, Death plays, all animals
            // are alerted, the kill counts, the music turns to AlertBg and the Body Shot caption
            // is drawn. Blood appears about two seconds later, and the cameras return after three
            // more.
            GameEnums.damageForSelectedGun = 100;
            Shoot(stag, "Body");
            Game.Do("wait 0.1"); // the second shot starts slow and blurred, as the first did
            Assert.Equal("0.35 1", $"{Time.timeScale} {Cam("ActionCam").GetComponent<MotionBlur>().blurAmount}");
            for (int i = 0; i < 600 && !GameEnums.TargetHited; i++) Engine.Step();
            Assert.Null(stag.GetComponent<AnimalBehaviour>());
            Assert.Equal("Death", stag.GetComponent<Animation>().Current);
            Assert.True(GameEnums.alertAll);
            Assert.Equal(1, State.NoOfTargetAnimalsKilled);
            Assert.Equal("AlertBg", Camera.main.GetComponent<AudioSource>().clip.name);
            Game.Do("wait 0.1");
            Assert.Contains(GUI.Drawn, d => d.content == "Body Shot");
            Game.Do("wait 2");
            Assert.NotNull(Game.Find("Blood(Clone)"));
            Game.Do("wait 3");
            Assert.False(GameEnums.ActionBulletInPlay);
            Assert.All(Animals("Stag").Where(s => s.GetComponent<AnimalBehaviour>()), s => Assert.Equal(4, s.GetComponent<NavMeshAgent>().speed)); // the others run off
            Assert.True(Cam("Weapon Camera").enabled);
            Assert.False(Cam("ActionCam").enabled);
            // Returning re-parents the ActionCam rig under the main camera, ready for the next
            // shot.
            Assert.Equal(Camera.main.transform, GameObject.FindGameObjectWithTag("ActionCam").transform.parent);
        }

        [Fact]
        public void AShotWhoseTargetIsRemovedInFlightEndsAsAMiss()
        {
            Play(1);
            ToGame();
            var stag = Animals("Stag")[0];
            Shoot(stag, "Body");
            Game.Do("wait 0.5");
            UnityEngine.Object.Destroy(stag); // as an eagle's lifetime or a wolf's escape point removes it
            Game.Do("wait 0.2");
            // Losing the target in flight must still end the sequence. The weapon camera and the
            // time scale of 1 are restored, the rig goes back under the main camera, and no engine
            // errors are logged.
            Assert.False(GameEnums.ActionBulletInPlay);
            Assert.True(Cam("Weapon Camera").enabled && !Cam("ActionCam").enabled && Time.timeScale == 1);
            Assert.Equal(Camera.main.transform, GameObject.FindGameObjectWithTag("ActionCam").transform.parent);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AKillOfAKindTheLevelDoesNotWantDoesNotCount()
        {
            Play(2);
            ToGame();
            // On level 2 a stag kill leaves the target kill count at 0.
            ShootAndWait(Animals("Stag")[0], "Body");
            Assert.Equal(0, State.NoOfTargetAnimalsKilled);
        }

        [Fact]
        public void AKillCountsOnlyWhileTheLevelStillWantsItsShotType()
        {
            // Each tuple pairs a level with a shot sequence and the expected CheckIfValidShotType
            // result for each shot, as T or F in order. On level 1, FTFTF fails head and legs,
            // passes the first two body shots and fails the third. So each accepted call uses up
            // one wanted shot, and level 7's FTTFF accepts one leg and one head.
            foreach (var (level, shots, valid) in new[] { (1, "Head Body Legs Body Body", "FTFTF"), (7, "Body Legs Head Legs Head", "FTTFF") })
            {
                Play(level);
                Game.Do("wait 1.1");
                foreach (var (shot, ok) in shots.Split(' ').Zip(valid))
                {
                    State.initialHit = new RaycastHit { collider = Animals(level == 1 ? "Stag" : "Wolf")[0].transform.Find(shot).GetComponent<Collider>() }; // a kind the level wants
                    State.hitType = shot;
                    Assert.Equal(ok == 'T', State.CheckIfValidShotType());
                }
            }
        }

        [Fact]
        public void WinningWorksOutTheBonusesAndTheReportCountsUpAndUnlocksTheNextLevel()
        {
            WinLevel1();
            Assert.Equal(GameEnums.PageStates.State_LevelComplete, GameEnums.CurrentPage_State);
            // The time bonus is the whole seconds of timeLeft times ten. For example, 42.7 s left
            // gives 420, so the total is 400 body bonus + 420 + 500 reward = 1320, banked at once.
            int time = (int)State.timeLeft * 10, total = 400 + time + 500;
            Assert.Equal((0, 400, 0, time, 500, total), ((int)GameEnums.headShotBonus, (int)GameEnums.bodyShotBonus, (int)GameEnums.legShotBonus, (int)GameEnums.timeBonus, (int)GameEnums.rewardMoney, (int)GameEnums.totalScore));
            Assert.Equal(total, PlayerPrefs.GetInt(GameEnums.moneyInTheBank));
            // The lifetime counters show two animals killed, both deer, and no headshots.
            Assert.Equal((2, 2, 0), (PlayerPrefs.GetInt(GameEnums.totalAnimalsKilled), PlayerPrefs.GetInt(GameEnums.totalDeersKilled), PlayerPrefs.GetInt(GameEnums.totalHeadshots)));
            // After eight seconds the report has counted up to its final values. The level-up
            // reward has been rolled at 2 to 5 gold and 100 to 400 cash, and it is banked on top
            // of the total.
            Game.Do("wait 8");
            Assert.EndsWith(" 400", Text("BodyShotBonus_LC"));
            Assert.EndsWith(" " + total, Text("Total_LC"));
            Assert.Equal(1, PlayerPrefs.GetInt("levelUpNo"));
            int gold = int.Parse(Text("levelUpGold")), cash = int.Parse(Text("levelUpCash"));
            Assert.InRange(gold, 2, 5);
            Assert.InRange(cash, 100, 400);
            Assert.Equal((total + cash, gold), (PlayerPrefs.GetInt(GameEnums.moneyInTheBank), PlayerPrefs.GetInt(GameEnums.goldInTheBank)));

            // Console output is captured because the Share and More Games buttons report their
            // calls there. Stdout is restored before the asserts.
            var log = new StringWriter();
            var stdout = Console.Out;
            Console.SetOut(log);
            Game.Do("click closeBtn", "click Share_Btn_LC", "click MG_Btn_LC");
            Console.SetOut(stdout);
            Assert.Contains("GameConfigs2015.share", log.ToString());
            Assert.Contains("GameConfigs2015.moreGames", log.ToString());
            // Next goes through the Loading scene toward level selection and unlocks level 2.
            Game.Do("click NextLevel_Btn_LC", "wait 2.4");
            Assert.Equal(("Loading", "LevelSelectionPage"), (Application.loadedLevelName, Loading.levelName));
            Assert.Equal(2, PlayerPrefs.GetInt(GameEnums.LevelsUnlocked));
        }

        [Fact]
        public void WithAGunUnder100DamageNextOffersTheUpgradeAndAnOlderLevelUnlocksNothing()
        {
            // With three levels already unlocked, winning level 1 leaves the count at 3. Damage of
            // 99 makes Next open the gun-upgrade popup, and its Yes loads UpgradePage.
            WinLevel1(() => PlayerPrefs.SetInt(GameEnums.LevelsUnlocked, 3));
            Game.Do("wait 8", "click closeBtn");
            GameEnums.damageForSelectedGun = 99;
            Game.Do("click NextLevel_Btn_LC", "wait 0.5");
            Assert.Equal(GameEnums.PageStates.State_GunUpgradePopup, GameEnums.CurrentPage_State);
            Game.Do("click Yes_Btn_GU", "wait 0.1");
            Assert.Equal(("Loading", "UpgradePage"), (Application.loadedLevelName, Loading.levelName));
            Assert.Equal(3, PlayerPrefs.GetInt(GameEnums.LevelsUnlocked));
        }

        [Fact]
        public void TheGunUpgradePopupsNoGoesOnToTheLevelSelection()
        {
            Play(2);
            ToGame();
            // Opens the popup directly through the in-game page coroutine, so No can be checked
            // without first winning a level.
            InputHandlerForUIPages_Ingame.SharedInstance.StartCoroutine(InputHandlerForUIPages_Ingame.SharedInstance.CallPage("GunUpgradePopup"));
            Game.Do("wait 0.1", "click No_Btn_GU", "wait 0.1");
            Assert.Equal(("Loading", "LevelSelectionPage"), (Application.loadedLevelName, Loading.levelName));
        }

        [Fact]
        public void Bullet2FliesInSlowMotionAndKills()
        {
            Play(1);
            ToGame();
            // Swaps the controller's bullet prefab before firing, so the shot spawns Bullet2.
            Controller.Instance.bullet = Resources.Load("Bullet2") as GameObject;
            var stag = Animals("Stag")[0];
            Shoot(stag, "Body");
            Game.Do("wait 0.1");
            Assert.NotNull(Game.Find("Bullet2(Clone)"));
            // Bullet2 flies at a time scale of 0.35. After the kill the scale returns to 1 and the
            // clone is destroyed.
            Assert.Equal(0.35f, Time.timeScale);
            for (int i = 0; i < 900 && GameEnums.ActionBulletInPlay; i++) Engine.Step();
            Assert.Null(stag.GetComponent<AnimalBehaviour>());
            Assert.Equal(1, State.NoOfTargetAnimalsKilled);
            Assert.Equal(1, Time.timeScale);
            Assert.Null(Game.Find("Bullet2(Clone)"));
        }

        [Fact]
        public void TheEffect2ActionCameraShowsOneShotAndRemovesItself()
        {
            Play(1);
            ToGame();
            var stag = Animals("Stag")[0];
            // Sets up by hand what a shot would: the bullet flag and the scope camera, then an
            // ActionCamEffect2 rig aimed from BulletPos at the stag's body.
            GameEnums.ActionBulletInPlay = true;
            Cam("ScopeCamera").enabled = true;
            var rig = UnityEngine.Object.Instantiate(Resources.Load("ActionCamEffect2")) as GameObject;
            var cam = rig.GetComponentInChildren<CameraRotateRoundBulletEffect2>();
            cam.target = Game.Find("BulletPos").transform;
            cam.bulletTarget = stag.transform.Find("Body").gameObject;
            Game.Do("wait 0.1");
            // Once running, the rig turns on all its cameras, turns off the scope camera and sets
            // full blur.
            Assert.True(rig.GetComponentsInChildren<Camera>().All(c => c.enabled));
            Assert.False(Cam("ScopeCamera").enabled);
            Assert.Equal(1, rig.GetComponentInChildren<MotionBlur>().blurAmount);
            // TargetHited is called directly rather than waiting for an impact. Blood follows
            // after about two seconds, and after three more the rig destroys itself, which a
            // destroyed Unity object reports as false. That also clears the bullet flag and
            // re-enables the weapon camera.
            cam.TargetHited(stag);
            Game.Do("wait 2.1");
            Assert.NotNull(Game.Find("Blood(Clone)"));
            Game.Do("wait 3");
            Assert.False(rig);
            Assert.False(GameEnums.ActionBulletInPlay);
            Assert.True(Cam("Weapon Camera").enabled);
        }
    }
}
