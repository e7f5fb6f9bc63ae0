// Stand-in for UnityEngine.Input: reads the keys and mouse buttons the host presses through
// UnityStandIn.InputState (a press is held for its one frame). The pointer stays at (0, 0) and the
// device lies flat; nothing comes from a real device.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return UnityStandIn.InputState.IsKeyDown(key); }

        public static bool GetMouseButtonDown(int button) { return UnityStandIn.InputState.IsKeyDown(MouseKey(button)); }
        public static bool GetMouseButton(int button) { return UnityStandIn.InputState.IsKeyDown(MouseKey(button)); }
        public static bool GetMouseButtonUp(int button) { return UnityStandIn.InputState.IsKeyUp(MouseKey(button)); }

        public static bool anyKeyDown { get { return UnityStandIn.InputState.AnyDown; } }

        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }

        private static KeyCode MouseKey(int button)
        {
            return KeyCode.Mouse0 + button;
        }
    }
}
