// Stand-in for Unity: Time, Debug, Application, Screen, Resources, PlayerPrefs, WWW, attributes and small assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// No smoothing is done: this is simply the last frame's deltaTime, unlike Unity's smoothed
        /// value.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// fixedTime equals time here; it does not step by fixedDeltaTime as it does in Unity.
        /// </summary>
        public static float fixedTime => time;
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }
        static float levelStart;
        internal static void Reset() { time = deltaTime = unscaledDeltaTime = unscaledTime = levelStart = 0; timeScale = 1; frameCount = 0; }
        internal static void Advance(float dt) { frameCount++; unscaledDeltaTime = dt; unscaledTime += dt; deltaTime = dt * timeScale; time += deltaTime; }
        internal static void LevelLoaded() { levelStart = time; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => Engine.Report(e, null, "LogException");
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WebGLPlayer }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1 : 0;
    }

    public static class Application
    {
        /// <summary>Setting: UNITY_INTERNET=1 (or the host or a test) makes the network reachable.</summary>
        public static NetworkReachability internetReachability { get; set; } = DefaultReachability;
        internal static NetworkReachability DefaultReachability => Environment.GetEnvironmentVariable("UNITY_INTERNET") == "1" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        public static string loadedLevelName => Engine.LoadedScene;
        /// <summary>
        /// The platform is always Android here, whatever machine runs the code, unlike in Unity.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string version => "1.0";
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; private set; }
        public static void LoadLevel(string name) => Engine.RequestScene(name);
        public static void LoadLevel(int index) => Engine.RequestScene(index);
        /// <summary>
        /// The scene request is queued and the operation is reported done at once, with progress 1.
        /// In Unity, an async load finishes over later frames.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestScene(name); return new AsyncOperation { isDone = true }; }
        public static AsyncOperation LoadLevelAsync(int index) { Engine.RequestScene(index); return new AsyncOperation { isDone = true }; }
        public static float GetStreamProgressForLevel(string name) => Engine.HasScene(name) ? 1 : 0;
        public static float GetStreamProgressForLevel(int index) => Engine.SceneName(index) != null ? 1 : 0;
        public static void Quit() { QuitRequested = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
    }


    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 800;
    }


    public static class SystemInfo
    {
        public static bool supportsImageEffects => true;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        /// <summary>
        /// The bytes are the text re-encoded as UTF-8, and Load reads every file as text. So binary
        /// content in a .bytes file does not come back as stored, unlike in Unity.
        /// </summary>
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>The folder the build copies src/Resources to.</summary>
        public static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, null);
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (Engine.prefabs.TryGetValue(path, out var asset) && (type == null || type.IsInstanceOfType(asset))) return asset;
            if (type == null || type == typeof(TextAsset) || type == typeof(Object))
                foreach (var ext in new[] { ".xml", ".txt", ".json", ".bytes", ".csv" })
                {
                    var file = Path.Combine(Folder, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            // Untyped, a path under a sounds folder loads a sound.
            if (type == null && path.IndexOf("sounds/", StringComparison.OrdinalIgnoreCase) >= 0) type = typeof(AudioClip);
            if (type == null || type == typeof(GameObject) || type == typeof(TextAsset) || type == typeof(Object)) return null;
            // Art and sound are not shipped: a blank placeholder of that name stands in.
            if (!placeholders.TryGetValue((path, type), out var ph))
            {
                // Where Unity returns null for a missing asset, this stub returns a blank instance
                // of the type. It is created once per path and type, then reused.
                ph = (Object)Activator.CreateInstance(type);
                ph.name = Path.GetFileName(path);
                placeholders[(path, type)] = ph;
            }
            return ph;
        }
    }

    /// <summary>Kept in memory and written to the file Engine settings name (PLAYERPREFS_PATH, else playerprefs.json here).</summary>
    public static class PlayerPrefs
    {
        const string NullKey = "\u0001null";
        static Dictionary<string, JsonElement> values;
        static string path;
        public static string FilePath
        {
            get => path ??= Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json");
            set { path = value; values = null; }
        }
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values != null) return values;
                values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        internal static void Reload() { values = null; }
        static string K(string key) => key ?? NullKey;
        /// <summary>
        /// Every set writes the whole file at once, whereas Unity holds changes until Save or quit.
        /// </summary>
        static void Set(string key, object v) { Values[K(key)] = JsonSerializer.SerializeToElement(v); Save(); }
        public static void SetInt(string key, int v) => Set(key, v);
        public static void SetFloat(string key, float v) => Set(key, v);
        public static void SetString(string key, string v) => Set(key, v ?? "");
        public static int GetInt(string key, int def = 0) => Values.TryGetValue(K(key), out var e) && e.ValueKind == JsonValueKind.Number ? (e.TryGetInt32(out var i) ? i : (int)e.GetSingle()) : def;
        public static float GetFloat(string key, float def = 0) => Values.TryGetValue(K(key), out var e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : def;
        public static string GetString(string key, string def = "") => Values.TryGetValue(K(key), out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : def;
        public static bool HasKey(string key) => Values.ContainsKey(K(key));
        public static void Save()
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
        /// <summary>Every saved key and value, for the host's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, string>> All() =>
            Values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => new KeyValuePair<string, string>(p.Key == NullKey ? "(null)" : p.Key, p.Value.ToString()));
    }

    /// <summary>Downloads for real with HttpClient. Setting: WWW.HostOverride (env WWW_HOST, e.g. http://127.0.0.1:8080)
    /// replaces the scheme and host of every URL, so a test serves the file on this machine.</summary>
    public class WWW
    {
        public static string HostOverride = Environment.GetEnvironmentVariable("WWW_HOST");
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly System.Threading.Tasks.Task<string> task;
        public string url { get; }
        public WWW(string url)
        {
            this.url = url;
            var target = url;
            if (!string.IsNullOrEmpty(HostOverride)) { var u = new Uri(url); target = HostOverride.TrimEnd('/') + u.PathAndQuery; }
            task = System.Threading.Tasks.Task.Run(async () =>
            {
                var resp = await client.GetAsync(target);
                resp.EnsureSuccessStatusCode();
                return await resp.Content.ReadAsStringAsync();
            });
        }
        public bool isDone => task.IsCompleted;
        /// <summary>A coroutine waiting on the download: the host's clock runs far faster than real time, so the frame waits
        /// (up to the request timeout) and the download takes no game time, as on a fast network.</summary>
        internal bool Finish() { try { task.Wait(); } catch (AggregateException) { } return true; }
        public float progress => isDone ? 1 : 0;
        public string error { get { if (!task.IsCompleted) return null; return task.IsFaulted ? (task.Exception.InnerException?.Message ?? "error") : null; } }
        public string text { get { try { task.Wait(); } catch { } return task.IsCompletedSuccessfully ? task.Result : ""; } }
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class Range : Attribute { public Range(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class Tooltip : Attribute { public Tooltip(string t) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class Header : Attribute { public Header(string t) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class Multiline : Attribute { public Multiline() { } public Multiline(int n) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; }
    }
}
