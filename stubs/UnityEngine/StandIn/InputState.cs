// Host-facing stand-in part (not a Unity type): the input that UnityEngine.Input reports. A key or
// mouse button the host presses is down (GetKeyDown, GetKey) during the next frame and up (GetKeyUp)
// in the frame after; Hold/Release keep it held across frames.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandIn
{
    public static class InputState
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> queuedDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> queuedTaps = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> queuedUp = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();

        public static Vector3 MousePosition { get; set; }

        // What EventSystem.IsPointerOverGameObject reports (false by default).
        public static bool PointerOverGameObject { get; set; }
        public static Vector3 Acceleration { get; set; } = new Vector3(0f, 0f, -1f);

        // The touches Input.touchCount/GetTouch report; the host edits this list.
        public static List<Touch> Touches { get; } = new List<Touch>();

        // A tap: down during the next frame, released in the one after.
        public static void PressKey(KeyCode key)
        {
            queuedTaps.Add(key);
        }

        public static void HoldKey(KeyCode key)
        {
            queuedDown.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            queuedUp.Add(key);
        }

        public static void PressMouse(int button, Vector3 position)
        {
            MousePosition = position;
            HoldKey(KeyCode.Mouse0 + button);
        }

        public static void ReleaseMouse(int button, Vector3 position)
        {
            MousePosition = position;
            ReleaseKey(KeyCode.Mouse0 + button);
        }

        public static void ClickMouse(int button, Vector3 position)
        {
            MousePosition = position;
            PressKey(KeyCode.Mouse0 + button);
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            queuedDown.Clear();
            queuedTaps.Clear();
            queuedUp.Clear();
            releaseNext.Clear();
            Touches.Clear();
            MousePosition = Vector3.zero;
            PointerOverGameObject = false;
            Acceleration = new Vector3(0f, 0f, -1f);
        }

        // Called at the start of each frame. A key released in this frame is pressed again (if queued)
        // in the next one, so every press has its own down and up frames.
        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode k in releaseNext)
            {
                if (held.Remove(k))
                    up.Add(k);
            }
            releaseNext.Clear();
            foreach (KeyCode k in queuedUp)
            {
                if (held.Remove(k))
                    up.Add(k);
            }
            queuedUp.Clear();
            Press(queuedDown, false);
            Press(queuedTaps, true);
        }

        private static void Press(HashSet<KeyCode> queue, bool tap)
        {
            foreach (KeyCode k in new List<KeyCode>(queue))
            {
                if (up.Contains(k))
                    continue;
                queue.Remove(k);
                if (held.Add(k))
                    down.Add(k);
                if (tap)
                    releaseNext.Add(k);
            }
        }

        internal static bool IsKeyDown(KeyCode key) { return down.Contains(key); }
        internal static bool IsKeyHeld(KeyCode key) { return held.Contains(key); }
        internal static bool IsKeyUp(KeyCode key) { return up.Contains(key); }
        internal static bool AnyDown { get { return down.Count > 0; } }
        internal static bool AnyHeld { get { return held.Count > 0; } }
    }
}
