using UnityEngine;
using static Example.Scenes.LevelScene;

namespace Example
{
    /// <summary>
    /// The level scene's parts for bonus levels and help: the wolf spawner (wolf bonus levels 18, 48, 78) or the eagles
    /// (12, 42, 72 and 30, 60, 90), the BonusComplete page, the task panel on the HUD, the first-play tutorial (HelpPage with
    /// InGameHelp's background and the scope's zoom bar) on level 1 and the hint sequence (NewInGameHelp) on the others.
    /// </summary>
    public static class LevelExtras
    {
        public static void Add(int level, GameObject ui, GameObject hud)
        {
            // The level selection marks a bonus level (free mode keeps its own flag) and the Upgrade page starts it in game,
            // so no intro: a level started directly does the same.
            if (!GameEnums.IsFreeMode) GameEnums.isBonusLevel = level % 6 == 0;
            if (level % 6 == 0)
            {
                GameEnums.CurrentPage_State = GameEnums.PageStates.State_Ingame;
                hud.SetActive(true);
            }
            if (level % 30 == 18)
            {
                var wolf = Beast("Wolf", true);
                Make.Add<AnimalBehaviour_Wolf_BonusLev>(wolf);
                var spawner = Make.Obj("WolfInstantiater");
                spawner.transform.position = new Vector3(60, 0, 45);
                Make.Add<WolfInstantiater_BonusLev>(spawner, w => { w.Wolf = Engine.MarkAsset(wolf); w.escapePoint = GameObject.Find("EscapePoint1"); });
            }
            if (level % 30 == 12 || level % 30 == 0)
                for (int i = 0; i < 6; i++)
                {
                    var eagle = Beast("Eagle", false);
                    eagle.transform.position = new Vector3(-20 + 8 * i, 6 + i, 35 + 5 * (i % 3));
                    Make.Add<AnimalBehaviour_Eagle>(eagle, e => { e.flySpeed = 2; e.lifeTime = 20 + 8 * i; });
                }
            BonusPage(ui.transform.Find("BonusComplete").gameObject);

            var panel = Btn("TaskPanel", hud, 0.96f, 0.28f, 200, 160);
            Make.Add<TaskInGamePage>(panel.gameObject, t => { t.g_Btn_Arrow = Btn("Btn_Arrow", panel.gameObject, 0.96f, 0.28f, 48, 48).gameObject; typeof(TaskInGamePage).GetField("g_Arrow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(t, new[] { Make.Tex("ArrowOpen"), Make.Tex("ArrowClose") }); });

            if (level == 1) Tutorial(hud);
            else
            {
                string[] hints = { "Zoom", "Shoot", "GunChange" };
                var help = Make.Obj("InGameHelp", hud);
                Make.Add<NewInGameHelp>(help, h => h.buttonHelp = System.Array.ConvertAll(hints, (n) =>
                {
                    var hint = Btn(n, null, 0.62f, n == "Zoom" ? 0.4f : n == "Shoot" ? 0.1f : 0.7f, 256, 64).gameObject;
                    Make.Add<FadeMeOut>(hint, f => f.stayTime = 3);
                    return Engine.MarkAsset(hint);
                }));
            }
        }

        /// <summary>HelpPage over the HUD: its hints, the HUD buttons it hides, the dimming, and the zoom bar (collider Bar) that
        /// the scope sprite camera sees; InGameHelp dims the view behind it.</summary>
        static void Tutorial(GameObject hud)
        {
            // Full screen by its scale (the inset adds nothing), so that the hints under it keep the positions they are given.
            var help = Btn("HelpPage", hud, 0.5f, 0.5f, 0, 0).gameObject;
            help.transform.localScale = Vector3.one;
            Make.Add<InGameHelp>(help);
            var scope = GameObject.Find("ScopeSpriteCam");
            var bar = Make.Obj("Bar", scope);
            bar.layer = 13;
            bar.transform.localPosition = new Vector3(0.4f, 0, 1);
            Make.Box(bar, new Vector3(0.06f, 0.5f, 0.01f));
            GUITexture Hud(string name) => hud.transform.Find(name).GetComponent<GUITexture>();
            Make.Add<HelpPage>(help, h =>
            {
                h.useTheArrows = Btn("UseTheArrows", help, 0.3f, 0.3f, 400, 80);
                h.drag = Btn("Drag", help, 0.3f, 0.5f, 400, 80);
                h.tapToZoom = Btn("TapToZoom", help, 0.55f, 0.4f, 300, 80);
                h.slideTheHandle = Btn("SlideTheHandle", help, 0.4f, 0.6f, 300, 80);
                h.tapToShoot = Btn("TapToShoot", help, 0.55f, 0.1f, 300, 80);
                h.LeftArr_Glow = Btn("LeftArr_Glow", help, 0.02f, 0.06f, 128, 128);
                h.RightArr_Glow = Btn("RightArr_Glow", help, 0.14f, 0.06f, 128, 128);
                h.Hand = Btn("Hand", help, 0.5f, 0.5f, 96, 96);
                h.zoom_Glow = Btn("Zoom_Glow", help, 0.86f, 0.36f, 128, 128);
                h.shoot_Glow = Btn("Shoot_Glow", help, 0.86f, 0.06f, 128, 128);
                h.blackScreen = Make.Add<SpriteRenderer>(Make.Obj("BlackScreen", help));
                h.slide_Glow = Make.Add<SpriteRenderer>(Make.Obj("Slide_Glow", bar, active: false));
                h.slide_Glow.gameObject.layer = bar.layer;
                h.leftArrow = Hud("LeftArrow");
                h.rightArrow = Hud("RightArrow");
                h.zoom = Hud("zoomBtn");
                h.shoot = Hud("shootBtn");
                h.gunChange = Hud("gunBtn");
            });
        }

        /// <summary>The BonusComplete page: its lines, buttons, score effect anchors, level-up popup and level bar.</summary>
        static void BonusPage(GameObject page)
        {
            ResultLines(page, "_BC");
            var popup = Make.Obj("levelUpPopUp", page);
            Make.Add<BonusCompletePage>(page, p =>
            {
                p.scoreEffects = Engine.MarkAsset(Make.Obj("ScoreEffect"));
                p.totalScoreEffect = Engine.MarkAsset(Make.Obj("TotalScoreEffect"));
                p.levelUpPopUp = popup;
                p.blackBg = Btn("blackBg", page, 0, 0, 1280, 800).gameObject;
                p.closeBtn = Btn("closeBtn", page, 0.7f, 0.7f, 64, 64);
                p.levelUpGold = Make.GuiText("levelUpGold", "", 0.45f, 0.55f, popup);
                p.levelUpCash = Make.GuiText("levelUpCash", "", 0.45f, 0.45f, popup);
                p.smallScoresSound = Make.Clip("SmallScore");
                p.totalSound = Make.Clip("TotalScore");
            });
        }

        /// <summary>A bonus animal: animation, the Head and Body (and a wolf's Legs) colliders on layer Animal; a wolf also runs on
        /// an agent and shows a health bar.</summary>
        static GameObject Beast(string name, bool wolf)
        {
            var a = Make.Obj(name);
            Make.Add<Animation>(a);
            if (wolf)
            {
                Make.Add<NavMeshAgent>(a);
                Make.Add<AnimalHealthBarHandler>(a, h => { h.healthbarBack = Make.GuiTexture("HealthBarBack", 0, 0, 100, 12, a); h.healthbarFront = Make.GuiTexture("HealthBarFront", 0, 0, 100, 12, a); });
            }
            string[] parts = { "Head", "Body", "Legs" };
            for (int i = 0; i < (wolf ? 3 : 2); i++)
            {
                var part = Make.Obj(parts[i], a);
                part.layer = 9;
                part.transform.localPosition = new Vector3(0, wolf ? 1.8f - 0.6f * i : 0, wolf ? 1 - i : 0.9f - 0.9f * i);
                Make.Box(part, wolf ? new Vector3(0.8f, 0.6f, 1.2f) : new Vector3(2 - 1.5f * (1 - i), 0.5f + 0.5f * i, 0.6f));
            }
            return a;
        }

    }
}
