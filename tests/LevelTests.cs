using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The level scene: level start, intro, animals, failing, pausing, sound and movers.</summary>
    public class LevelTests
    {
        /// <summary>Starts a level on a save that has seen the help, with the mission text the level selection hands on.</summary>
        internal static void Play(int level, Action prepare = null)
        {
            Game.Start("Level" + level, _ => { MenuPage.initNewSave(); PlayerPrefs.SetInt(GameEnums.ShownGameHelp, 1); GameEnums.TargetTextForInGame = "Kill 2 Stag"; prepare?.Invoke(); });
        }

        /// <summary>Waits for the animals and the intro, and taps into the game.</summary>
        internal static void ToGame() => Game.Do("wait 1.5", "click 640 400", "wait 0.1");

        internal static GameObject[] Animals(string kind) => Engine.SceneObjects().Where(g => g.name == kind).ToArray();
        static GameStateHandler State => GameStateHandler.SharedInstance;
        static string Text(string name) => Game.Find(name).GetComponent<GUIText>().text;

        static void StepUntil(Func<bool> done, float seconds)
        {
            for (int i = 0; i < seconds * 30 && !done(); i++) Engine.Step();
        }

        [Fact]
        public void LevelStartSpawnsTheAnimalsAtFreeWaypointsAndPansTheIntroOnATarget()
        {
            Play(1);
            Game.Do("wait 0.9");
            Assert.Empty(Animals("Stag"));
            Game.Do("wait 0.2");
            var stags = Animals("Stag");
            Assert.Equal(3, stags.Length);
            var points = GameObject.FindGameObjectsWithTag("WayPoints").Select(w => w.transform.position).ToList();
            Assert.All(stags, s => Assert.Contains(s.transform.position, points));
            Assert.Equal(3, stags.Select(s => s.transform.position).Distinct().Count());
            Assert.Equal(GameEnums.PageStates.State_Intro, GameEnums.CurrentPage_State);
            var intro = stags.Select(s => s.GetComponentInChildren<Camera>()).Single(c => c.enabled);
            Game.Do("wait 2");
            Assert.True(Mathf.DeltaAngle(0, intro.transform.parent.eulerAngles.y) < -1);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void LevelDataIsDownloadedWhenReachableAndTheBundledFileIsTheFallback()
        {
            var port = new System.Random().Next(20000, 40000);
            var xml = System.IO.File.ReadAllText(System.IO.Path.Combine(Resources.Folder, "Hunter3DLevels.xml")).Replace("Sheep=\"0\" Stag=\"3\"", "Sheep=\"0\" Stag=\"4\"");
            using var server = Game.Serve(port, xml);
            try
            {
                foreach (var (host, stags) in new[] { ($"http://127.0.0.1:{port}", 4), ($"http://127.0.0.1:{port + 1}", 3) })
                {
                    WWW.HostOverride = host;
                    Play(1, () => Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork);
                    Game.Do("wait 1.1");
                    Assert.Equal(stags, Animals("Stag").Length);
                }
            }
            finally { WWW.HostOverride = null; }
        }

        [Fact]
        public void IntroEndsOnATapOrByItselfAndTheGameCountsTheAnimalsAndTheTime()
        {
            Play(1);
            Game.Do("wait 1.5", "wait 8");
            Assert.Equal(GameEnums.PageStates.State_Ingame, GameEnums.CurrentPage_State);

            Play(1);
            ToGame();
            Assert.Equal(GameEnums.PageStates.State_Ingame, GameEnums.CurrentPage_State);
            Assert.True(Game.Find("shootBtn").activeInHierarchy);
            Assert.DoesNotContain(Animals("Stag"), s => s.GetComponentInChildren<Camera>().enabled);
            Assert.Equal(3, State.validAnimalsRemainingInGame);
            Game.Do("wait 2");
            Assert.InRange(State.timeLeft, 117.5f, 118.5f);
            Assert.Equal("Kill 2 Stag", Text("MissionObjective"));
        }

        [Fact]
        public void AnimalsIdleThenWalkBetweenWaypoints()
        {
            Play(1);
            ToGame();
            var stag = Animals("Stag")[0];
            var start = stag.transform.position;
            Assert.Equal("Idle", stag.GetComponent<Animation>().Current);
            Game.Do("wait 2.5");
            Assert.Equal("Walk", stag.GetComponent<Animation>().Current);
            Assert.Contains(stag.GetComponent<NavMeshAgent>().destination, GameObject.FindGameObjectsWithTag("WayPoints").Select(w => w.transform.position));
            Assert.NotEqual(start, stag.transform.position);
        }

        [Fact]
        public void AlertedAnimalsEscapeAndAreCountedOffUntilTheTargetsCannotBeReached()
        {
            Play(1);
            ToGame();
            GameEnums.alertAll = true;
            Game.Do("wait 0.2");
            Assert.Equal("Run", Animals("Stag")[0].GetComponent<Animation>().Current);
            StepUntil(() => State.validAnimalsRemainingInGame < 3, 30);
            Game.Do("wait 0.1");
            Assert.Equal(2, Animals("Stag").Length);
            Assert.Equal(GameEnums.PageStates.State_Ingame, GameEnums.CurrentPage_State);
            StepUntil(() => State.validAnimalsRemainingInGame < 2, 30);
            Game.Do("wait 0.1");
            Assert.Equal(GameEnums.PageStates.State_LevelFail, GameEnums.CurrentPage_State);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AnAlertedLionRoarsOnceBeforeItRuns()
        {
            Play(24);
            ToGame();
            Game.Do("wait 2.5");
            foreach (var lion in Animals("Lion")) lion.GetComponent<AnimalBehaviour>().lionRoarSound = Make.Clip("Roar");
            GameEnums.alertAll = true;
            Game.Do("wait 1.5");
            Assert.Equal(6, AudioSource.Played.Count(s => s == "Roar"));
            Assert.All(Animals("Lion"), l => Assert.Equal("Run", l.GetComponent<Animation>().Current));
        }

        [Fact]
        public void InAttackModeAnimalsRunAtThePlayerWhoDiesAndTheLevelFailsWithItsWarning()
        {
            Play(3);
            ToGame();
            GameEnums.alertAll = true;
            StepUntil(() => Animals("Wolf").Any(w => w.GetComponent<Animation>().Current == "Attack"), 20);
            var player = Game.Find("FPS_Player");
            Game.Do("wait 1.9");
            Assert.Equal(100, player.GetComponent<FPSPlayer>().hitPoints);
            Game.Do("wait 0.2");
            Assert.False(player.activeSelf);
            Assert.True(State.levelfail);
            Assert.Contains("PainBig", AudioSource.Played);
            Game.Do("wait 4");
            Assert.Equal(GameEnums.PageStates.State_LevelFail, GameEnums.CurrentPage_State);
            Assert.Equal("700", Text("Rewards_LF"));
            Assert.Null(Game.Find("warning"));
            Game.Do("wait 3");
            Assert.NotNull(Game.Find("warning"));
        }

        [Fact]
        public void WhenTimeRunsOutTheLevelFailsAndRetryGoesToTheLevelSelection()
        {
            Play(1);
            ToGame();
            State.timeLeft = 0.5f;
            Game.Do("wait 0.6");
            Assert.Equal(GameEnums.PageStates.State_LevelFail, GameEnums.CurrentPage_State);
            Assert.Equal("Kill 2 Stag", Text("TargetText_LF"));
            Assert.False(Game.Find("MissionObjective").GetComponent<GUIText>().enabled);
            Game.Do("wait 6.5");
            Assert.Equal("500", Text("Rewards_LF"));
            Assert.Null(Game.Find("warning"));
            Game.Do("click Retry_Btn_LF", "wait 1.1");
            Assert.Equal("LevelSelectionPage", Loading.levelName);
            Assert.Equal("Loading", Application.loadedLevelName);
        }

        [Fact]
        public void PauseStopsTheLevelUntilResumeAndHomeGoesToTheMenu()
        {
            Play(1);
            ToGame();
            Game.Do("click pauseBtn");
            Assert.Equal(GameEnums.PageStates.State_Pause, GameEnums.CurrentPage_State);
            Game.Do("wait 0.1");
            Assert.Equal("Kill 2 Stag", Text("TargetText_Pause"));
            var time = State.timeLeft;
            Game.Do("wait 3");
            Assert.Equal(time, State.timeLeft);
            Game.Do("click Resume_Btn_Pause");
            Assert.Equal(GameEnums.PageStates.State_Ingame, GameEnums.CurrentPage_State);
            Assert.True(Game.Find("MissionObjective").GetComponent<GUIText>().enabled);
            Game.Do("key Escape");
            Assert.Equal(GameEnums.PageStates.State_Pause, GameEnums.CurrentPage_State);
            Game.Do("click Home_Btn_Pause", "wait 1.1");
            Assert.Equal("MenuPage", Loading.levelName);
            Assert.Equal("Loading", Application.loadedLevelName);
        }

        [Fact]
        public void TheCameraPlaysTheMainMusicAndTheZoomMusicWhileNoAlertIsOn()
        {
            Play(1);
            ToGame();
            var music = Camera.main.GetComponent<AudioSource>();
            Assert.Equal("MainBg", music.clip.name);
            Game.Do("key Z");
            Assert.Equal("AfterZoomBg", music.clip.name);
            Game.Do("key Z");
            Assert.Equal("MainBg", music.clip.name);
            GameEnums.alertAll = true;
            Game.Do("key Z");
            Assert.Equal("MainBg", music.clip.name);
            Assert.True(music.isPlaying && music.loop);
        }

        [Fact]
        public void MoversMoveOnlyInGameAndWhileNoActionBulletFlies()
        {
            Play(1);
            var jeep = Game.Find("Jeep").transform;
            var platform = Game.Find("Platform").transform;
            Game.Do("wait 3");
            Assert.Equal(-30, jeep.position.x);
            Game.Do("click 640 400", "wait 1");
            Assert.InRange(jeep.position.x, -27.5f, -26.5f);
            GameEnums.ActionBulletInPlay = true;
            var at = (jeep.position, platform.position);
            Game.Do("wait 1");
            Assert.Equal(at, (jeep.position, platform.position));
        }
    }
}
