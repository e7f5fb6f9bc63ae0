// Stand-in for UnityEngine.KeyCode: the keys the game reads (Escape is the Android back key; Mouse0 is
// the first mouse button), which the host can press by name.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        Mouse0 = 323
    }
}
