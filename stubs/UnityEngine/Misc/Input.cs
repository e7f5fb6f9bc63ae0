// Stand-in for UnityEngine.Input: reads the input state the host sets through UnityStandIn.InputState
// (keys, mouse, touches, acceleration). Nothing comes from a real device.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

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
        public static bool GetKeyDown(KeyCode key) { return UnityStandIn.InputState.IsKeyDown(key); }
        public static bool GetKey(KeyCode key) { return UnityStandIn.InputState.IsKeyHeld(key); }
        public static bool GetKeyUp(KeyCode key) { return UnityStandIn.InputState.IsKeyUp(key); }

        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
        public static bool GetKey(string name) { return GetKey(Parse(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }

        public static bool GetMouseButtonDown(int button) { return UnityStandIn.InputState.IsKeyDown(MouseKey(button)); }
        public static bool GetMouseButton(int button) { return UnityStandIn.InputState.IsKeyHeld(MouseKey(button)); }
        public static bool GetMouseButtonUp(int button) { return UnityStandIn.InputState.IsKeyUp(MouseKey(button)); }

        public static bool anyKeyDown { get { return UnityStandIn.InputState.AnyDown; } }
        public static bool anyKey { get { return UnityStandIn.InputState.AnyHeld; } }

        public static Vector3 mousePosition { get { return UnityStandIn.InputState.MousePosition; } }
        public static Vector3 acceleration { get { return UnityStandIn.InputState.Acceleration; } }

        public static int touchCount { get { return UnityStandIn.InputState.Touches.Count; } }
        public static Touch[] touches { get { return UnityStandIn.InputState.Touches.ToArray(); } }
        public static Touch GetTouch(int index) { return UnityStandIn.InputState.Touches[index]; }

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool touchSupported { get { return true; } }

        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }

        private static KeyCode MouseKey(int button)
        {
            return KeyCode.Mouse0 + button;
        }

        private static KeyCode Parse(string name)
        {
            KeyCode key;
            return System.Enum.TryParse(name, true, out key) ? key : KeyCode.None;
        }
    }
}
