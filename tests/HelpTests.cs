using UnityEngine;
using Xunit;
using static Tests.LevelTests;

namespace Tests
{
    /// <summary>First-play help: the tutorial on level 1, the hint sequence on the other levels, and the HUD's task panel.</summary>
    public class HelpTests
    {
        static bool Active(string name) => Game.Find(name) != null;
        static bool Shown => PlayerPrefs.HasKey(GameEnums.ShownGameHelp);

        [Fact]
        public void TheTutorialHidesTheHudWalksThroughFiveStepsThenSavesAndGivesTheHudBack()
        {
            Game.Start("Level1");
            ToGame();
            Assert.True(Active("UseTheArrows") && Active("LeftArrow") && GameEnums.IsInHelp);
            Assert.False(Active("zoomBtn") || Active("shootBtn") || Active("gunBtn"));
            Game.Do("click 640 400"); // only the step's own control goes on
            Assert.True(Active("UseTheArrows"));
            Game.Do("click LeftArrow");
            Assert.True(Active("Drag") && !Active("UseTheArrows"));
            Game.Do("drag 500 400 700 400");
            Assert.True(Active("TapToZoom") && Active("zoomBtn"));
            Game.Do("click zoomBtn");
            Assert.True(Active("SlideTheHandle"));
            Game.Do("click Bar");
            Assert.True(Active("TapToShoot") && Active("shootBtn"));
            Assert.Equal(1, Controller.Instance.isInHelp);
            Assert.False(Shown);
            Game.Do("click shootBtn");
            Assert.False(Active("TapToShoot") || GameEnums.IsInHelp);
            Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.ShownGameHelp));
            Assert.Equal(0, Controller.Instance.isInHelp);

            Play(1);
            ToGame();
            Assert.True(Active("gunBtn") && Active("shootBtn"));
            Assert.False(Active("UseTheArrows") || GameEnums.IsInHelp);
            Assert.False(Game.Find("HelpPage").GetComponent<GUITexture>().enabled);
        }

        [Fact]
        public void AHiddenHudButtonTakesNoTap()
        {
            Game.Start("Level1");
            ToGame();
            Game.Do("click 1165 688"); // where the hidden shootBtn sits
            Assert.DoesNotContain("Shot", AudioSource.Played);
        }

        [Fact]
        public void HintsFollowOneAnotherFadingByTimeOrOnATapAndTheHelpIsMarkedShown()
        {
            Game.Start("Level2");
            ToGame();
            Assert.True(Active("Zoom(Clone)"));
            Game.Do("wait 3.8");
            Assert.False(Active("Zoom(Clone)"));
            Assert.True(Active("Shoot(Clone)") && !Shown);
            Game.Do("wait 3.8");
            Assert.True(Active("GunChange(Clone)"));
            Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.ShownGameHelp)); // once the last one is out

            var hint = (GameObject)Object.Instantiate(Game.Find("InGameHelp").GetComponent<NewInGameHelp>().buttonHelp[0]);
            hint.GetComponent<FadeMeOut>().clickable = true;
            Game.Do("wait 5", "click gunBtn", "wait 1");
            Assert.True(hint);
            Game.Do("click zoomBtn", "wait 1");
            Assert.False(hint);

            // On level 1 InGameHelp dims the view behind the tutorial, marks the help shown after 2 s and fades after 5 s.
            Game.Start("Level1");
            ToGame();
            var bg = Game.Find("HelpPage").GetComponent<GUITexture>();
            Assert.True(bg.enabled);
            Game.Do("wait 1.8");
            Assert.False(Shown);
            Game.Do("wait 0.2");
            Assert.True(Shown && Active("UseTheArrows"));
            Game.Do("wait 4");
            Assert.True(bg.color.a < 0.49f);
        }

        [Fact]
        public void TheTaskPanelArrowSlidesThePanelOpenAndShutIgnoringTapsWhileItMoves()
        {
            Play(2);
            ToGame();
            var panel = Game.Find("TaskPanel").transform;
            var arrow = Game.Find("Btn_Arrow").GetComponent<GUITexture>();
            var closed = arrow.texture;
            Game.Do("click Btn_Arrow", "click Btn_Arrow");
            Assert.Same(closed, arrow.texture);
            Game.Do("wait 0.6");
            Assert.Equal(0.88f, panel.position.x, 3);
            Assert.Equal("ArrowClose", arrow.texture.name);
            Game.Do("click Btn_Arrow", "wait 0.7");
            Assert.Equal(0.96f, panel.position.x, 3);
            Assert.Equal("ArrowOpen", arrow.texture.name);
        }
    }
}
