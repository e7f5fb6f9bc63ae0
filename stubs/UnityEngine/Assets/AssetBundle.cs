// Stand-in for UnityEngine.AssetBundle: a blank bundle. It holds the bytes it was made from and no
// assets; LoadAsset gives null.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private byte[] data;

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null)
                return null;
            return new AssetBundle { data = binary, name = "bundle" };
        }

        public static AssetBundle LoadFromMemory(byte[] binary, uint crc)
        {
            return LoadFromMemory(binary);
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!System.IO.File.Exists(path))
                return null;
            AssetBundle b = LoadFromMemory(System.IO.File.ReadAllBytes(path));
            b.name = System.IO.Path.GetFileNameWithoutExtension(path);
            return b;
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public bool isStreamedSceneAssetBundle
        {
            get { return false; }
        }

        public Object LoadAsset(string name)
        {
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return null;
        }

        public Object LoadAsset(string name, Type type)
        {
            return null;
        }

        public Object[] LoadAllAssets()
        {
            return new Object[0];
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            return new T[0];
        }

        public string[] GetAllAssetNames()
        {
            return new string[0];
        }

        public string[] GetAllScenePaths()
        {
            return new string[0];
        }

        public bool Contains(string name)
        {
            return false;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            destroyed = true;
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
        }
    }
}
