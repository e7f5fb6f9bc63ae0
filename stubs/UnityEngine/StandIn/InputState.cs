// Host-facing stand-in part (not a Unity type): the keys that UnityEngine.Input reports. A key (or mouse
// button) the host presses is down, and held, during the next frame and up in the frame after.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandIn
{
    public static class InputState
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();

        // A tap: down during the next frame, released in the one after.
        public static void PressKey(KeyCode key)
        {
            queued.Add(key);
        }

        internal static void Reset()
        {
            down.Clear();
            up.Clear();
            queued.Clear();
        }

        // Called at the start of each frame. A key released in this frame is pressed again (if queued)
        // in the next one, so every press has its own down and up frames.
        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            foreach (KeyCode k in new List<KeyCode>(queued))
            {
                if (up.Contains(k))
                    continue;
                queued.Remove(k);
                down.Add(k);
            }
        }

        internal static bool IsKeyDown(KeyCode key) { return down.Contains(key); }
        internal static bool IsKeyUp(KeyCode key) { return up.Contains(key); }
        internal static bool AnyDown { get { return down.Count > 0; } }
    }
}
