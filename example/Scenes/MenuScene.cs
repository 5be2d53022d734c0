using System.Linq;
using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// TitlePage and MenuPage (one scene): the pages Title, Menu and Settings under UIPages (the page switcher,
    /// the quit dialog and its tweens), the energy popup, and the camera the Play sprite button is clicked through.
    /// </summary>
    public static class MenuScene
    {
        public static void Register()
        {
            Engine.RegisterScene("MenuPage", Build);
            Engine.RegisterScene("TitlePage", Build);
        }

        static void Build()
        {
            Make.Camera("Main Camera", new Vector3(0, 0, -10), main: true);
            var shine = Make.Obj("HunterShineBgOn", active: false);
            var energyBarAnim = Btn("EnergyBarAnim", null, 0.3f, 0.9f, 220, 40, false).gameObject;

            var ui = Make.Obj("UIPages");
            var handler = Make.Add<InputHandlerForUIPages>(ui);
            Make.Add<LeanTweenManager>(ui);
            Make.Add<XMLLoader>(ui); // the level data, ready when the level selection reads it in its Start
            Make.Add<AreUSure>(ui, a => { a.Bg = Make.Tex("AreUSure_Shade"); a.AreUSure_Bg = Make.Tex("AreUSure_Bg"); a.Yes_Btn = Make.Tex("Yes_Btn"); a.No_Btn = Make.Tex("No_Btn"); });

            var title = Make.Obj("Title", ui);
            var startText = Make.GuiText("StartText", "TAP TO START", 0.5f, 0.25f, title);
            startText.anchor = TextAnchor.MiddleCenter;
            startText.fontSize = 40;
            Make.Add<Animator>(startText.gameObject);
            Make.Add<AudioSource>(title, s => s.clip = Make.Clip("StartGame"));
            Make.Add<callgameStart>(title, c => { c.aText = startText.gameObject; c.glow = Btn("Glow", title, 0.35f, 0.2f, 380, 80, false).gameObject; c.hunterShineBgOn = shine; });

            Backdrop(title);

            var menu = Make.Obj("Menu", ui, active: false);
            Make.Add<MenuPage>(menu, m => m.energyBarAnim = energyBarAnim);
            var play = Make.Obj("Play_Btn_Menu", menu);
            play.transform.position = new Vector3(0, -1, 0);
            Make.Add<SpriteRenderer>(play);
            Make.Box(play, new Vector3(2, 1, 0.2f));
            Make.Add<ButtonScalingAnimation>(play);
            var pulse = Make.Add<Animation>(play, a => { a.clip = new AnimationClip { name = "PlayBtnPulse" }; a.wrapMode = WrapMode.Loop; });
            pulse.AddState("PlayBtnPulse", 1.5f);
            pulse.AddEvent("PlayBtnPulse", 1, "Ping");
            Make.Add<PlayBtnPingPongScript>(play);
            Make.GuiText("Coins_Text", "0", 0.85f, 0.95f, menu);
            Bars(menu, play, Btn("Store_Btn_Menu", menu, 0.05f, 0.05f, 128, 128).gameObject, Btn("Achievement_Btn_Menu", menu, 0.2f, 0.05f, 128, 128).gameObject,
                Btn("Settings_Btn_Menu", menu, 0.85f, 0.05f, 128, 128).gameObject);

            var settings = Make.Obj("Settings", ui, active: false);
            Make.Add<SettingsPage>(settings, s => { s.energyBarAnim = energyBarAnim; s.muteTex = Make.Tex("Sound_Off"); s.unMuteTex = Make.Tex("Sound_On"); });
            Btn("Home_Btn_Settings", settings, 0.05f, 0.85f, 96, 96);
            Btn("Sound_Btn_Settings", settings, 0.45f, 0.45f, 128, 128).texture = Make.Tex("Sound_On");

            handler.pages = new[] { title, menu, settings };
        }

        /// <summary>
        /// The 3D backdrop behind the title and menu pages: the intro clip whose events bring on the menu animals (AnimalHandlerUI;
        /// its titles are on the title page), the runners (AnimalBehaviour_UI) and their escape points, the clouds and the lightning.
        /// </summary>
        static void Backdrop(GameObject title)
        {
            var intro = Make.Obj("MenuAnimals");
            Make.Add<AudioSource>(intro);
            var clip = Make.Add<Animation>(intro, a => a.clip = new AnimationClip { name = "MenuIntro" });
            clip.AddEvent("MenuIntro", 2, "ActivateLionGoat");
            clip.AddEvent("MenuIntro", 3, "ActivateFoxes");
            clip.AddEvent("MenuIntro", 4, "ActivateStag");
            clip.AddEvent("MenuIntro", 7, "DeactivateStag");
            Transform Point(string name, float x) { var p = Make.Obj(name); p.transform.position = new Vector3(x, -3, 10); return p.transform; }
            Transform left = Point("EscapePointLeft", -20), right = Point("EscapePointRight", 20);
            GameObject Runner(string name, float x, float z)
            {
                var a = Make.Obj(name, active: false);
                a.transform.position = new Vector3(x, -3, z);
                Make.Add<NavMeshAgent>(a);
                Make.Add<Animation>(a);
                Make.Add<SkinnedMeshRenderer>(a);
                Make.Add<AnimalBehaviour_UI>(a, b => b.escapePoint = x < 0 ? right : left);
                return a;
            }
            Make.Add<AnimalHandlerUI>(intro, h =>
            {
                h.title = new[] { Btn("Title1", title, 0.3f, 0.75f, 180, 120, false), Btn("Title2", title, 0.45f, 0.75f, 180, 120, false), Btn("Title3", title, 0.6f, 0.75f, 180, 120, false) }.Select(t => t.gameObject).ToArray();
                h.lionGoat = new[] { Runner("Lion", -18, 10), Runner("Goat", 18, 10) };
                h.Foxes = new[] { Runner("Fox1", -18, 10), Runner("Fox2", 18, 10) };
                h.stag = Runner("Stag", -18, 10);
            });

            for (int i = 0; i < 3; i++)
            {
                var cloud = Make.Obj("Cloud" + (i + 1));
                cloud.transform.position = new Vector3(2 + 9 * i, 9, 20);
                Make.Add<MeshRenderer>(cloud);
                Make.Add<cloudMovement>(cloud);
            }
            var flash = Make.Obj("LightningFlash", active: false);
            flash.transform.position = new Vector3(0, 40, 200);
            Make.Add<MeshRenderer>(flash);
            var sky = Make.Obj("Lightning");
            Make.Add<AudioSource>(sky);
            Make.Add<LightningScript>(sky, l => { l.light = flash; l.thunderSound = Make.Clip("Thunder"); });
        }

        /// <summary>A GUITexture at viewport (vx, vy) with its size in the inset, as the pages' ResplutionIndependent lays it out.</summary>
        public static GUITexture Btn(string name, GameObject parent, float vx, float vy, float w, float h, bool active = true)
        {
            var t = Make.GuiTexture(name, 0, 0, w, h, parent, active);
            t.transform.position = new Vector3(vx, vy, 1);
            return t;
        }

        /// <summary>
        /// The energy bar (EnergyBar with energybarfill1..5 and Plus_Btn_Energy), its popup (energyPopUp, inactive, at
        /// the root) and the level bar (levelBar with lvNo and levelbarfill1..6) at the top of a page, as the menu, level
        /// selection and upgrade pages show them. allBtnInUi: the page's buttons the popup hides, and the plus button.
        /// </summary>
        public static EnergyBar Bars(GameObject page, params GameObject[] allBtnInUi)
        {
            var popup = Make.Obj("energyPopUp", active: false);
            Make.Add<energyPopUp>(popup, p =>
            {
                p.glow = Btn("Energy_Glow", popup, 0.322f, 0.34f, 200, 200);
                p.energy1 = Btn("Energy_Option1", popup, 0.33f, 0.35f, 180, 180);
                p.energy2 = Btn("Energy_Option2", popup, 0.525f, 0.35f, 180, 180);
                p.close_Btn = Btn("Energy_Close_Btn", popup, 0.72f, 0.62f, 64, 64);
            });

            var bar = Make.Obj("EnergyBar", page);
            for (int i = 1; i <= 5; i++) Btn("energybarfill" + i, bar, 0.3f + 0.035f * i, 0.91f, 40, 24);
            var plus = Btn("Plus_Btn_Energy", bar, 0.52f, 0.9f, 48, 48).gameObject;
            var energy = Make.Add<EnergyBar>(bar, e => { e.energyPopup = popup; e.allBtnInUi = allBtnInUi.Append(plus).ToArray(); });

            var level = Make.Obj("LevelBar", page);
            Make.GuiText("lvNo", "0", 0.05f, 0.95f, level);
            for (int i = 1; i <= 6; i++) Btn("levelbarfill" + i, level, 0.06f + 0.03f * i, 0.91f, 36, 24);
            Make.Add<levelBar>(level);
            return energy;
        }
    }
}
