/*
 * Registers Build under the scene name "LevelSelectionPage". Build creates the camera first, then
 * the root holding LevelSelectionPage and XMLLoader, then the popup and button GUITextures placed
 * by viewport coordinates, and then the empty text fields. After that it wires the camera mover
 * through private fields, lays out 100 level objects, and fills the page's fields and arrays. It
 * finishes with the shared energy and level bars.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// The level selection map: Level_1..Level_100 buttons (sprite + 2D collider, each with its LevN animal sprite) seen by
    /// the orthographic "Main Camera" that CameraMoverHandler drags, the mission popup parts, bank texts, store/back/free-mode
    /// buttons, the bird waypoints, the energy and level bars, and the music (LevelController).
    /// </summary>
    public static class LevelSelectionScene
    {
        public static void Register() => Engine.RegisterScene("LevelSelectionPage", Build);

        static void Build()
        {
            var cam = Make.Camera("Main Camera", new Vector3(0, 0, -10), main: true);
            cam.orthographic = true;

            // Its GUITextures are moved to inset origin 0 by LevelSelectionPage, so each sits at its viewport position.
            var root = Make.Obj("LevelSelectionPage");
            var page = Make.Add<LevelSelectionPage>(root);
            Make.Add<XMLLoader>(root);
            var music = Make.Obj("LevelController");
            Make.Add<AudioSource>(music, a => a.clip = Make.Clip("LevelSelectionBg"));
            Make.Add<LevelController>(music);
            GUITexture Ui(string name, float vx, float vy, float w, float h) => MenuScene.Btn(name, root, vx, vy, w, h);
            Ui("blackBg", 0, 0, 1280, 800);
            Ui("PopUp", 0.25f, 0.2f, 640, 480);
            Ui("targetUI", 0.3f, 0.42f, 200, 200);
            Ui("RecommendedGearGunImage", 0.6f, 0.42f, 100, 50);
            Ui("Play_Btn", 0.55f, 0.22f, 200, 80);
            Ui("closeBtn", 0.72f, 0.7f, 60, 60);
            // GameObject.Find only returns objects that already exist and are active, so the Ui
            // calls above must run before this line.
            foreach (var part in new[] { "targetUI", "blackBg", "PopUp", "Play_Btn", "closeBtn" }) Make.Add<MoveUIBase>(GameObject.Find(part));
            var buttons = new[] { Ui("Back_Btn", 0.01f, 0.8f, 100, 64), Ui("Store_Btn_Menu", 0.85f, 0.8f, 150, 64), Ui("FreeMode_Btn_Menu", 0.85f, 0.02f, 150, 80) };
            var swipe = Ui("MapArea", 0, 0.12f, 1280, 560);
            // Alpha 0 hides MapArea on screen. The same texture is still handed to the camera
            // mover below as RectContains.
            swipe.color = new Color(0.5f, 0.5f, 0.5f, 0);
            var popup = Ui("FreeModePopup", 0.3f, 0.4f, 500, 200);
            popup.color = new Color(0.5f, 0.5f, 0.5f, 0);
            Make.GuiText("LevelObjectiveText", "", 0.3f, 0.62f);
            Make.GuiText("MissionText", "", 0.42f, 0.75f);
            Make.GuiText("RewardText", "", 0.45f, 0.35f);
            Make.GuiText("Coins_Text", "", 0.65f, 0.95f);
            Make.GuiText("Gold_Text", "", 0.8f, 0.95f);
            Make.GuiText("FreeModeCountdwn", "", 0.87f, 0.06f);

            var mover = Make.Add<CameraMoverHandler>(cam.gameObject);
            // Set reaches private instance fields by reflection. If a field is renamed or made
            // public, GetField returns null and SetValue throws.
            Set(mover, "RectContains", swipe); Set(mover, "speed", 80f); Set(mover, "minX", 0); Set(mover, "maxX", 106);

            // The map: levels zigzag along x, 1.2 units apart.
            for (int i = 1; i <= 100; i++)
            {
                var level = Make.Obj("Level_" + i);
                // Level i sits at x = -6 + (i - 1) * 1.2. Even levels sit up at y 1 and odd ones
                // down at y -1. For example, Level_1 is at (-6, -1), Level_2 at (-4.8, 1) and
                // Level_100 at (112.8, 1).
                level.transform.position = new Vector3(-6 + (i - 1) * 1.2f, i % 2 == 0 ? 1 : -1, 0);
                Make.Add<SpriteRenderer>(level);
                Make.Add<BoxCollider2D>(level);
                // Each level gets a child named LevN whose renderer starts disabled.
                Make.Add<SpriteRenderer>(Make.Obj("Lev" + i, level), r => r.enabled = false);
            }
            page.camera2d = cam;
            page.selectedBtnGlow = Make.Obj("SelectedBtnGlow");
            Make.Add<SpriteRenderer>(page.selectedBtnGlow);
            page.freeModePopup = popup.gameObject;
            page.energyBarAnim = Make.Obj("EnergyBarAnim", active: false);
            // These loops write straight into the page's arrays. LevelSelectionPage must already
            // allocate them with at least 10, 11 and 12 slots, or these lines throw.
            for (int i = 0; i < 10; i++) page.animalSprites[i] = new Sprite { name = "AnimalSprite" + i };
            for (int i = 0; i < 11; i++) page.targetUIs[i] = Make.Tex("TargetUI" + i);
            for (int i = 0; i < 12; i++)
            {
                page.birdPos[i] = Make.Obj("birdPos" + (i + 1));
                // Waypoints run 10 units apart from x -8 to x 102. Their height alternates between
                // 3.5 and 4.5.
                page.birdPos[i].transform.position = new Vector3(-8 + i * 10, i % 2 == 0 ? 3.5f : 4.5f, 0);
            }
            // The two eagles start at (4, 4) and (8, 4).
            for (int i = 1; i <= 2; i++) Make.Add<EagleMovement>(Make.Add<SpriteRenderer>(Make.Obj("Eagle" + i)).gameObject).transform.position = new Vector3(i * 4, 4, 0);
            // The Back, Store and FreeMode buttons become the ones the energy popup hides,
            // together with the plus button.
            MenuScene.Bars(root, buttons.Select(b => b.gameObject).ToArray());
        }

        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
