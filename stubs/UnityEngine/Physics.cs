// Stand-in for Unity: colliders, rigidbodies, raycasts (3D and 2D), trigger messages and cameras.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        public bool isTrigger;
        public PhysicMaterial material, sharedMaterial;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        /// <summary>Box in local space (centre, size) that the collider fills.</summary>
        internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.one);
        public Bounds bounds
        {
            get
            {
                var lb = LocalBox; var b = new Bounds(transform.TransformPoint(lb.center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(lb.center + Vector3.Scale(lb.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
                return b;
            }
        }
        internal virtual bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            // Ray against the oriented local box.
            var lb = LocalBox;
            var o = transform.InverseTransformPoint(ray.origin);
            var d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = 0;
            normal = Vector3.zero; distance = 0;
            for (int i = 0; i < 3; i++)
            {
                float mn = lb.min[i], mx = lb.max[i];
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < mn || o[i] > mx) return false; continue; }
                float t1 = (mn - o[i]) / d[i], t2 = (mx - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; axis = i; }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmax < 0) return false;
            float t = Math.Max(tmin, 0);
            var local = o + d * t;
            distance = (transform.TransformPoint(local) - ray.origin).magnitude;
            var n = Vector3.zero; n[axis] = -Math.Sign(d[axis]); normal = transform.TransformDirection(n).normalized;
            return true;
        }
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            if (!Intersect(ray, out var dist, out var n) || dist > maxDistance) return false;
            hit = new RaycastHit { collider = this, distance = dist, point = ray.GetPoint(dist), normal = n };
            return true;
        }
    }
    public class PhysicMaterial : Object { }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds LocalBox => new Bounds(center, size);
    }
    public class CharacterController : Collider
    {
        public Vector3 center; public float radius = 0.5f, height = 2, slopeLimit = 45, stepOffset = 0.3f;
        public Vector3 velocity { get; private set; }
        /// <summary>
        /// Every collider in this stub is tested as an oriented box. A CharacterController is a box
        /// whose width is twice its radius, unlike in Unity, where it is a capsule.
        /// </summary>
        internal override Bounds LocalBox => new Bounds(center, new Vector3(radius * 2, height, radius * 2));
        /// <summary>
        /// Move here only shifts the transform by the motion and always returns None, so nothing
        /// can block it. Unity's CharacterController slides along colliders and reports Sides,
        /// Above or Below flags.
        /// </summary>
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero; return CollisionFlags.None; }
    }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    /// <summary>Moves its transform by its velocity each physics step; gravity pulls unless kinematic.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
        public RigidbodyInterpolation interpolation;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return;
            velocity += mode switch { ForceMode.Force => f / mass * Time.fixedDeltaTime, ForceMode.Acceleration => f * Time.fixedDeltaTime, ForceMode.Impulse => f / mass, _ => f };
        }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        /// <summary>
        /// Step moves the body through everything. There is no collision response and no
        /// OnCollision message, unlike in Unity, where rigidbodies collide. Rotation and
        /// angularVelocity are never applied either.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity *= Math.Max(0, 1 - drag * dt);
            transform.position += velocity * dt;
        }
    }

    public static class Physics
    {
        internal static readonly List<Collider> colliders = new List<Collider>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~4;

        static IEnumerable<Collider> Live() => colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && !c.gameObject.isAsset).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default; bool found = false;
            foreach (var c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.isTrigger && c.gameObject.layer == 2) continue;
                if (c.Raycast(ray, out var h, maxDistance) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
            }
            return found;
        }
        public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float maxDistance, int layerMask) => Raycast(new Ray(origin, dir), out hit, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float maxDistance) => Raycast(new Ray(origin, dir), out hit, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit) => Raycast(new Ray(origin, dir), out hit);
        public static bool Raycast(Vector3 origin, Vector3 dir, float maxDistance) => Raycast(new Ray(origin, dir), out _, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 dir, float maxDistance, int layerMask) => Raycast(new Ray(origin, dir), out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 dir) => Raycast(new Ray(origin, dir), out _);
        public static bool Raycast(Ray ray, float maxDistance) => Raycast(ray, out _, maxDistance);
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => Raycast(ray, out _, maxDistance, layerMask);
        public static bool Linecast(Vector3 a, Vector3 b) => Raycast(new Ray(a, b - a), out _, (b - a).magnitude);
        public static bool Linecast(Vector3 a, Vector3 b, out RaycastHit hit) => Raycast(new Ray(a, b - a), out hit, (b - a).magnitude);
        public static void IgnoreLayerCollision(int a, int b) => IgnoreLayerCollision(a, b, true);
        public static void IgnoreLayerCollision(int a, int b, bool ignore) { if (ignore) { ignoredLayers.Add((a, b)); ignoredLayers.Add((b, a)); } else { ignoredLayers.Remove((a, b)); ignoredLayers.Remove((b, a)); } }

        /// <summary>One physics step: rigidbodies move, then OnTriggerEnter/Stay/Exit go to overlapping colliders where one is a trigger and one side has a Rigidbody or CharacterController.</summary>
        internal static void Triggers()
        {
            foreach (var rb in Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList()) rb.Step(Time.fixedDeltaTime);
            var live = Live().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (!(a.isTrigger || b.isTrigger) || a.transform.root == b.transform.root) continue;
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null && !(a is CharacterController) && !(b is CharacterController)) continue;
                    // Overlap is judged by world-axis bounds boxes, so rotated or curved colliders
                    // can report trigger contact here where Unity, which tests the real shapes,
                    // would not.
                    if (ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer)) || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    string msg = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    a.gameObject.SendMessage(msg, b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage(msg, a, SendMessageOptions.DontRequireReceiver);
                }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
            {
                if (!a.destroyed) a.gameObject.SendMessage("OnTriggerExit", b, SendMessageOptions.DontRequireReceiver);
                if (!b.destroyed) b.gameObject.SendMessage("OnTriggerExit", a, SendMessageOptions.DontRequireReceiver);
            }
            touching.Clear(); touching.UnionWith(now);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Rect WorldRect => new Rect(transform.position.x - 0.5f, transform.position.y - 0.5f, 1, 1);
        public bool OverlapPoint(Vector2 p) => WorldRect.Contains(p);
        public Bounds bounds { get { var r = WorldRect; return new Bounds(new Vector3(r.center.x, r.center.y, transform.position.z), new Vector3(r.width, r.height, 0)); } }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 center { get => offset; set => offset = value; }
        internal override Rect WorldRect
        {
            get { var s = transform.lossyScale; var c = transform.TransformPoint(offset); float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y); return new Rect(c.x - w / 2, c.y - h / 2, w, h); }
        }
    }
    /// <summary>
    /// The circle is tested as its enclosing square, so a point near a corner counts as inside,
    /// unlike in Unity. Only the x scale sets the radius.
    /// </summary>
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; internal override Rect WorldRect { get { var c = transform.TransformPoint(offset); float r = radius * Math.Abs(transform.lossyScale.x); return new Rect(c.x - r, c.y - r, r * 2, r * 2); } } }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public float distance { get; set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, -5);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, -5);
        /// <summary>Marches along the ray; a zero direction tests the origin point alone, as a tap does.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var live = Engine.SceneObjects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            var dir = direction.normalized;
            // The ray is sampled every 0.05 units, up to 1000 units at most. Colliders thinner
            // than a step can be missed, and point and distance are rounded to a step, unlike in
            // Unity, which finds the exact crossing.
            float max = dir == Vector2.zero ? 0 : Math.Min(distance, 1000f);
            for (float t = 0; t <= max; t += 0.05f)
            {
                var p = origin + dir * t;
                var hitCol = live.FirstOrDefault(c => c.OverlapPoint(p));
                if (hitCol != null) return new RaycastHit2D { collider = hitCol, point = p, distance = t };
                if (max == 0) break;
            }
            return default;
        }
        public static Collider2D OverlapPoint(Vector2 p) => Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).FirstOrDefault(c => c.enabled && c.OverlapPoint(p));
    }


    public class Camera : Behaviour
    {
        /// <summary>
        /// The aspect field is never read: projections take the ratio of pixelRect. Setting aspect
        /// changes nothing here, unlike in Unity.
        /// </summary>
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth, aspect = 1.6f;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main => Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public static Camera current => main;
        public static Camera[] allCameras => Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray();
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        float Aspect => pixelRect.height == 0 ? 1 : pixelRect.width / pixelRect.height;

        public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            float nx = v.x * 2 - 1, ny = v.y * 2 - 1;
            if (orthographic)
                return new Ray(transform.TransformPoint(Vector3.zero) + transform.rotation * new Vector3(nx * orthographicSize * Aspect, ny * orthographicSize, nearClipPlane), transform.forward);
            float th = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Ray(transform.position, transform.rotation * new Vector3(nx * th * Aspect, ny * th, 1));
        }
        public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float nx = v.x * 2 - 1, ny = v.y * 2 - 1;
            if (orthographic) return transform.position + transform.rotation * new Vector3(nx * orthographicSize * Aspect, ny * orthographicSize, v.z);
            float th = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return transform.position + transform.rotation * new Vector3(nx * th * Aspect * v.z, ny * th * v.z, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { var v = ScreenToViewportPoint(p); return ViewportToWorldPoint(v); }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            if (orthographic) return new Vector3((l.x / (orthographicSize * Aspect) + 1) / 2, (l.y / orthographicSize + 1) / 2, l.z);
            float th = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            if (Math.Abs(l.z) < 1e-6f) return new Vector3(0.5f, 0.5f, 0);
            return new Vector3((l.x / (l.z * th * Aspect) + 1) / 2, (l.y / (l.z * th) + 1) / 2, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
    }
}
