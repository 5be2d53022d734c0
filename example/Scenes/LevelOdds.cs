using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The level scene's smaller parts: the crosshair's handler, the HUD's gun icon (UIGunsScript, with the weapons it picks from) and health bar (PlayerHealth),
    /// the snow (SnowEnabler keeps it only in the snow levels), the blood settling (AutoBloodScale), and on the LevelComplete page
    /// the level-up popup's layout (levelUpPop) and the sprites that grow in (SpriteRotateLevComplete, SpriteScaleLevComplete).
    /// </summary>
    public static class LevelOdds
    {
        public static void Add(GameObject ui, GameObject hud, GameObject blood)
        {
            Make.Add<CrossHairHandler>(GameObject.Find("CrossHair"));
            var icon = Make.Add<UIGunsScript>(Make.Obj("GunIcon", hud));
            var guns = typeof(UIGunsScript).GetFields().Where(f => f.FieldType == typeof(Texture)).ToArray();
            foreach (var f in guns) f.SetValue(icon, Make.Tex(f.Name));
            // The player's weapons in the icons' order after the scene's first one, so the gun the Upgrade page chose is the current one.
            var weapons = GameObject.Find("FPS_Weapons").GetComponent<PlayerWeapons>();
            weapons.weaponOrder = weapons.weaponOrder.Concat(guns.Skip(1).Select(f => Make.Add<WeaponBehavior>(Make.Obj(f.Name, weapons.gameObject)).gameObject)).ToArray();
            Make.Add<PlayerHealth>(Tex("HealthBar", hud, 0.02f, 0.8f, 200, 20));

            var snow = Make.Obj("Snow");
            snow.transform.position = new Vector3(0, 6, 15);
            Make.Add<ParticleRenderer>(snow);
            Make.Add<SnowEnabler>(snow);
            Make.Add<MeshRenderer>(blood);
            Make.Add<AutoBloodScale>(blood);

            var complete = ui.transform.Find("LevelComplete").gameObject;
            var popup = complete.transform.Find("levelUpPopUp").gameObject;
            Make.Add<levelUpPop>(popup);
            Tex("levelUpBg", popup, 0.35f, 0.35f, 400, 250);
            GameObject Sprite(string name, float x) { var s = Make.Obj(name, complete); s.transform.localPosition = new Vector3(x, 3.5f, 8); Make.Add<SpriteRenderer>(s); return s; }
            Make.Add<SpriteRotateLevComplete>(Sprite("LC_Shine", -2), s => { s.time = 0.6f; s.delay = 0.2f; });
            Make.Add<SpriteScaleLevComplete>(Sprite("LC_Badge", 2), s => { s.time = 0.6f; s.delay = 0.4f; s.scaleSound = Make.Clip("BadgePop"); });
        }

        /// <summary>A GUITexture at viewport (vx, vy) with its size in the inset.</summary>
        static GameObject Tex(string name, GameObject parent, float vx, float vy, float w, float h)
        {
            var t = Make.GuiTexture(name, 0, 0, w, h, parent);
            t.transform.position = new Vector3(vx, vy, 1);
            return t.gameObject;
        }
    }
}
