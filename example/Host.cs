/*
 * Sets up and drives a game run from text commands. Start first puts the game's static fields back
 * to the values recorded on the first call, then resets the engine, registers every scene builder
 * and loads the requested scene. When that scene is not the menu, Start loads the menu before it.
 * Do parses one command line and turns it into presses, moves and frames, or into a text report.
 * Click and drag positions are given with y measured from the top and are flipped to Unity's
 * upward y before input is sent. Show keeps a count of sounds between calls so that each report
 * lists only the new ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Registers every scene builder, starts a scene and runs the command language. Host coordinates are
    /// screen pixels with the origin at the top left (as OnGUI's), on a 1280x800 screen.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Snapshot of the game's static fields, taken on the first RestoreStatics call and written
        /// back on every later call; null until then.
        /// </summary>
        static Dictionary<FieldInfo, object> initialStatics;

        /// <summary>A fresh start of the game: engine, the game's static fields, then the scene (null: none).</summary>
        public static void Start(string scene, string prefsPath = null)
        {
            // On the first Start this only records the statics. From the second Start on it writes
            // them back, so state left by an earlier run does not carry into this one.
            RestoreStatics();
            Engine.Reset();
            // Show lists only sounds after index heard in AudioSource.Played, so a fresh start
            // lists from the beginning again.
            heard = 0;
            // Set before any scene runs, so every preference the game reads or writes in this run
            // uses this file.
            if (prefsPath != null) PlayerPrefs.FilePath = prefsPath;
            RegisterScenes();
            // With a null scene the engine is still reset and scenes are still registered, but
            // nothing is loaded.
            if (scene == null) return;
            if (!Engine.HasScene(scene)) { Console.WriteLine($"No scene builder for '{scene}' yet."); return; }
            MenuPage.initNewSave(); // the game does this in the menu it starts in; a scene started directly needs it too
            // The name check ignores case, so "menupage" also skips the extra menu load. If no
            // MenuPage builder exists, the scene loads on its own.
            if (!string.Equals(scene, "MenuPage", StringComparison.OrdinalIgnoreCase) && Engine.HasScene("MenuPage"))
            {
                // The game always starts in the menu, which loads the level data; a scene started directly comes after it.
                Engine.LoadScene("MenuPage");
                // Lets the menu run for 0.2 seconds of game time before the requested scene
                // replaces it.
                Engine.Run(0.2f);
                GameEnums.PreviousPage_State = GameEnums.PageStates.State_Menu; // the page a scene opened from the menu returns to
            }
            Engine.LoadScene(scene);
            // One frame is stepped so that the new scene's first update has run before Start
            // returns.
            Engine.Step();
        }

        static void RegisterScenes()
        {
            // Only types whose namespace is exactly Example.Scenes are scanned. A type with no
            // public static Register is skipped through the null-conditional call.
            foreach (var t in typeof(Host).Assembly.GetTypes().Where(t => t.Namespace == "Example.Scenes"))
                t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static)?.Invoke(null, null);
        }

        /// <summary>The game keeps state in static fields; a new process would start them afresh, so the host puts back their first values.</summary>
        static void RestoreStatics()
        {
            var asm = typeof(GameEnums).Assembly;
            // Open generic types are skipped because their static fields have no value to read.
            // The field filter keeps fields of any visibility that are declared on the type
            // itself, and drops constants and readonly fields, so those are neither recorded nor
            // written back.
            var fields = asm.GetTypes().Where(t => !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
            if (initialStatics == null)
            {
                initialStatics = new Dictionary<FieldInfo, object>();
                // Reading a field runs its type's static initializer. A type whose initializer
                // throws is left out of the snapshot entirely.
                foreach (var f in fields) { try { initialStatics[f] = Copy(f.GetValue(null)); } catch (TypeInitializationException) { } }
                return;
            }
            // The stored value is copied again on each restore, so the game changing a restored
            // array cannot alter the snapshot.
            foreach (var p in initialStatics) p.Key.SetValue(null, Copy(p.Value));
        }
        /// <summary>
        /// Only arrays are cloned, and only shallowly. Any other value, including a list or
        /// dictionary, is stored and restored as the same object.
        /// </summary>
        static object Copy(object v) => v is Array a ? a.Clone() : v;

        // ---------- commands ----------
        public static string Do(string line)
        {
            // Splitting removes empty entries, so runs of spaces count as one. Later name
            // arguments are rejoined with single spaces.
            var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # produce no output, which lets a command script
            // carry comments.
            if (parts.Length == 0 || parts[0].StartsWith("#")) return "";
            try
            {
                // Only the command word is lowercased. Names, key codes and field settings keep
                // their case.
                switch (parts[0].ToLowerInvariant())
                {
                    case "click":
                        // Exactly two numbers are read as a point. "click 640 400" clicks there,
                        // while "click 5" or "click Play Btn" looks up an object named "5" or
                        // "Play Btn".
                        if (parts.Length == 3 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var cx) && float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var cy))
                        { Click(cx, cy); return ""; }
                        var at = Locate(string.Join(" ", parts.Skip(1)));
                        if (at == null) return "nothing named " + string.Join(" ", parts.Skip(1)) + " to click";
                        Click(at.Value.x, at.Value.y); return "";
                    case "drag":
                        // With fewer than four numbers, n[3] throws IndexOutOfRangeException and
                        // the reply is "bad command". Numbers after the fourth are ignored.
                        var n = parts.Skip(1).Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                        Drag(n[0], n[1], n[2], n[3]); return "";
                    case "key":
                        // The key name ignores case, so "key escape" gives KeyCode.Escape. The key
                        // is held for one frame and released in the next.
                        var key = (KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true);
                        Input.PressKey(key); Engine.Step(); Input.ReleaseKey(key); Engine.Step(); return "";
                    case "wait":
                        Engine.Run(float.Parse(parts[1], CultureInfo.InvariantCulture)); return "";
                    case "show": return Show();
                    case "prefs": return string.Join("\n", PlayerPrefs.All().Select(p => $"{p.Key} = {p.Value}"));
                    case "add":
                        // Words with '=' are settings wherever they appear, and the rest form the
                        // object name. For example, "add Foo My Obj speed=3" targets "My Obj" with
                        // the setting speed=3.
                        var named = string.Join(" ", parts.Skip(2).Where(p => !p.Contains('=')));
                        return Add(parts[1], named.Length > 0 ? named : null, parts.Skip(2).Where(p => p.Contains('=')).ToArray());
                    default: return "unknown command: " + parts[0] + " (click NAME | click X Y | drag X1 Y1 X2 Y2 | key KEYCODE | wait SECONDS | show | prefs | add TYPE [OBJECT])";
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is InvalidCastException)
            {
                // Only parsing and argument failures become this reply. Any other exception, such
                // as one thrown by game code during a step, reaches the caller.
                return "bad command: " + line;
            }
        }

        /// <summary>
        /// Flips y between the two conventions. With Screen.height 800, host point (100, 50)
        /// becomes Unity point (100, 750).
        /// </summary>
        static Vector2 ToUnity(float x, float y) => new Vector2(x, Screen.height - y);

        public static void Click(float x, float y)
        {
            // Press and release happen on separate frames, so the game sees the pointer go down in
            // one update and up in the next.
            Input.Press(ToUnity(x, y)); Engine.Step();
            Input.Release(); Engine.Step();
        }

        public static void Drag(float x1, float y1, float x2, float y2, int steps = 10)
        {
            Input.Press(ToUnity(x1, y1)); Engine.Step();
            // Each step moves one fraction of the way and gets its own frame, and step i = steps
            // lands exactly on the end point. From (0, 0) to (100, 50) with 10 steps, the first
            // move goes to (10, 5). A drag takes steps + 2 frames in all.
            for (int i = 1; i <= steps; i++) { Input.MoveTo(ToUnity(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps)); Engine.Step(); }
            Input.Release(); Engine.Step();
        }

        /// <summary>Where a click on NAME lands (host coordinates): an active object's GUI element or collider, else something OnGUI drew under that name.</summary>
        public static Vector2? Locate(string name)
        {
            // Objects must match the name exactly and be active in the hierarchy. The first one
            // that has a screen point wins, and an object no camera sees is passed over.
            var at = Engine.SceneObjects().Where(g => g.name == name && g.activeInHierarchy).Select(ScreenPoint).FirstOrDefault(p => p != null);
            if (at != null) return at;
            // A Button drawn under that name is preferred, then any kind of drawn element. In both
            // cases the last matching entry in GUI.Drawn is used. A default entry, with kind null,
            // means nothing matched.
            var drawn = GUI.Drawn.LastOrDefault(d => d.content == name && d.kind == "Button");
            if (drawn.kind == null) drawn = GUI.Drawn.LastOrDefault(d => d.content == name);
            // OnGUI rectangles already use top-left coordinates, so the centre is returned without
            // flipping.
            if (drawn.kind != null) return drawn.rect.center;
            return null;
        }

        /// <summary>Where an object shows on screen (host coordinates): the centre of its GUI element, or of its collider (else of its renderer) as the camera that sees its layer shows it.</summary>
        static Vector2? ScreenPoint(GameObject go)
        {
            var gui = go.GetComponent<GUIElement>();
            // A GUIElement's screen rect has y growing upwards, so its centre is flipped into host
            // coordinates.
            if (gui != null) { var r = gui.GetScreenRect(); return new Vector2(r.center.x, Screen.height - r.center.y); }
            // A 3D collider is tried first, then a 2D collider, then a renderer. An object with
            // none of these has no screen point.
            Vector3? world = go.GetComponent<Collider>()?.bounds.center ?? go.GetComponent<Collider2D>()?.bounds.center ?? go.GetComponent<Renderer>()?.bounds.center;
            if (world == null) return null;
            // The chosen camera must render the object's layer and have the point in front of it
            // (viewport z > 0). Among those, the highest depth wins. For example, an object on
            // layer 13 can only be placed by a camera whose culling mask includes 1 << 13.
            var cam = Camera.allCameras.Where(c => (c.cullingMask & (1 << go.layer)) != 0)
                .Where(c => c.WorldToViewportPoint(world.Value).z > 0)
                .OrderByDescending(c => c.depth).FirstOrDefault();
            if (cam == null) return null;
            var s = cam.WorldToScreenPoint(world.Value);
            return new Vector2(s.x, Screen.height - s.y);
        }

        static int heard; // how many of the sounds played the last show listed

        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene: " + Application.loadedLevelName);
            var live = Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList();
            // Only enabled GUITexts are listed. TextMeshes are listed without any enabled check.
            foreach (var t in live.SelectMany(g => g.GetComponents<GUIText>()).Where(t => t.enabled))
                sb.AppendLine($"text {t.name}: {t.text}");
            foreach (var t in live.SelectMany(g => g.GetComponents<TextMesh>()))
                sb.AppendLine($"text {t.name}: {t.text}");
            // A texture is listed if it is enabled, not fully transparent and overlaps the screen
            // at all. Its reported y is the top edge from the top of the screen: an inset at y 0
            // that is 128 high on an 800-pixel screen shows as y 672. The texture name appears in
            // brackets only when it differs from the object's name.
            var textures = live.SelectMany(g => g.GetComponents<GUITexture>()).Where(t => t.enabled && t.color.a > 0)
                .Select(t => (t.name, art: t.texture == null || t.texture.name == t.name ? "" : $" [{t.texture.name}]", r: t.GetScreenRect()))
                .Where(t => t.r.xMax > 0 && t.r.x < Screen.width && t.r.yMax > 0 && t.r.y < Screen.height)
                .Select(t => $"{t.name}{t.art} ({t.r.x:F0}, {Screen.height - t.r.yMax:F0}, {t.r.width:F0}x{t.r.height:F0})").ToList();
            if (textures.Count > 0) sb.AppendLine("textures on screen: " + string.Join(", ", textures));
            var images = live.SelectMany(g => g.GetComponents<UnityEngine.UI.Image>()).Where(i => i.enabled)
                .Select(i => i.name + (i.fillAmount < 1 ? $" (fill {i.fillAmount:0.##})" : "")).ToList();
            if (images.Count > 0) sb.AppendLine("images: " + string.Join(", ", images));
            bool Hit(GameObject g) => g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled || g.GetComponent<Collider2D>() != null && g.GetComponent<Collider2D>().enabled;
            // The screen bounds are inclusive. Scale is shown, by its x component alone, only when
            // the object's local scale is not exactly one.
            List<string> OnScreen(Func<GameObject, bool> which) => live.Where(which)
                .Select(g => (g, at: ScreenPoint(g))).Where(c => c.at != null && c.at.Value.x >= 0 && c.at.Value.x <= Screen.width && c.at.Value.y >= 0 && c.at.Value.y <= Screen.height)
                .Select(c => $"{c.g.name} ({c.at.Value.x:F0}, {c.at.Value.y:F0})" + (c.g.transform.localScale == Vector3.one ? "" : $" scale {c.g.transform.localScale.x:0.##}")).ToList();
            var colliders = OnScreen(Hit);
            if (colliders.Count > 0) sb.AppendLine("colliders on screen: " + string.Join(", ", colliders));
            // Objects already listed as colliders are left out here, so no object appears in both
            // lists.
            var art = OnScreen(g => !Hit(g) && g.GetComponent<Renderer>() != null && g.GetComponent<Renderer>().enabled);
            if (art.Count > 0) sb.AppendLine("renderers on screen: " + string.Join(", ", art));
            if (AudioSource.Played.Count > heard) sb.AppendLine("sounds since the last show: " + string.Join(", ", AudioSource.Played.Skip(heard)));
            // Moving heard to the current count means the next Show reports only sounds played
            // after this one.
            heard = AudioSource.Played.Count;
            foreach (var d in GUI.Drawn)
                sb.AppendLine($"gui {d.kind} {d.content} at ({d.rect.x:F0}, {d.rect.y:F0}, {d.rect.width:F0}x{d.rect.height:F0})");
            // TrimEnd drops the final line break that AppendLine leaves.
            return sb.ToString().TrimEnd();
        }

        /// <summary>
        /// Puts a script on an object as the editor would: its serialized fields as Unity leaves them (empty arrays and
        /// strings, a blank placeholder for art and sound), then FIELD=VALUE settings (a number, word, or the name of a
        /// scene object; names joined by commas for an array), all before its Awake.
        /// </summary>
        static string Add(string typeName, string objectName, string[] settings)
        {
            var type = Engine.FindType(typeName);
            // FindType has to return a Component type, because anything else cannot be added to an
            // object.
            if (type == null || !typeof(Component).IsAssignableFrom(type)) return "no script named " + typeName;
            // The first object with that exact name is used. If none is found, or no name was
            // given, the build step creates a new object named after the object or, failing that,
            // the script type.
            var go = objectName == null ? null : Engine.SceneObjects().FirstOrDefault(g => g.name == objectName);
            string error = null;
            Engine.Build(() =>
            {
                go ??= new GameObject(objectName ?? typeName);
                var script = go.AddComponent(type);
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Fields that are neither public nor marked SerializeField are skipped. So is
                    // any field that is already non-null, including every value-type field, since
                    // its boxed value is never null. Numbers and structs therefore keep the values
                    // the script gives them.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.GetValue(script) != null) continue;
                    if (f.FieldType.IsArray) f.SetValue(script, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType == typeof(string)) f.SetValue(script, "");
                    else if (Placeholder(f.FieldType)) f.SetValue(script, Resources.Load(f.Name, f.FieldType));
                }
                foreach (var setting in settings)
                {
                    // Splitting at the first '=' only lets a value itself contain '='. For
                    // example, "label=a=b" sets label to "a=b".
                    var pair = setting.Split('=', 2);
                    var field = type.GetField(pair[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    // An unknown field does not stop the other settings from being applied. Only
                    // the last such error is reported.
                    if (field == null) { error = "no field " + pair[0]; continue; }
                    field.SetValue(script, Value(field.FieldType, pair[1]));
                }
            });
            // One frame is stepped after building, so the new script has run before the reply.
            Engine.Step();
            // The component stays added even when a setting named an unknown field. The error
            // message simply replaces the success message.
            return error ?? $"added {typeName} to {go.name}";
        }

        /// <summary>
        /// Assets of these types are loaded from Resources by name rather than looked up among the
        /// scene's objects.
        /// </summary>
        static bool Placeholder(Type t) => typeof(Texture).IsAssignableFrom(t) || t == typeof(AudioClip) || t == typeof(GUISkin) || t == typeof(Material) || t == typeof(Font) || t == typeof(Sprite);

        static object Value(Type t, string text)
        {
            if (t.IsArray)
            {
                // Array values are split at commas and each element is converted by the same
                // rules. For example, "targets=A,B" on a GameObject[] field gives the scene
                // objects A and B.
                var names = text.Split(',');
                var a = Array.CreateInstance(t.GetElementType(), names.Length);
                for (int i = 0; i < names.Length; i++) a.SetValue(Value(t.GetElementType(), names[i]), i);
                return a;
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(t) && !Placeholder(t))
            {
                // The first scene object with the exact name is used. A missing object throws
                // ArgumentException.
                var go = Engine.SceneObjects().FirstOrDefault(g => g.name == text) ?? throw new ArgumentException("no object " + text);
                // For a GameObject field the object itself is returned. For a component field, the
                // component of that type on that object is returned, and a missing component
                // throws.
                return t == typeof(GameObject) ? go : go.GetComponent(t) ?? throw new ArgumentException(text + " has no " + t.Name);
            }
            if (Placeholder(t)) return Resources.Load(text, t);
            // Enum names ignore case.
            if (t.IsEnum) return Enum.Parse(t, text, true);
            // Text is converted with invariant culture, so "1.5" means one and a half for a float
            // field in any locale.
            return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }
    }
}
