/*
 * Builds a level scene for each level number from 1 to 100. The build registers the animal, bullet
 * and action-camera prefabs first, then places the loaders, points, ground, player, cameras and
 * the pages under UIPages. The bonus and help parts come from LevelExtras and the smaller parts
 * from LevelOdds. These two run last because they look up objects built earlier, such as
 * EscapePoint1, ScopeSpriteCam, CrossHair, FPS_Weapons and LevelComplete's popup. Every button and
 * text is a GUITexture or GUIText placed at a viewport point.
 */
using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// Level1..Level100 (one scene; the level number comes from the name): the level data and animal loader, waypoints
    /// and escape points in front of the player, the FPS player, camera (bullet, scope, weapon and action cameras) and
    /// weapons, the crosshair, the pages under UIPages (HUD, pause, results, gun upgrade popup), the movers, and the
    /// prefabs the level instantiates (the ten animals, the bullets, the blood, the fades and the score effects).
    /// </summary>
    public static class LevelScene
    {
        /// <summary>
        /// Each name here becomes a prefab registered as "Animals/" plus the name, for example
        /// "Animals/LION".
        /// </summary>
        static readonly string[] animals = { "ELEPHANT", "BEAR", "FOX", "GOAT", "LION", "ANKYLOSAUROUS", "SHEEP", "STAG", "WOLF", "ZEBRA" };

        public static void Register()
        {
            for (int i = 1; i <= 100; i++)
            {
                // The copy gives each lambda its own value. The for variable is shared across
                // iterations, so every builder would otherwise see 101.
                int level = i;
                Engine.RegisterScene("Level" + level, () => Build(level));
            }
        }

        static void Build(int level)
        {
            // The level selection and the Upgrade page set these before they load a level; started directly (host or test),
            // the level takes its number from its name and the damage the Upgrade page gives a gun on level 1.
            GameEnums.CurrentLevelNo = level;
            // Only a zero value is replaced, so a damage already chosen on the Upgrade page is
            // kept.
            if (GameEnums.damageForSelectedGun == 0) GameEnums.damageForSelectedGun = 100;

            // The prefabs are registered again on every build, inside the scene being built.
            foreach (var kind in animals) Engine.RegisterPrefab("Animals/" + kind, Animal(kind));
            var blood = Prefab("Blood");
            var bullet = Shot("Bullet", out var trail1, out var trail2);
            Make.Add<Bullet>(bullet, b => { b.t1 = trail1; b.t2 = trail2; b.speed = 8; b.nDistance = 5; });
            // Bullet2 has the same shape as Bullet but half the speed, 4 against 8.
            Make.Add<Bullet2>(Shot("Bullet2", out var trail3, out var trail4), b => { b.t1 = trail3; b.t2 = trail4; b.speed = 4; b.nDistance = 5; });
            var rig = Make.Obj("ActionCamEffect2");
            var cam2 = ChildCamera("ActionCam2", rig, 3);
            Make.Add<MotionBlur>(cam2.gameObject);
            ChildCamera("ActionCam2Fx", cam2.gameObject, 3);
            Make.Add<CameraRotateRoundBulletEffect2>(cam2.gameObject, c => c.blood = blood);
            // The whole rig is registered, including the action camera with its effect child and
            // the bullet-orbit script that knows the blood prefab.
            Engine.RegisterPrefab("ActionCamEffect2", rig);

            var loader = Make.Obj("XMLLoader");
            Make.Add<XMLLoader>(loader);
            Make.Add<AnimalLoader>(Make.Obj("AnimalLoader", loader));
            // Lays out a 4 by 4 grid 8 apart, with x from -12 to 12 and z from 28 to 52 in front
            // of the player. For example, i = 5 gives (-4, 0, 36).
            for (int i = 0; i < 16; i++) Point("WayPoint" + i, "WayPoints", new Vector3(-12 + 8 * (i % 4), 0, 28 + 8 * (i / 4)));
            Point("EscapePoint1", "EscapePoints", new Vector3(-70, 0, 70));
            Point("EscapePoint2", "EscapePoints", new Vector3(70, 0, 70));
            var ground = Make.Obj("Ground");
            ground.transform.position = new Vector3(0, -0.5f, 0);
            // Centred at y -0.5 and 1 high, so the ground's top surface sits at y 0 under the
            // animals and points.
            Make.Box(ground, new Vector3(400, 1, 400));

            var weapons = Make.Obj("FPS_Weapons");
            var gun = Make.Obj("Sniper", weapons);
            Make.Add<WeaponBehavior>(gun);
            // The sniper is the scene's first weapon. LevelOdds appends the others after it.
            Make.Add<PlayerWeapons>(weapons, w => w.weaponOrder = new[] { gun });
            var player = Make.Obj("FPS_Player");
            player.tag = "Player";
            Make.Add<AudioSource>(player);
            Make.Add<FPSRigidBodyWalker>(player);
            Make.Add<Ironsights>(player);
            Make.Add<FPSPlayer>(player, p =>
            {
                p.weaponObj = weapons;
                p.painFadeObj = Prefab("PainFade", typeof(PainFade));
                p.levelLoadFadeObj = Prefab("LevelLoadFade", typeof(LevelLoadFade));
                p.zoom = KeyCode.Z;
                p.zoomSound = Make.Clip("Zoom");
                p.painLittle = Make.Clip("PainLittle");
                p.painBig = Make.Clip("PainBig");
                p.die = Make.Clip("Die");
            });

            // Eye height is 1.7. The MainCamera tag makes this the camera that Camera.main
            // returns.
            var cam = Make.Camera("FPS_Camera", new Vector3(0, 1.7f, 0), main: true).gameObject;
            Make.Add<AudioSource>(cam);
            Make.Add<SoundHandlerMainCamera>(cam, s => { s.mainBgSound = Make.Clip("MainBg"); s.afterZoomBgSound = Make.Clip("AfterZoomBg"); s.alertBgSound = Make.Clip("AlertBg"); });
            Make.Add<PointController>(Make.Obj("ShotType", cam, active: false), p => p.style = new GUIStyle());
            var bulletPos = Make.Obj("BulletPos", cam);
            bulletPos.tag = "BulletPos";
            bulletPos.transform.localPosition = new Vector3(0, -0.2f, 1);
            // Each child camera starts at its parent's position. Depth orders the drawing: weapon
            // 1, scope 2, action 3, with the intro cameras at 4.
            ChildCamera("Weapon Camera", cam, 1).cullingMask = 1 << 10;
            // The scope cameras render only layer 13 and start disabled. The tutorial's zoom bar
            // is put on layer 13 so that the scope sprite camera sees it.
            ChildCamera("ScopeCamera", cam, 2, false).cullingMask = 1 << 13;
            ChildCamera("ScopeSpriteCam", cam, 2, false).cullingMask = 1 << 13;
            var action = ChildCamera("ActionCam", cam, 3, false).gameObject;
            action.tag = "ActionCam";
            Make.Add<MotionBlur>(action);
            ChildCamera("ActionCamFx", action, 3, false);
            Make.Add<CameraRotateRoundBullet>(action, c => { c.blood = blood; c.enabled = false; });
            // A centred inset of -32 to 32 puts the middle of the crosshair on the screen's
            // centre. Btn's default inset would put its lower left corner there instead.
            Btn("CrossHair", null, 0.5f, 0.5f, 64, 64).pixelInset = new Rect(-32, -32, 64, 64);
            Make.Add<GameStateHandler>(Make.Obj("GameStateHandler"));
            Make.GuiText("MissionObjective", "", 0.5f, 0.9f);

            var ui = Make.Obj("UIPages");
            Make.Add<AudioSource>(ui);
            Make.Add<InputHandlerForUIPages_Ingame>(ui);

            // The HUD starts inactive. LevelExtras switches it on at once on bonus levels, which
            // skip the intro.
            var hud = Make.Obj("Ingame", ui, active: false);
            Make.Add<Controller>(hud, c => { c.bullet = bullet; c.shotSound = Make.Clip("Shot"); });
            Btn("pauseBtn", hud, 0.02f, 0.86f, 96, 96);
            Btn("zoomBtn", hud, 0.86f, 0.36f);
            Btn("shootBtn", hud, 0.86f, 0.06f);
            Btn("gunBtn", hud, 0.86f, 0.66f);
            Btn("LeftArrow", hud, 0.02f, 0.06f);
            Btn("RightArrow", hud, 0.14f, 0.06f);
            Make.GuiText("Status_Text", "", 0.4f, 0.97f, hud);

            var pause = Make.Obj("Pause", ui, active: false);
            Make.Add<PausePage>(pause);
            Make.GuiText("TargetText_Pause", "", 0.35f, 0.7f, pause);
            Btn("Home_Btn_Pause", pause, 0.3f, 0.3f);
            Btn("Resume_Btn_Pause", pause, 0.45f, 0.3f);
            Btn("Quit_Btn_Pause", pause, 0.6f, 0.3f);

            var complete = Make.Obj("LevelComplete", ui, active: false);
            var popup = Make.Obj("levelUpPopUp", complete);
            Make.Add<LevelCompletePage>(complete, p =>
            {
                p.scoreEffects = Prefab("ScoreEffect");
                p.totalScoreEffect = Prefab("TotalScoreEffect");
                p.levelUpPopUp = popup;
                p.blackBg = Btn("blackBg", complete, 0, 0, 1280, 800).gameObject;
                p.closeBtn = Btn("closeBtn", complete, 0.7f, 0.7f, 64, 64);
                p.levelUpGold = Make.GuiText("levelUpGold", "", 0.45f, 0.55f, popup);
                p.levelUpCash = Make.GuiText("levelUpCash", "", 0.45f, 0.45f, popup);
                p.smallScoresSound = Make.Clip("SmallScore");
                p.totalSound = Make.Clip("TotalScore");
            });
            // Adds the score lines, anchors, buttons and level bar under the page after its script
            // is set up.
            ResultLines(complete, "_LC");

            var fail = Make.Obj("LevelFail", ui, active: false);
            var warning = Make.Obj("warningPopUp", fail);
            Make.GuiText("warning", "", 0.3f, 0.35f, warning);
            Make.Add<LevelFailPage>(fail, p => p.warningPopUp = warning);
            Make.GuiText("Rewards_LF", "", 0.45f, 0.5f, fail);
            Make.GuiText("TargetText_LF", "", 0.35f, 0.7f, fail);
            Btn("Retry_Btn_LF", fail, 0.45f, 0.1f, 192, 96);

            // These pages start empty and inactive. LevelExtras finds BonusComplete by name and
            // fills it.
            Make.Obj("BonusComplete", ui, active: false);
            Make.Obj("Help", ui, active: false);
            var upgrade = Make.Obj("GunUpgradePopup", ui, active: false);
            Btn("Yes_Btn_GU", upgrade, 0.35f, 0.3f);
            Btn("No_Btn_GU", upgrade, 0.55f, 0.3f);

            var jeep = Make.Obj("Jeep");
            jeep.transform.position = new Vector3(-30, 0, 20);
            // The Jeep's stop point is a plain point tagged Untagged, so it is not among the
            // WayPoints or EscapePoints.
            Make.Add<Jeep>(jeep, j => { j.speed = 3; j.waypoint = Point("JeepStop", "Untagged", new Vector3(30, 0, 20)).transform; });
            var platform = Make.Obj("Platform");
            platform.transform.position = new Vector3(0, 5, 90);
            Make.Add<PlatformMover>(platform);
            // These run after everything above because they find objects by name that must already
            // exist.
            LevelExtras.Add(level, ui, hud);
            LevelOdds.Add(ui, hud, blood);
        }

        /// <summary>An animal as its prefab holds it: the behaviour, agent, animation and sound, the panning intro camera,
        /// the health bar and the Head, Body and Legs colliders (layer Animal) shots tell apart.</summary>
        static GameObject Animal(string kind)
        {
            var a = Make.Obj(kind);
            Make.Add<NavMeshAgent>(a);
            // The animation loops, so an animal's clip repeats until its behaviour changes it.
            Make.Add<Animation>(a, m => m.wrapMode = WrapMode.Loop);
            Make.Add<AudioSource>(a);
            Make.Add<AnimalBehaviour>(a, b => { b.wolfHowl = kind == "WOLF"; b.lionRoar = kind == "LION"; });
            var pivot = Make.Obj("IntroPivot", a);
            pivot.transform.localPosition = new Vector3(0, 1.5f, 0);
            // The intro camera sits 8 behind and 2 above a pivot 1.5 up, so it looks at the animal
            // from about 3.5 high. It starts disabled.
            ChildCamera("IntroCamera", pivot, 4, false).transform.localPosition = new Vector3(0, 2, -8);
            Make.Add<CameraPannAroundAnimal>(pivot);
            Make.Add<AnimalHealthBarHandler>(a, h => { h.healthbarBack = Make.GuiTexture("HealthBarBack", 0, 0, 100, 12, a); h.healthbarFront = Make.GuiTexture("HealthBarFront", 0, 0, 100, 12, a); });
            // The Head, Body and Legs boxes stack up the animal: legs 0 to 0.9, body 0.9 to 1.9,
            // and the head forward at 1.3 around y 2.2.
            Part(a, "Head", new Vector3(0, 2.2f, 1.3f), new Vector3(0.6f, 0.6f, 0.6f));
            Part(a, "Body", new Vector3(0, 1.4f, 0), new Vector3(1, 1, 2));
            Part(a, "Legs", new Vector3(0, 0.45f, 0), new Vector3(1, 0.9f, 2));
            return a;
        }

        static void Part(GameObject animal, string name, Vector3 at, Vector3 size)
        {
            var part = Make.Obj(name, animal);
            // Layer 9 is the layer every hit part is put on, in both LevelScene and LevelExtras.
            part.layer = 9;
            part.transform.localPosition = at;
            Make.Box(part, size);
        }

        /// <summary>A bullet prefab (for Resources.Load by name) with its two trails.</summary>
        static GameObject Shot(string name, out TrailRenderer t1, out TrailRenderer t2)
        {
            var b = Make.Obj(name);
            t1 = Make.Add<TrailRenderer>(Make.Obj("Trail1", b));
            t2 = Make.Add<TrailRenderer>(Make.Obj("Trail2", b));
            // Unlike Prefab, this registers the object under its name, so the bullet can be loaded
            // by that name.
            Engine.RegisterPrefab(name, b);
            return b;
        }

        /// <summary>
        /// Marks the object as an asset without registering a name for it. The script type, when
        /// given, is added directly without a setter.
        /// </summary>
        static GameObject Prefab(string name, System.Type script = null)
        {
            var go = Make.Obj(name);
            if (script != null) go.AddComponent(script);
            return Engine.MarkAsset(go);
        }

        static GameObject Point(string name, string tag, Vector3 at)
        {
            var p = Make.Obj(name);
            p.tag = tag;
            p.transform.position = at;
            return p;
        }

        static Camera ChildCamera(string name, GameObject parent, float depth, bool on = true)
        {
            // Passing the parent's world position leaves the camera at zero local offset from its
            // parent.
            var c = Make.Camera(name, parent.transform.position, parent: parent);
            c.depth = depth;
            c.enabled = on;
            return c;
        }

        /// <summary>A result page's score lines with their effect anchors, its mission text, its Next, Share and MG buttons and its level bar.</summary>
        internal static void ResultLines(GameObject page, string suffix)
        {
            // Six lines go down the page from viewport y 0.75 in steps of 0.07. Total lands at
            // 0.40.
            string[] lines = { "HeadShotBonus", "BodyShotBonus", "LegShotBonus", "TimeBonus", "Rewards", "Total" };
            for (int i = 0; i < lines.Length; i++)
            {
                Make.GuiText(lines[i] + suffix, "", 0.35f, 0.75f - 0.07f * i, page);
                // The first five lines get anchors named scoreEffectPos1 to scoreEffectPos5, and
                // the sixth line, Total, gets totalScoreEffect.
                Make.Obj(i < 5 ? "scoreEffectPos" + (i + 1) : "totalScoreEffect", page);
            }
            Make.GuiText("TargetText" + suffix, "", 0.35f, 0.85f, page);
            Btn("NextLevel_Btn" + suffix, page, 0.75f, 0.05f, 192, 96);
            Btn("Share_Btn" + suffix, page, 0.05f, 0.05f, 96, 96);
            Btn("MG_Btn" + suffix, page, 0.15f, 0.05f, 96, 96);
            var bar = Make.Obj("LevelBar", page);
            Make.GuiText("lvNo", "", 0.3f, 0.22f, bar);
            // Six fill segments, named levelbarfill1 to levelbarfill6, sit at viewport x 0.37 to
            // 0.62, each 60 by 20 pixels.
            for (int i = 1; i <= 6; i++) Btn("levelbarfill" + i, bar, 0.32f + 0.05f * i, 0.2f, 60, 20);
            // levelBar is added after its children exist.
            Make.Add<levelBar>(bar);
        }

        /// <summary>A GUITexture at viewport (vx, vy) with its size in the inset, as the pages' ResplutionIndependent lays it out.</summary>
        internal static GUITexture Btn(string name, GameObject parent, float vx, float vy, float w = 128, float h = 128)
        {
            var t = Make.GuiTexture(name, 0, 0, w, h, parent);
            // The inset's lower left corner sits at the viewport point. On a 1280 by 800 screen,
            // zoomBtn at (0.86, 0.36) with size 128 spans x 1100.8 to 1228.8 and y 288 to 416
            // (counting upwards), so its centre in host coordinates is (1164.8, 448).
            t.transform.position = new Vector3(vx, vy, 1);
            return t;
        }
    }
}
