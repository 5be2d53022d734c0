using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static Tests.LevelTests;

namespace Tests
{
    /// <summary>Bonus levels (wolves, eagles, zebras), their end on the BonusComplete page, and free mode.</summary>
    public class BonusTests
    {
        static GameStateHandler State => GameStateHandler.SharedInstance;
        static string Text(string name) => Game.Find(name).GetComponent<GUIText>().text;
        static bool Active(string name) => Game.Find(name) != null;

        /// <summary>A bonus level starts in game at once, so the level data is loaded first, as the menu does.</summary>
        static void Play(int level, System.Action prepare = null) =>
            LevelTests.Play(level, () => { Engine.Build(() => new GameObject("XMLLoader").AddComponent<XMLLoader>()); Engine.Step(); prepare?.Invoke(); });

        /// <summary>Drags the moving part a little ahead of the crosshair, waits till it crosses it, shoots and waits for the kill.</summary>
        static void Shoot(GameObject animal, string part)
        {
            var col = animal.transform.Find(part).GetComponent<Collider>();
            Vector3 At() => Camera.main.WorldToScreenPoint(col.bounds.center);
            Vector3 c = new Vector3(640, 400), aim = c;
            for (int i = 0; i < 3; i++)
            {
                var at = At();
                Host.Drag(at.x, 800 - at.y, aim.x, 800 - aim.y, 1);
                aim = c - 2 * (At() - aim);
            }
            for (int i = 0; i < 30 && !(Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out var hit) && hit.collider == col); i++) Engine.Step();
            Game.Do("click shootBtn");
            for (int i = 0; i < 300 && State.NoOfTargetAnimalsKilled == 0; i++) Engine.Step();
        }

        [Fact]
        public void BonusLevelsStartInGameWithWolvesFromTheSpawnerEaglesFromTheSceneAndZebrasFromTheData()
        {
            Play(18);
            Assert.Equal(GameEnums.PageStates.State_Ingame, GameEnums.CurrentPage_State);
            Assert.True(Active("shootBtn"));
            Game.Do("wait 1.1");
            var wolf = Animals("Wolf(Clone)").Single();
            Assert.Equal(8, wolf.GetComponent<NavMeshAgent>().speed);
            Assert.Equal(Game.Find("EscapePoint1").transform.position, wolf.GetComponent<NavMeshAgent>().destination);
            float t = Time.time;
            while (Animals("Wolf(Clone)").Length < 2) Engine.Step();
            Assert.InRange(Time.time - t, 7.9f, 14.1f); // the spawner's interval
            while (wolf) Engine.Step();
            Assert.InRange(Time.time, 17, 18.5f); // removed on arrival, 132 units at 8 a second

            Play(12);
            var eagles = Animals("Eagle");
            var from = eagles.Select(e => e.transform.position).ToArray();
            Game.Do("wait 3");
            Assert.All(eagles.Select((e, i) => (e.transform.position, from[i])), p => Assert.True(p.Item1.y > p.Item2.y + 1 && (p.Item1 - p.Item2).magnitude > 6));
            Game.Do("wait 17.1");
            Assert.Equal(5, Animals("Eagle").Length); // the first lives 20 s

            Play(6);
            Game.Do("wait 1.1");
            var zebras = Animals("Zebra");
            Assert.Equal(6, zebras.Length);
            Assert.DoesNotContain(zebras, z => z.GetComponentInChildren<Camera>().enabled);
            Assert.Equal(GameEnums.PageStates.State_Ingame, GameEnums.CurrentPage_State);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void EveryBonusKillCountsWithItsShotTypeAndAShotEagleFallsAndGoes()
        {
            Play(12);
            var eagle = Animals("Eagle")[2];
            Shoot(eagle, "Body");
            Assert.Equal(1, State.NoOfTargetAnimalsKilled);
            Assert.Equal("Body Shot", Game.Find("ShotType").GetComponent<PointController>().typeOfShot);
            float y = eagle.transform.position.y;
            Game.Do("wait 1");
            Assert.True(eagle.transform.position.y < y - 3);
            Game.Do("wait 1.1");
            Assert.False(eagle);

            Play(18);
            Game.Do("wait 8");
            Shoot(Animals("Wolf(Clone)")[0], "Head");
            Assert.Equal(1, State.NoOfTargetAnimalsKilled);
            Assert.Equal("Head Shot", Game.Find("ShotType").GetComponent<PointController>().typeOfShot);

            // Zebras keep their own script, but a bonus level wants no shot type and ends only when its time is up.
            Play(6);
            Game.Do("wait 1.2");
            Shoot(Animals("Zebra")[0], "Legs");
            Assert.Equal(1, State.NoOfTargetAnimalsKilled);
            Game.Do("wait 30");
            Assert.Equal(GameEnums.PageStates.State_Ingame, GameEnums.CurrentPage_State);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TimeUpOpensBonusCompleteWhichCountsTheRewardAndKillsAndGoesOnToLevelSelection()
        {
            Play(12, () => PlayerPrefs.SetInt(GameEnums.LevelsUnlocked, 12));
            Shoot(Animals("Eagle")[2], "Body");
            while (GameEnums.CurrentPage_State == GameEnums.PageStates.State_Ingame) Engine.Step();
            Assert.Equal(GameEnums.PageStates.State_BonusComplete, GameEnums.CurrentPage_State);
            Assert.InRange(Time.time, 60, 60.2f);
            Game.Do("wait 8");
            Assert.EndsWith(" 1700", Text("Rewards_BC")); // 12 x 100 and 500 for the eagle
            Assert.EndsWith(" 1700", Text("Total_BC"));
            Assert.Equal(1700, PlayerPrefs.GetInt(GameEnums.moneyInTheBank));
            Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.totalBirdsKilled));
            Assert.Equal(2, PlayerPrefs.GetInt("levelBarCount"));
            Assert.False(Active("levelUpPopUp"));
            Game.Do("click NextLevel_Btn_BC", "wait 5");
            Assert.Equal("LevelSelectionPage", Application.loadedLevelName);
            Assert.Equal(13, PlayerPrefs.GetInt(GameEnums.LevelsUnlocked));

            // Levels 1, 4, 7, ... show the level-up popup, and Next on level 4 offers the gun upgrade.
            Play(12);
            GameEnums.CurrentLevelNo = 4;
            Game.Do("wait 0.1");
            State.timeLeft = 0.1f;
            Game.Do("wait 8");
            Assert.True(Active("levelUpPopUp"));
            Assert.Equal(PlayerPrefs.GetInt(GameEnums.goldInTheBank).ToString(), Text("levelUpGold"));
            Game.Do("click closeBtn");
            Assert.False(Active("levelUpPopUp") || Active("closeBtn"));
            Game.Do("click NextLevel_Btn_BC");
            Assert.Equal(GameEnums.PageStates.State_GunUpgradePopup, GameEnums.CurrentPage_State);
        }

        [Fact]
        public void FreeModePlaysItsLevelAsABonusLevelThatOpensNoLevel()
        {
            Game.Start("LevelSelectionPage", _ => { PlayerPrefs.SetInt(GameEnums.LevelsUnlocked, 2); PlayerPrefs.SetInt(GameEnums.ShownGameHelp, 1); });
            Game.Do("click FreeMode_Btn_Menu", "wait 4");
            Assert.Equal("Level" + GameEnums.CurrentLevelNo, Application.loadedLevelName);
            Assert.False(GameEnums.isBonusLevel);
            Game.Do("wait 1.2");
            Assert.Equal(GameEnums.PageStates.State_Ingame, GameEnums.CurrentPage_State);
            Assert.True(Active("shootBtn"));
            State.timeLeft = 0.1f;
            Game.Do("wait 0.2");
            Assert.Equal(GameEnums.PageStates.State_BonusComplete, GameEnums.CurrentPage_State);
            Game.Do("wait 8", "click NextLevel_Btn_BC", "wait 5");
            Assert.Equal("LevelSelectionPage", Application.loadedLevelName);
            Assert.Equal(2, PlayerPrefs.GetInt(GameEnums.LevelsUnlocked));
        }
    }
}
