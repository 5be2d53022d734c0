// Stand-in for Unity: the player loop the host drives (scenes, lifecycle, coroutines, Invoke, time, destroy).
// Plain, single-threaded and deterministic; the host advances a simulated clock with Engine.Step/Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly string[] LayerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Animal", "Weapon", "Bullet", "Ground", "UI3D", "Help", "Enemy" };
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> pending = new List<Component>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, string> sceneNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Action<float>> tickers = new List<Action<float>>();
        static int suspend;
        static string pendingScene;
        static float fixedAccumulator;

        /// <summary>Every exception a script threw (Unity logs and goes on; tests look here).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string LoadedScene { get; private set; } = "";
        public static int LoadedSceneIndex { get; private set; }

        class InvokeEntry { public MonoBehaviour mb; public string method; public float at, rate; }

        /// <summary>Forgets everything: scenes stay registered, objects, time, input and GUI state go.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) go.destroyed = true;
            objects.Clear(); pending.Clear(); destroyQueue.Clear(); invokes.Clear(); tickers.Clear(); prefabs.Clear(); Errors.Clear();
            suspend = 0; pendingScene = null; RequestedScene = null; fixedAccumulator = 0; LoadedScene = "";
            Time.Reset(); Input.Reset(); GUI.Reset(); Screen.width = 1280; Screen.height = 800;
            // Seeding Random with 1 makes each run repeat the same sequence; Unity seeds it
            // differently at each start.
            AudioListener.volume = 1; Random.InitState(1); PlayerPrefs.Reload(); Animation.ClearEvents(); AudioSource.Played.Clear(); Physics.colliders.Clear();
            Application.internetReachability = Application.DefaultReachability;
        }

        // ---------- registration by the host ----------
        public static void RegisterScene(string name, Action build) { scenes[name] = build; sceneNames[name] = name; }
        public static void RegisterScene(string name, int index, Action build) { RegisterScene(name, build); sceneIndex[index] = name; }
        static readonly Dictionary<int, string> sceneIndex = new Dictionary<int, string>();
        public static bool HasScene(string name) => scenes.ContainsKey(name);
        /// <summary>Keeps a prefab (or other asset) for Resources.Load; the object leaves the scene.</summary>
        public static void RegisterPrefab(string path, Object asset)
        {
            if (asset is GameObject go) MarkAsset(go);
            prefabs[path] = asset;
        }
        public static GameObject MarkAsset(GameObject go)
        {
            foreach (var t in go.transform.GetComponentsInChildren<Transform>(true)) { t.gameObject.isAsset = true; pending.RemoveAll(c => c.gameObject == t.gameObject); }
            return go;
        }
        /// <summary>Runs something every frame (tweens of the plugin stand-ins).</summary>
        public static void AddTicker(Action<float> tick) { tickers.Add(tick); }

        // ---------- scenes ----------
        /// <summary>The scene last asked for by Application.LoadLevel (even one no builder is registered for).</summary>
        public static string RequestedScene { get; private set; }
        internal static void RequestScene(string name)
        {
            RequestedScene = name;
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: the host registered no builder for it"); return; }
            pendingScene = name;
        }
        internal static void RequestScene(int index) { if (sceneIndex.TryGetValue(index, out var n)) RequestScene(n); else Debug.LogError("Scene " + index + " couldn't be loaded"); }
        public static string SceneName(int index) => sceneIndex.TryGetValue(index, out var n) ? n : null;
        public static int SceneIndex(string name) => sceneIndex.FirstOrDefault(p => string.Equals(p.Value, name, StringComparison.OrdinalIgnoreCase)).Key;

        /// <summary>Loads a scene now: the old scene's objects go, the builder makes the new ones, then Awake/OnEnable run.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("no scene builder for " + name);
            pendingScene = null;
            foreach (var go in objects.Where(g => !g.isAsset && !g.keep && g.transform.parent == null).ToList()) DestroyNow(go);
            invokes.RemoveAll(i => i.mb.destroyed);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            tickers.Clear();
            LoadedScene = sceneNames[name];
            LoadedSceneIndex = SceneIndex(name);
            Time.LevelLoaded();
            Build(build);
        }

        /// <summary>Creates objects with Awake/OnEnable held back until the whole batch exists, as a scene load does.</summary>
        public static void Build(Action build)
        {
            suspend++;
            try { build(); }
            finally { suspend--; }
            if (suspend == 0) Flush();
        }

        static void Flush()
        {
            while (pending.Count > 0)
            {
                var batch = pending.ToList(); pending.Clear();
                foreach (var c in batch) if (!c.destroyed && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Wake(c);
            }
        }

        internal static void Register(GameObject go) => objects.Add(go);
        public static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && !g.isAsset).ToList();

        internal static void ComponentAdded(Component c)
        {
            if (c is Collider col) Physics.colliders.Add(col);
            if (suspend > 0 || c.gameObject.isAsset) { pending.Add(c); return; }
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
            }
            else if (c is Animation an && an.enabled && an.playAutomatically && an.clip != null) an.Play(); // the default clip starts when its object is enabled
            else if (c is Animator ar && ar.enabled) ar.Restart(); // so does the controller's default state
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (var t in go.transform.GetComponentsInChildren<Transform>(true))
            {
                var g = t.gameObject;
                if (g != go && !g.selfActive) continue;
                if (g.isAsset) continue;
                foreach (var c in g.components.ToList())
                {
                    if (nowActive && (c is MonoBehaviour || c is Animation || c is Animator)) { if (suspend > 0) { if (!pending.Contains(c)) pending.Add(c); } else Wake(c); }
                    else if (!nowActive && c is MonoBehaviour mb) { mb.coroutines.ForEach(r => r.done = true); if (mb.awoken && mb.enabled) Call(mb, "OnDisable"); }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (b is Animator ar && enabled && b.gameObject.activeInHierarchy && !b.gameObject.isAsset && suspend == 0) ar.Restart();
            if (!(b is MonoBehaviour mb) || !b.gameObject.activeInHierarchy || b.gameObject.isAsset || suspend > 0) return;
            if (enabled) { if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); } Call(mb, "OnEnable"); }
            else if (mb.awoken) Call(mb, "OnDisable");
        }

        // ---------- destroy and clone ----------
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            destroyQueue.Add((obj, Time.time + Math.Max(0, t)));
        }

        public static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is Transform) obj = ((Transform)obj).gameObject;
            if (obj is GameObject go)
            {
                foreach (var t in go.transform.GetComponentsInChildren<Transform>(true).Reverse())
                {
                    var g = t.gameObject;
                    bool wasActive = g.activeInHierarchy;
                    foreach (var c in g.components.ToList()) DestroyComponent(c, wasActive);
                    g.destroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c) { DestroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool wasActive)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                mb.coroutines.ForEach(r => r.done = true);
                if (mb.awoken && wasActive && mb.enabled) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            if (c is Collider col) Physics.colliders.Remove(col);
            c.destroyed = true;
            invokes.RemoveAll(i => i.mb == c);
        }

        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Unity's Instantiate would hand back a new copy of such an asset, a Material for
            // example.
            if (src == null) return original; // plain assets are shared, as a placeholder has no state to copy
            var map = new Dictionary<Object, Object>();
            suspend++;
            GameObject copy;
            try
            {
                copy = CloneTree(src, null, map);
                copy.name = src.name + "(Clone)";
                foreach (var pair in map.ToList()) if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                if (pos.HasValue) copy.transform.position = pos.Value;
                if (rot.HasValue) copy.transform.rotation = rot.Value;
            }
            finally { suspend--; }
            if (suspend == 0) Flush();
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.selfActive = src.selfActive;
            map[src] = go; map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.Attach(go);
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledSilently(b.enabled);
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
            foreach (var c in go.components) if (!(c is Transform)) ComponentAdded(c);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a && !(v is string))
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(MapValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) n.Add(MapValue(e, map));
                return n;
            }
            // Any other reference, such as a plain Serializable class instance or a Dictionary, is
            // shared by the original and the clone. Unity instead gives the clone its own copy of
            // serializable class fields, and leaves fields it does not serialize at the clone's
            // initial values.
            return v;
        }

        // ---------- messages ----------
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methodCache[(type, name)] = m;
        }

        public static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);

        /// <summary>Calls a method by name; an IEnumerator result starts as a coroutine. False if the object has no such method.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { hasArg || arg != null ? arg : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
                var r = m.Invoke(mb, args);
                if (r is IEnumerator e) StartCoroutine(mb, e, name);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException, mb, name); }
            catch (ArgumentException ex) { Report(ex, mb, name); }
            return true;
        }

        internal static void Report(Exception ex, Object where, string method)
        {
            Errors.Add(ex);
            Console.Error.WriteLine($"{ex.GetType().Name} in {where?.GetType().Name}.{method} on {where?.name}: {ex.Message}\n{ex.StackTrace}");
        }

        internal static bool Send(GameObject go, string method, object value)
        {
            bool any = false;
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed && FindMethod(mb.GetType(), method) != null) { Call(mb, method, value, value != null); any = true; }
            return any;
        }

        // ---------- coroutines and Invoke ----------
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy && !mb.gameObject.isAsset && suspend == 0)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, methodName = name };
            co.stack.Push(routine);
            mb.coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.wait = null;
            while (!co.done && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Report(ex, co.owner, co.methodName ?? "coroutine"); co.done = true; break; }
                if (!more) { co.stack.Pop(); continue; }
                var cur = top.Current;
                if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = cur switch
                {
                    WaitForSeconds w => (object)(Time.time + w.seconds, Time.frameCount),
                    null => Time.frameCount,
                    _ => cur,
                };
                // WaitForFixedUpdate here waits only for a later frame. Unity resumes the
                // coroutine after the next fixed step, which may come several times in a frame or
                // not at all.
                if (cur is null || cur is WaitForFixedUpdate || cur is int || cur is float) co.wait = Time.frameCount;
                return;
            }
            co.done = true;
            co.owner.coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.wait;
            if (endOfFrame) return w is WaitForEndOfFrame;
            return w switch
            {
                int frame => Time.frameCount > frame,
                ValueTuple<float, int> w2 => Time.time >= w2.Item1 - 1e-5f && Time.frameCount > w2.Item2,
                Coroutine inner => inner.done,
                WWW www => www.Finish(),
                AsyncOperation op => op.isDone,
                WaitForEndOfFrame _ => false,
                _ => true,
            };
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var go in SceneObjects())
                foreach (var c in go.components.ToList())
                    if (c is MonoBehaviour mb && mb.coroutines.Count > 0)
                        foreach (var co in mb.coroutines.ToList())
                        {
                            if (co.done) { mb.coroutines.Remove(co); continue; }
                            if (Ready(co, endOfFrame)) Advance(co);
                        }
        }

        internal static void Invoke(MonoBehaviour mb, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { mb = mb, method = method, at = Time.time + time, rate = rate });
        internal static void CancelInvoke(MonoBehaviour mb, string method) => invokes.RemoveAll(i => i.mb == mb && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour mb, string method) => invokes.Any(i => i.mb == mb && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var i in invokes.OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i) || Time.time < i.at - 1e-5f) continue;
                if (i.mb.destroyed) { invokes.Remove(i); continue; }
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                if (i.mb.gameObject.activeInHierarchy || i.rate <= 0) Call(i.mb, i.method);
            }
        }

        // ---------- the frame ----------
        static IEnumerable<MonoBehaviour> Live() =>
            SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).ToList();

        static void Each(string message, bool needsStart = true)
        {
            foreach (var mb in Live())
                if (!mb.destroyed && mb.enabled && mb.awoken && (mb.started || !needsStart) && mb.gameObject.activeInHierarchy) Call(mb, message);
        }

        static void RunStarts()
        {
            foreach (var mb in Live())
                if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.started = true; Call(mb, "Start"); }
        }

        /// <summary>Plays one frame of dt seconds of real time.</summary>
        public static void Step(float dt = FrameTime)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.timeScale > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Triggers();
            }
            Input.SendMouseEvents();
            Each("Update");
            NavMeshAgent.MoveAll(Time.deltaTime);
            RunInvokes();
            RunCoroutines(false);
            foreach (var t in tickers.ToList()) t(Time.deltaTime);
            RunStarts();
            Each("LateUpdate");
            GUI.BeginFrame();
            Each("OnGUI");
            Animation.FireEvents();
            RunCoroutines(true);
            foreach (var d in destroyQueue.Where(d => Time.time >= d.at - 1e-5f).ToList()) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            if (pendingScene != null) LoadScene(pendingScene);
        }

        /// <summary>Plays frames for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Step();
        }
    }
}
