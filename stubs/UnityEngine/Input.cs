// Stand-in for Unity: input injected by the host (mouse, touch, keys), with Down/Up edges lasting one frame.
// A press is both a touch (finger 0) and the mouse, as on a phone where touches also drive the mouse.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Menu = 319
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static bool held, pendDown, pendUp, down, up;
        static Vector3 pos, lastPos, delta;
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), pendKeysDown = new HashSet<KeyCode>(), pendKeysUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static Touch[] touchList = new Touch[0];
        static GameObject mouseTarget;

        public static Vector3 mousePosition => pos;
        /// <summary>
        /// A fixed reading in this stub; Unity returns the device's accelerometer.
        /// </summary>
        public static Vector3 acceleration => new Vector3(0, 0, -1);
        public static int touchCount => touchList.Length;
        public static Touch[] touches => touchList.ToArray();
        public static Touch GetTouch(int i) => touchList[i];
        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always read false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int b) => b == 0 && down;
        public static bool GetMouseButtonUp(int b) => b == 0 && up;
        public static bool GetMouseButton(int b) => b == 0 && (held || down);
        public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k) || (k == KeyCode.Mouse0 && down);
        public static bool GetKey(KeyCode k) => keysHeld.Contains(k) || keysDown.Contains(k) || (k == KeyCode.Mouse0 && held);
        /// <summary>
        /// A name that is no KeyCode member gives false here, where Unity throws; names with
        /// spaces, such as Unity's "left shift", never match.
        /// </summary>
        public static bool GetKeyDown(string k) => Enum.TryParse(k, true, out KeyCode c) && GetKeyDown(c);
        public static bool GetKey(string k) => Enum.TryParse(k, true, out KeyCode c) && GetKey(c);
        /// <summary>
        /// Keyboard axes jump straight to -1, 0 or 1, without the sensitivity and gravity smoothing
        /// Unity applies, and an unknown axis name gives 0 where Unity throws.
        /// </summary>
        public static float GetAxis(string axis) => axis switch
        {
            "Mouse X" => held ? delta.x * 0.1f : 0,
            "Mouse Y" => held ? delta.y * 0.1f : 0,
            "Horizontal" => (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0),
            "Vertical" => (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1 : 0),
            _ => 0,
        };

        // ---------- injection by the host (screen pixels, origin bottom left) ----------
        public static void Press(Vector2 p) { pos = p; held = true; pendDown = true; }
        public static void MoveTo(Vector2 p) { pos = p; }
        public static void Release() { held = false; pendUp = true; }
        public static void PressKey(KeyCode k) { keysHeld.Add(k); pendKeysDown.Add(k); }
        public static void ReleaseKey(KeyCode k) { keysHeld.Remove(k); pendKeysUp.Add(k); }

        internal static void Reset()
        {
            held = pendDown = pendUp = down = up = false; pos = lastPos = delta = Vector3.zero;
            keysHeld.Clear(); pendKeysDown.Clear(); pendKeysUp.Clear(); keysDown.Clear(); keysUp.Clear();
            touchList = new Touch[0]; mouseTarget = null;
        }

        internal static void BeginFrame()
        {
            down = pendDown; up = pendUp; pendDown = pendUp = false;
            keysDown = new HashSet<KeyCode>(pendKeysDown); keysUp = new HashSet<KeyCode>(pendKeysUp);
            pendKeysDown.Clear(); pendKeysUp.Clear();
            delta = pos - lastPos;
            if (down) delta = Vector3.zero;
            lastPos = pos;
            TouchPhase? phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : held ? (delta.sqrMagnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary) : (TouchPhase?)null;
            touchList = phase == null ? new Touch[0] : new[] { new Touch { fingerId = 0, position = pos, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase.Value } };
        }

        /// <summary>OnMouseDown/OnMouseDrag/OnMouseUp/OnMouseUpAsButton to the collider or GUI element under the mouse.</summary>
        internal static void SendMouseEvents()
        {
            if (down)
            {
                mouseTarget = ObjectUnderMouse();
                if (mouseTarget != null) mouseTarget.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            else if (held && mouseTarget) mouseTarget.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
            if (up && mouseTarget)
            {
                var target = mouseTarget; mouseTarget = null;
                target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                if (ObjectUnderMouse() == target) target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
            }
        }

        static GameObject ObjectUnderMouse()
        {
            var gui = Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<GUIElement>()).Where(e => e.enabled && e.HitTest(pos))
                .OrderByDescending(e => e.transform.position.z).FirstOrDefault();
            if (gui != null) return gui.gameObject;
            foreach (var cam in Camera.allCameras.OrderByDescending(c => c.depth))
                if (Physics.Raycast(cam.ScreenPointToRay(pos), out var hit, cam.farClipPlane, cam.cullingMask & ~(1 << 2))) return hit.collider.gameObject;
            return null;
        }
    }
}
