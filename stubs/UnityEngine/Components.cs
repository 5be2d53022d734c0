// Stand-in for Unity: audio (recorded, silent), Animation/Animator state with host-attached animation events,
// NavMeshAgent (straight-line moves), renderers, lights and particles (no drawing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity components as plain state that the player loop in Engine reads. Animation and
    /// Animator queue the host's events through Animation.Fire, and Engine's frame delivers them
    /// with FireEvents. Engine calls NavMeshAgent.MoveAll each frame to move the agents. AudioClip
    /// reports 44100 samples and a frequency of 44100 whatever its length, where Unity's sample
    /// count follows the clip's length.
    /// </summary>
    public class AudioClip : Object { public float length { get; set; } = 1; public int samples => 44100; public int frequency => 44100; }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }


    /// <summary>Nothing sounds: every play is recorded in AudioSource.Played (clip names) for the host and tests.</summary>
    public class AudioSource : Behaviour
    {
        public static readonly List<string> Played = new List<string>();
        public AudioClip clip;
        public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500, spatialBlend, panStereo, dopplerLevel = 1;
        public bool loop, mute, playOnAwake = true, ignoreListenerVolume, bypassEffects;
        float startedAt = -1;
        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length);
        /// <summary>
        /// The setter is ignored; in Unity, setting time seeks playback to that point.
        /// </summary>
        public float time { get => startedAt < 0 ? 0 : Time.time - startedAt; set { } }
        static void Record(AudioClip c) { if (c != null) Played.Add(c.name); }
        public void Play() { startedAt = Time.time; Record(clip); }
        /// <summary>
        /// The delay is ignored and playing starts at once, unlike Unity, which waits that many
        /// samples first.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void Stop() { startedAt = -1; }
        /// <summary>
        /// Pause forgets the position as Stop does, so time reads 0; a paused Unity source keeps
        /// its time.
        /// </summary>
        public void Pause() { startedAt = -1; }
        public void PlayOneShot(AudioClip c) => Record(c);
        public void PlayOneShot(AudioClip c, float volumeScale) => Record(c);
        public static void PlayClipAtPoint(AudioClip c, Vector3 p) => Record(c);
        public static void PlayClipAtPoint(AudioClip c, Vector3 p, float v) => Record(c);
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationClip : Object
    {
        public float length = 1;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1, weight = 1, time;
        public float length = 1;
        public bool enabled;
        public WrapMode wrapMode;
        public int layer;
        public AnimationClip clip;
        public void AddMixingTransform(Transform t) { }
        public void AddMixingTransform(Transform t, bool recursive) { }
    }

    /// <summary>A named animation event, as a clip asset would hold: a message sent to the GameObject after a delay.</summary>
    internal class AnimEvent { public string trigger; public int? value; public float delay; public string method; public object arg; }

    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal readonly List<AnimEvent> events = new List<AnimEvent>();
        static readonly List<(Behaviour src, string method, object arg, float at, string state, float started)> scheduled = new List<(Behaviour, string, object, float, string, float)>();
        public AnimationClip clip;
        public bool playAutomatically = true, animatePhysics;
        public WrapMode wrapMode;
        string current; float startedAt;

        /// <summary>Host side: when the state plays, send method to this GameObject after delay seconds (an event in the clip).</summary>
        public void AddEvent(string state, float delay, string method, object arg = null) => events.Add(new AnimEvent { trigger = state, delay = delay, method = method, arg = arg });
        /// <summary>Host side: sets a state's length (a blank clip lasts one second).</summary>
        public AnimationState AddState(string name, float length) { var s = this[name]; s.length = length; return s; }

        public AnimationState this[string name]
        {
            get
            {
                if (name == null) return null;
                // An unknown name gets a new one-second state, so Play succeeds for any name;
                // Unity gives null here, and its Play returns false.
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
                return s;
            }
        }
        public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
        public string Current => current;

        public bool Play() => Play(clip?.name ?? states.Keys.FirstOrDefault());
        public bool Play(string name) { if (name == null) return false; var s = this[name]; s.enabled = true; s.time = 0; current = name; startedAt = Time.time; Fire(events, name, null, this); return true; }
        public bool Play(string name, PlayMode mode) => Play(name);
        public bool Play(PlayMode mode) => Play();
        public void CrossFade(string name) => Play(name);
        /// <summary>
        /// The fade time is ignored and the state switches at once, where Unity blends over that
        /// time.
        /// </summary>
        public void CrossFade(string name, float fade) => Play(name);
        public void CrossFade(string name, float fade, PlayMode mode) => Play(name);
        /// <summary>
        /// Plays at once, where Unity waits for the playing animations to finish.
        /// </summary>
        public AnimationState PlayQueued(string name) { Play(name); return this[name]; }
        public AnimationState PlayQueued(string name, QueueMode q) => PlayQueued(name);
        public AnimationState CrossFadeQueued(string name) => PlayQueued(name);
        public AnimationState CrossFadeQueued(string name, float fade, QueueMode q) => PlayQueued(name);
        public void Blend(string name) { }
        public void Blend(string name, float w) { }
        public void Blend(string name, float w, float fade) { }
        public void Stop() { current = null; foreach (var s in states.Values) s.enabled = false; }
        public void Stop(string name) { if (current == name) current = null; this[name].enabled = false; }
        public void Rewind() { startedAt = Time.time; }
        public void Rewind(string name) { if (current == name) startedAt = Time.time; }
        bool Running(string name)
        {
            var s = this[name];
            var mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
            return (Time.time - startedAt) * Math.Abs(s.speed == 0 ? 1 : s.speed) < s.length;
        }
        public bool isPlaying => current != null && Running(current);
        public bool IsPlaying(string name) => current == name && Running(name);

        internal static void Fire(List<AnimEvent> list, string trigger, int? value, Behaviour src)
        {
            foreach (var e in list.Where(e => e.trigger == trigger && (e.value == null || e.value == value)))
                scheduled.Add((src, e.method, e.arg, Time.time + e.delay, trigger, Time.time));
        }
        internal static void FireEvents()
        {
            foreach (var s in scheduled.Where(s => Time.time >= s.at - 1e-5f).ToList())
            {
                scheduled.Remove(s);
                // A disabled Animator/Animation does not play, so its clips' events do not fire.
                if (s.src && s.src.isActiveAndEnabled) s.src.gameObject.SendMessage(s.method, s.arg, SendMessageOptions.DontRequireReceiver);
                // A looping clip that is still playing (not replayed since) reaches its events again each cycle.
                if (s.src is Animation an && an.isActiveAndEnabled && an.current == s.state && an.startedAt == s.started && (an[s.state].wrapMode != WrapMode.Default ? an[s.state].wrapMode : an.wrapMode) == WrapMode.Loop)
                    scheduled.Add(s with { at = s.at + an[s.state].length / Math.Abs(an[s.state].speed == 0 ? 1 : an[s.state].speed) });
            }
        }
        internal static void ClearEvents() => scheduled.Clear();
    }


    /// <summary>Keeps its parameters and the state last played; events the host attaches fire when a parameter takes a value or a state plays.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal readonly List<AnimEvent> events = new List<AnimEvent>();
        public float speed = 1;
        public string CurrentState { get; private set; }
        /// <summary>Host side: the controller's default state; it plays (firing its events) each time the Animator is enabled on an active object, as Unity restarts the controller then.</summary>
        public string defaultState;
        internal void Restart() { if (defaultState != null) Play(defaultState); }

        /// <summary>Host side: when integer parameter `parameter` takes `value`, send method after delay seconds.</summary>
        public void AddEvent(string parameter, int value, float delay, string method, object arg = null) => events.Add(new AnimEvent { trigger = parameter, value = value, delay = delay, method = method, arg = arg });
        /// <summary>Host side: when state `state` plays (Play or a trigger of that name), send method after delay seconds.</summary>
        public void AddEvent(string state, float delay, string method, object arg = null) => events.Add(new AnimEvent { trigger = state, delay = delay, method = method, arg = arg });

        public void SetInteger(string n, int v) { parameters[n] = v; Animation.Fire(events, n, v, this); }
        public int GetInteger(string n) => parameters.TryGetValue(n, out var v) && v is int i ? i : 0;
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public void SetFloat(string n, float v, float damp, float dt) { parameters[n] = v; }
        public float GetFloat(string n) => parameters.TryGetValue(n, out var v) && v is float f ? f : 0;
        public void Play(string state) { CurrentState = state; Animation.Fire(events, state, null, this); }
        public void Play(string state, int layer) => Play(state);
        public void Play(string state, int layer, float t) => Play(state);
        public void CrossFade(string state, float t) => Play(state);
        public void Update(float dt) { }
    }


    /// <summary>No nav mesh: the agent moves its transform straight towards the destination at speed, turning to face it.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120, acceleration = 8, stoppingDistance, radius = 0.5f, height = 2, baseOffset;
        public bool autoBraking = true, updateRotation = true, updatePosition = true, autoRepath = true;
        Vector3 target; bool hasTarget, stopped;
        public Vector3 destination { get => hasTarget ? target : transform.position; set => SetDestination(value); }
        public bool SetDestination(Vector3 p) { target = p; hasTarget = true; return true; }
        public void Stop() { stopped = true; }
        public void Stop(bool stopUpdates) { stopped = true; }
        public Vector3 velocity { get; set; }
        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        internal static void MoveAll(float dt)
        {
            foreach (var a in Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<NavMeshAgent>()).ToList())
                if (a.enabled && a.hasTarget && !a.stopped) a.Move(dt);
        }
        void Move(float dt)
        {
            var pos = transform.position; var to = new Vector3(target.x, pos.y, target.z);
            float dist = Vector3.Distance(pos, to);
            if (dist <= Math.Max(stoppingDistance, 1e-3f)) { velocity = Vector3.zero; return; }
            // Moves at full speed from the first frame, ignoring the acceleration and autoBraking
            // that Unity applies.
            var next = Vector3.MoveTowards(pos, to, speed * dt);
            velocity = dt > 0 ? (next - pos) / dt : Vector3.zero;
            if (updatePosition) transform.position = next;
            // Snaps to face the target, where Unity turns the agent at angularSpeed.
            if (updateRotation && (to - pos).sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(to - pos);
        }
    }


    public class Renderer : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        public Material material { get => materials[0]; set => materials[0] = value; }
        /// <summary>
        /// Both are the same object; Unity's material gives a renderer its own copy and leaves
        /// sharedMaterial as the asset.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials = { new Material() };
        public bool castShadows, receiveShadows;
        /// <summary>
        /// Built from position and lossyScale, not from the mesh as Unity's world bounds are.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
    public class ParticleRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time = 1, startWidth = 1, endWidth; public bool autodestruct; }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }
    public class MeshFilter : Component { public Mesh mesh = new Mesh(), sharedMesh; }

    public enum LightType { Spot, Directional, Point }
    public class Light : Behaviour { public float intensity = 1, range = 10, spotAngle = 30; public Color color = Color.white; public LightType type; }

    public class ParticleEmitter : Component { public bool emit = true; public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission; public void Emit() { } public void ClearParticles() { } }
    public class Skybox : Behaviour { public Material material; }
}
