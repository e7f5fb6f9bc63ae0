// Stand-ins for outside namespaces the game only imports and takes nothing from: EasyMobile,
// GameDataEditor and I2.Loc (Asset Store packages), and System.Runtime.Hosting (a .NET Framework
// namespace that .NET 10 lacks). A namespace exists for a referencing project only when some type
// is declared in it, so each holds one internal marker type.
namespace EasyMobile
{
    internal static class ImportedOnly
    {
    }
}

namespace GameDataEditor
{
    internal static class ImportedOnly
    {
    }
}

namespace I2.Loc
{
    internal static class ImportedOnly
    {
    }
}

namespace System.Runtime.Hosting
{
    internal static class ImportedOnly
    {
    }
}
