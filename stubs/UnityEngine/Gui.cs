// Stand-in for Unity: assets (Texture, Sprite, Material, Font), GUIElement/GUITexture/GUIText and immediate-mode GUI.
// Nothing is drawn: GUI calls record what would be drawn, so the host can print it, and buttons answer clicks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; } = 256;
        public virtual int height { get; set; } = 256;
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int w, int h) { width = w; height = h; }
        /// <summary>
        /// The format and mipmap arguments are dropped in this stub; Unity keeps them as the
        /// texture's format and mip chain.
        /// </summary>
        public Texture2D(int w, int h, TextureFormat f, bool mip) { width = w; height = h; }
        /// <summary>
        /// Empty in this stub; in Unity, Apply uploads the pixels set on the CPU copy to the GPU.
        /// </summary>
        public void Apply() { }
    }
    public class Sprite : Object
    {
        /// <summary>
        /// Every sprite reports the same 100 by 100 rect here, and the same bounds below, whatever
        /// its texture; Unity gives each sprite its own.
        /// </summary>
        public Rect rect => new Rect(0, 0, 100, 100);
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(1, 1, 0));
        public Texture2D texture { get; set; }
    }
    /// <summary>
    /// Find never gives null here, even for a name no shader has, unlike Unity, which returns null;
    /// isSupported is fixed at true.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; public bool isSupported => true; }
    public class Material : Object
    {
        public Material() { }
        public Material(Shader s) { shader = s; }
        /// <summary>
        /// Only shader, colour and main texture are copied, so values stored with SetFloat start
        /// empty in the copy; Unity's copy constructor takes all of the source's properties.
        /// </summary>
        public Material(Material m) { if (m != null) { shader = m.shader; color = m.color; mainTexture = m.mainTexture; } }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public void SetFloat(string n, float f) { props[n] = f; }
        public float GetFloat(string n) => props.TryGetValue(n, out var v) ? (float)v : 0;
    }
    public class Font : Object { }
    public class Mesh : Object { public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one); }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    /// <summary>Unity 4's screen-space GUI element: position x,y in viewport units, scale as a share of the screen, pixelInset in pixels.</summary>
    public class GUIElement : Behaviour
    {
        public Rect GetScreenRect() => GetScreenRect(null);
        /// <summary>
        /// The camera argument is ignored and the whole screen is used; Unity measures against that
        /// camera.
        /// </summary>
        public Rect GetScreenRect(Camera camera)
        {
            var p = transform.position; var s = transform.lossyScale; var inset = Inset;
            float w = s.x * Screen.width, h = s.y * Screen.height;
            return new Rect(p.x * Screen.width - w / 2 + inset.x, p.y * Screen.height - h / 2 + inset.y, w + inset.width, h + inset.height);
        }
        internal virtual Rect Inset => new Rect();
        public bool HitTest(Vector3 screenPosition) => enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
        public bool HitTest(Vector3 screenPosition, Camera camera) => HitTest(screenPosition);
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        internal override Rect Inset => pixelInset;
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Color color = Color.white;
        public Material material = new Material();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public Vector2 pixelOffset;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public bool richText = true;
        internal override Rect Inset
        {
            get
            {
                // The rect a line of text takes around its anchor point, about half the font size per character.
                float size = fontSize > 0 ? fontSize : 16, w = Math.Max(1, text?.Length ?? 0) * size * 0.6f, h = size * 1.2f;
                int col = (int)anchor % 3, row = (int)anchor / 3;
                return new Rect(pixelOffset.x - w * col / 2f, pixelOffset.y - h * (2 - row) / 2f, w, h);
            }
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public Font font;
    }

    public class GUIContent
    {
        public string text; public Texture image; public string tooltip;
        public GUIContent() { }
        public GUIContent(string t) { text = t; }
        public GUIContent(Texture i) { image = i; }
        public GUIContent(string t, Texture i) { text = t; image = i; }
        public static GUIContent none => new GUIContent();
    }

    public class GUIStyleState { public Texture2D background; public Color textColor = Color.white; }
    public class RectOffset { public int left, right, top, bottom; public RectOffset() { } public RectOffset(int l, int r, int t, int b) { left = l; right = r; top = t; bottom = b; } }

    public class GUIStyle
    {
        public GUIStyle() { }
        /// <summary>
        /// Only five settings are copied, so the source's normal, hover, active and focused states,
        /// sizes and offsets are not; Unity copies the whole style.
        /// </summary>
        public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; alignment = other.alignment; fontStyle = other.fontStyle; font = other.font; wordWrap = other.wordWrap; } }
        public static GUIStyle none => new GUIStyle();
        public int fontSize; public TextAnchor alignment; public FontStyle fontStyle; public Font font; public bool wordWrap; public bool richText;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public float fixedWidth, fixedHeight; public bool stretchWidth, stretchHeight; public Vector2 contentOffset; public TextClipping clipping;
    }
    public enum TextClipping { Overflow, Clip }

    public class GUISkin : Object
    {
        public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle(), window = new GUIStyle(), horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle(), verticalSlider = new GUIStyle(), verticalSliderThumb = new GUIStyle();
        public Font font;
    }

    /// <summary>What one OnGUI call drew (kind, rect in screen pixels, text or texture name).</summary>
    public struct GuiDraw { public string kind; public Rect rect; public string content; public override string ToString() => $"{kind} {content} {rect}"; }

    public static class GUI
    {
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static readonly Stack<Rect> groupRects = new Stack<Rect>();
        /// <summary>What the last frame's OnGUI drew.</summary>
        public static readonly List<GuiDraw> Drawn = new List<GuiDraw>();
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static string tooltip { get; set; } = "";

        internal static void Reset() { groups.Clear(); groupRects.Clear(); Drawn.Clear(); matrix = Matrix4x4.identity; depth = 0; enabled = true; color = Color.white; hotControl = 0; }
        internal static void BeginFrame()
        {
            Drawn.Clear();
            groups.Clear(); groupRects.Clear(); matrix = Matrix4x4.identity; enabled = true; color = Color.white;
            controlId = 0;
            if (Input.GetMouseButtonDown(0) || !Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0)) hotControl = 0;
        }

        static Vector2 Offset => groups.Count == 0 ? Vector2.zero : groups.Peek();
        static Rect ToScreen(Rect r)
        {
            var o = Offset; var m = matrix;
            var a = m.MultiplyPoint3x4(new Vector3(r.x + o.x, r.y + o.y, 0));
            var b = m.MultiplyPoint3x4(new Vector3(r.xMax + o.x, r.yMax + o.y, 0));
            return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
        }
        static Rect Clip(Rect sr)
        {
            if (groupRects.Count == 0) return sr;
            var p = groupRects.Peek(); float x = Math.Max(sr.x, p.x), y = Math.Max(sr.y, p.y);
            return new Rect(x, y, Math.Min(sr.xMax, p.xMax) - x, Math.Min(sr.yMax, p.yMax) - y);
        }
        /// <summary>Records the part of the rect its groups leave visible; nothing if they clip it all.</summary>
        static void Record(string kind, Rect r, string content)
        {
            var sr = Clip(ToScreen(r));
            if (sr.width > 0 && sr.height > 0) Drawn.Add(new GuiDraw { kind = kind, rect = sr, content = content });
        }
        /// <summary>Control ids as Unity numbers them (in drawing order each frame); the hot control is the one the press went down on.</summary>
        static int controlId, hotControl;
        /// <summary>True on the frame the mouse is released over the rect, after groups and GUI.matrix (GUI y grows downwards),
        /// if the press went down on this control too (a press elsewhere, or in the scene before, clicks nothing).</summary>
        static bool Clicked(Rect r)
        {
            int id = ++controlId;
            if (!enabled) return false;
            var mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            bool over = Clip(ToScreen(r)).Contains(mouse);
            if (over && hotControl == 0 && Input.GetMouseButtonDown(0)) hotControl = id;
            return over && hotControl == id && Input.GetMouseButtonUp(0);
        }
        static string Name(Texture t) => t == null ? "(none)" : t.name;

        /// <summary>A group clips to itself and to the groups around it.</summary>
        public static void BeginGroup(Rect r)
        {
            groupRects.Push(Clip(ToScreen(r))); groups.Push(Offset + r.position);
        }
        public static void BeginGroup(Rect r, GUIStyle s) => BeginGroup(r);
        public static void BeginGroup(Rect r, Texture t) { DrawTexture(r, t); BeginGroup(r); }
        public static void BeginGroup(Rect r, string s) => BeginGroup(r);
        public static void EndGroup() { if (groups.Count > 0) { groups.Pop(); groupRects.Pop(); } }

        public static void DrawTexture(Rect r, Texture t) => Record("Texture", r, Name(t));
        /// <summary>
        /// Scale mode, alpha blending and aspect are ignored, so Drawn holds the full rect, whereas
        /// Unity may fit or crop the texture inside it.
        /// </summary>
        public static void DrawTexture(Rect r, Texture t, ScaleMode m) => DrawTexture(r, t);
        public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alphaBlend) => DrawTexture(r, t);
        public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alphaBlend, float imageAspect) => DrawTexture(r, t);
        public static void Label(Rect r, string text) => Record("Label", r, text);
        /// <summary>
        /// Like every GUIStyle argument in this class, the style is dropped, so Drawn shows no
        /// font, size or alignment; Unity lays out and draws by it.
        /// </summary>
        public static void Label(Rect r, string text, GUIStyle s) => Label(r, text);
        public static void Label(Rect r, Texture t) => Record("Label", r, Name(t));
        public static void Label(Rect r, Texture t, GUIStyle s) => Label(r, t);
        public static void Label(Rect r, GUIContent c) => Record("Label", r, c.text ?? Name(c.image));
        public static void Label(Rect r, GUIContent c, GUIStyle s) => Label(r, c);
        public static void Box(Rect r, string text) => Record("Box", r, text);
        public static void Box(Rect r, string text, GUIStyle s) => Box(r, text);
        public static void Box(Rect r, Texture t) => Record("Box", r, Name(t));
        public static void Box(Rect r, Texture t, GUIStyle s) => Box(r, t);
        public static bool Button(Rect r, string text) { Record("Button", r, text); return Clicked(r); }
        public static bool Button(Rect r, string text, GUIStyle s) => Button(r, text);
        public static bool Button(Rect r, Texture t) { Record("Button", r, Name(t)); return Clicked(r); }
        public static bool Button(Rect r, Texture t, GUIStyle s) => Button(r, t);
        public static bool Button(Rect r, GUIContent c) { Record("Button", r, c.text ?? Name(c.image)); return Clicked(r); }
        public static bool Button(Rect r, GUIContent c, GUIStyle s) => Button(r, c);
        public static bool RepeatButton(Rect r, string text) { Record("Button", r, text); return enabled && Input.GetMouseButton(0) && ToScreen(r).Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)); }
        public static bool RepeatButton(Rect r, Texture t, GUIStyle s) => RepeatButton(r, Name(t));
        /// <summary>
        /// No typing reaches the field: the text comes back unchanged, where Unity's TextArea
        /// returns the edited string.
        /// </summary>
        public static string TextArea(Rect r, string text) { Record("TextArea", r, text); return text; }
        public static string TextArea(Rect r, string text, GUIStyle s) => TextArea(r, text);
        public static string TextField(Rect r, string text) { Record("TextField", r, text); return text; }
        public static string TextField(Rect r, string text, GUIStyle s) => TextField(r, text);
        public static bool Toggle(Rect r, bool value, string text) { Record("Toggle", r, text); return Clicked(r) ? !value : value; }
    }


}
