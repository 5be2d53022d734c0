/*
 * Registers Build under the scene name "Loading". Build assembles the background, the Loading
 * component and a LoadingHandler whose bar, glow and three initially disabled dots are child
 * Images. It also adds the randomized background and tip textures, and a spinner whose private
 * text field is set by reflection.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example.Scenes
{
    /// <summary>The loading screen: the fading menuBg (Loading), a random background with its matching picture, the bar, glow and three dots (LoadingHandler), the spinner and its text (loadRotater).</summary>
    public static class LoadingScene
    {
        public static void Register() => Engine.RegisterScene("Loading", Build);

        static void Build()
        {
            Make.Camera("Main Camera", new Vector3(0, 0, -10), main: true);
            Make.GuiTexture("menuBg", 0, 0, 1280, 800);
            Make.Add<Loading>(Make.Obj("Loading"));

            var go = Make.Obj("LoadingHandler");
            var handler = Make.Add<LoadingHandler>(go);
            handler.fontStyle = new GUIStyle();
            // Img makes a child of LoadingHandler with an Image whose enabled flag is taken from
            // on.
            Transform Img(string name, bool on = true) { var o = Make.Obj(name, go); Make.Add<Image>(o, i => i.enabled = on); return o.transform; }
            handler.loadingBar = Img("LoadingBar");
            handler.glow = Img("Glow");
            handler.dots = new[] { Img("Dot1", false), Img("Dot2", false), Img("Dot3", false) };
            var bg = Make.GuiTexture("Upgrade_Bg", 0, 0, 1280, 800, go);
            Make.Add<RandomTextureChanger>(bg.gameObject, r => r.texture = new Texture[] { Make.Tex("LoadingBg1"), Make.Tex("LoadingBg2") });
            var tip = Make.GuiTexture("LoadingTip", 0, 0, 600, 120, go);
            Make.Add<TextureSelector>(tip.gameObject, s => s.texture = new Texture[] { Make.Tex("LoadingTip1"), Make.Tex("LoadingTip2") });

            // The spinner (loadRotater) and its "Loading...." text.
            var spinner = Make.Obj("LoadingSpinner");
            spinner.transform.position = new Vector3(3, -2, 0);
            Make.Add<MeshRenderer>(spinner);
            var text = Make.Add<TextMesh>(Make.Obj("LoadingText"));
            // The TextMesh is created before the spinner's component, so the callback can store it
            // in the private loadingTxt field. If that field is missing or renamed, GetField
            // returns null and SetValue throws.
            Make.Add<loadRotater>(spinner, r => typeof(loadRotater).GetField("loadingTxt", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(r, text));
        }
    }
}
