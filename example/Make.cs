/*
 * Builds scene objects the way the scene builders need them. Obj is the base that the other
 * object-making helpers build on. Add attaches a component and runs an optional setter before
 * returning it. Art and sounds are loaded from the Resources folders Art and Sounds by name.
 * GUITextures are positioned only by their pixel inset, while GUITexts use a viewport position.
 */
using System;
using UnityEngine;

namespace Example
{
    /// <summary>Small helpers the scene builders share to make objects, as the editor would have placed them.</summary>
    public static class Make
    {
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            // Passing false keeps the new object's local transform as it is rather than preserving
            // its world placement.
            if (parent != null) go.transform.SetParent(parent.transform, false);
            // The object is deactivated only after it is parented, so it is inactive in the
            // hierarchy from the start.
            if (!active) go.SetActive(false);
            return go;
        }

        public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
        {
            var c = go.AddComponent<T>();
            // The setter runs right after AddComponent and before the component is returned, so
            // the caller receives it already configured.
            set?.Invoke(c);
            return c;
        }

        public static Texture2D Tex(string name) => Resources.Load<Texture2D>("Art/" + name);
        public static AudioClip Clip(string name) => Resources.Load<AudioClip>("Sounds/" + name);

        /// <summary>A GUITexture at the screen's lower left, inset (x, y, w, h) in pixels (Unity's y grows upwards).</summary>
        public static GUITexture GuiTexture(string name, float x, float y, float w, float h, GameObject parent = null, bool active = true)
        {
            var go = Obj(name, parent, active);
            // With zero scale the texture has no size from the screen, so the pixel inset alone
            // sets its rectangle, offset from the object's position. That position is (0, 0), the
            // lower left, unless the caller moves it.
            go.transform.localScale = Vector3.zero;
            var t = go.AddComponent<GUITexture>();
            t.texture = Tex(name);
            t.pixelInset = new Rect(x, y, w, h);
            return t;
        }

        /// <summary>A GUIText at viewport position (vx, vy).</summary>
        public static GUIText GuiText(string name, string text, float vx, float vy, GameObject parent = null, bool active = true)
        {
            var go = Obj(name, parent, active);
            // x and y are viewport fractions, for example (0.5, 0.9) is centred near the top. z is
            // 1.
            go.transform.position = new Vector3(vx, vy, 1);
            var t = go.AddComponent<GUIText>();
            t.text = text;
            return t;
        }

        public static Camera Camera(string name, Vector3 position, bool main = false, GameObject parent = null)
        {
            var go = Obj(name, parent);
            go.transform.position = position;
            // The MainCamera tag is what Camera.main looks for.
            if (main) go.tag = "MainCamera";
            return go.AddComponent<Camera>();
        }

        public static BoxCollider Box(GameObject go, Vector3 size)
        {
            var b = go.AddComponent<BoxCollider>();
            b.size = size;
            return b;
        }
    }
}
