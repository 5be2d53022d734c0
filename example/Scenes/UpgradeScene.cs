using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// The upgrade page: the camera (UpgradeCamScript, its intro clip and events), guns Sniper1..Sniper10 in a row with
    /// their property rows and stars, a camera slot before each, the welcome page with tap and skip, allPages
    /// (UpgradePage, its texts and buttons, the gun strip and the energy and level bars), the 3D Play, Purchase and
    /// Upgrade buttons that ride with the camera, and the achievement popup.
    /// </summary>
    public static class UpgradeScene
    {
        public static void Register() => Engine.RegisterScene("UpgradePage", Build);

        static void Build()
        {
            var cam = Make.Camera("Main Camera", new Vector3(0, 3, -30), main: true);
            var camGo = cam.gameObject;
            var camScript = Make.Add<UpgradeCamScript>(camGo);
            Make.Add<AudioSource>(camGo);
            Make.Add<BlurEffect>(camGo);
            // The clips: the intro runs until playGunAnimatiom (state 1 follows), state 2 shows the page.
            var anim = Make.Add<Animator>(camGo, a => a.defaultState = "Intro");
            anim.AddEvent("Intro", 8f, "playGunAnimatiom");
            anim.AddEvent("state_anim", 1, 0.5f, "ShowEnergyBarAnim");
            anim.AddEvent("state_anim", 2, 1f, "showGunEffect");
            camScript.GunChangeSound = Make.Clip("GunChange");
            camScript.EnergyBarAnim = MenuScene.Btn("EnergyBarAnim", null, 0.3f, 0.9f, 220, 40, false).gameObject;
            camScript.gunEffect = Make.Obj("gunEffect", active: false);

            var pagesGo = Make.Obj("allPages", active: false);
            var page = Make.Add<UpgradePage>(pagesGo);
            Make.Add<AudioSource>(pagesGo);
            camScript.allPages = pagesGo;
            page.smallGunUpgradeSound = Make.Clip("GunUpgrade");
            page.gunBuySound = Make.Clip("GunBuy");
            page.gunDetailsTextures = new Texture[10];

            // Each gun faces the camera slot 6 units before it; a row per property, four stars a row.
            page.guns = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                var slot = camScript.gunPos[i] = Make.Obj("gunPos" + (i + 1));
                slot.transform.position = new Vector3(i * 8, 0, -6);
                var gun = page.guns[i] = camScript.guns[i] = Make.Obj("Sniper" + (i + 1));
                gun.transform.position = new Vector3(i * 8, 0, 0);
                Make.Add<MeshRenderer>(gun); // the model
                Make.Add<Animator>(gun, a => { a.defaultState = "GunIn"; a.AddEvent("GunIn", 1f, "upDownMove"); a.enabled = false; });
                Make.Add<RotateMe>(gun, r => r.enabled = false);
                Make.Add<UpDownGun>(gun);
                string[] rows = { "Zoom", "Accuracy", "Damage", "Range", "AMMO" };
                for (int r = 0; r < rows.Length; r++)
                {
                    var row = Make.Obj(rows[r], gun);
                    row.transform.localPosition = new Vector3(-2, 1.5f - r * 0.5f, 0);
                    Make.Add<GunPropertiesScript>(row, g => { g.delay = r * 0.05f; g.enabled = false; });
                    var stars = Make.Obj("Stars", row);
                    for (int s = 1; s <= 4; s++) Make.Add<SpriteRenderer>(Make.Obj("Star" + s, stars), sr => sr.enabled = false);
                }
                page.upgradeEffect[i] = Make.Obj("upgradeEffect", gun, active: false);
                page.gunDetailsTextures[i] = Make.Tex("GunDetails" + (i + 1));
            }

            // The welcome page; skip sits apart from it (WelcomePageScript hides its texture at Start).
            var welcome = Make.Obj("welcomePage");
            MenuScene.Btn("welcomeBoard", welcome, 0.2f, 0.25f, 760, 450);
            camScript.tapButton = MenuScene.Btn("tapButton", welcome, 0.45f, 0.3f, 120, 60);
            camScript.skipBtn = Make.GuiTexture("skipBtn", 1090, 30, 150, 60);
            Make.Add<WelcomePageScript>(welcome, w => w.skipBtn = camScript.skipBtn);
            camScript.welcomePage = welcome;

            // allPages: its GUITextures get inset origin 0 from UpgradePage, so each sits at its viewport position.
            var back = MenuScene.Btn("Back_Btn", pagesGo, 0.01f, 0.88f, 110, 80).gameObject;
            var store = MenuScene.Btn("Store_Btn", pagesGo, 0.87f, 0.88f, 150, 80).gameObject;
            MenuScene.Btn("Cash", pagesGo, 0.62f, 0.36f, 200, 50);
            MenuScene.Btn("Coins_Guns", pagesGo, 0.63f, 0.37f, 40, 40);
            MenuScene.Btn("Gun_Properties", pagesGo, 0.04f, 0.36f, 400, 300);
            Make.GuiText("Gun_Price", "", 0.67f, 0.39f, pagesGo);
            Make.GuiText("Coins_Text", "", 0.66f, 0.95f, pagesGo);
            Make.GuiText("Gold_Text", "", 0.78f, 0.95f, pagesGo);

            // The 3D buttons ride with the camera, above the gun strip.
            var bottomBar = page.bottomBar = Make.Obj("bottomBar", camGo, active: false);
            GameObject Button3D(string name, float x)
            {
                var b = Make.Obj(name, bottomBar);
                b.transform.localPosition = new Vector3(x, -2.2f, 8);
                Make.Box(b, new Vector3(2, 0.8f, 0.2f));
                return b;
            }
            page.Play_Btn = camScript.play_Btn = Button3D("Play", 3.2f);
            page.Buy_Btn = Button3D("Purchase", 3.2f);
            page.upgradeBtn = Button3D("Upgrade", -3.2f);

            // The gun strip: one card a gun, 160 px apart, in a 960 px strip at the bottom.
            var slider = camScript.slider = Make.Obj("slider", pagesGo);
            Make.Add<SwipeControl>(slider);
            var swipe = Make.Add<SwipeManager>(slider, m =>
            {
                m.minXPos = 5; m.maxXPos = 5 + 1440; m.limiter = 1;
                m.MouseRectX = m.x1 = 160; m.MouseRectY = m.x2 = 640; m.MouseRectWidth = m.x3 = 960; m.MouseRectHeight = m.x4 = 150;
                m.levels = new Texture2D[10];
                m.TEX_GLOW = Make.Tex("GunCardGlow");
                m.obj = new Transform[10];
            });
            for (int i = 0; i < 10; i++)
            {
                swipe.levels[i] = Make.Tex("GunCard" + (i + 1));
                swipe.obj[i] = Make.Add<SwipeGUI>(Make.Obj(i.ToString(), slider), g =>
                {
                    g.WidthOfGUITexture = 150; g.HeightOfGUITexture = 120;
                    g.GlowOffsetX = -5; g.GlowOffsetY = -5; g.GlowWidth = 160; g.GlowHeight = 130;
                }).transform;
            }

            MenuScene.Bars(pagesGo, page.Play_Btn, page.upgradeBtn, back, store);

            // The achievement popup waits above the screen and slides down to Ypos.
            var popup = page.AchievementPopup = Make.Obj("AchievementPopup");
            popup.transform.position = new Vector3(0.35f, 1.75f, 0);
            var logos = new Texture[20];
            for (int i = 0; i < 20; i++) logos[i] = Make.Tex("Achievement" + i);
            Make.Add<AchievementUnlocked>(popup, a =>
            {
                a.bg = Make.GuiTexture("AchievementBg", 0, 0, 400, 120, popup);
                a.Logo = Make.GuiTexture("AchievementLogo", 0, 0, 100, 100, popup);
                a.Logo.transform.localPosition = new Vector3(0.01f, 0.02f, 1);
                a.allLogos = logos; a.time = 0.5f; a.Ypos = 0.75f;
            });
        }
    }
}
