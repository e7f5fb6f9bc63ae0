// Stand-ins for UnityEngine.iOS and UnityEngine.Serialization: the game imports them and takes nothing
// from them. A namespace exists for a referencing project only when some type is declared in it, so
// each holds one internal marker type.
namespace UnityEngine.iOS
{
    internal static class ImportedOnly
    {
    }
}

namespace UnityEngine.Serialization
{
    internal static class ImportedOnly
    {
    }
}
