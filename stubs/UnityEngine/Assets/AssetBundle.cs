// Stand-in for UnityEngine.AssetBundle: a blank bundle with no assets.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null)
                return null;
            return new AssetBundle { name = "bundle" };
        }
    }
}
