// Stand-in for UnityEngine.PlayerPrefs: real key/value storage, kept in memory and written to
// "PlayerPrefs.json" in Application.persistentDataPath by Save() (and by Player.Quit). Player.Boot loads
// it back. A key holds one type at a time; reading it as another type gives the default.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.json";

        private sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store store = new Store();

        // Its own contract resolver, so Newtonsoft's shared cache keeps no type of this assembly
        // (the tests load the engine afresh for each run).
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver()
        };
        private static string folder;

        internal static void Load(string persistentDataPath)
        {
            folder = persistentDataPath;
            store = new Store();
            string path = Path.Combine(folder, FileName);
            if (!File.Exists(path))
                return;
            Store loaded = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path), Settings);
            if (loaded != null)
            {
                store.ints = loaded.ints ?? store.ints;
                store.strings = loaded.strings ?? store.strings;
            }
        }

        public static void Save()
        {
            // Until Load has given a folder, Save writes nothing and the values stay only in
            // memory, unlike Unity, whose Save always writes them to disk.
            if (string.IsNullOrEmpty(folder))
                return;
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, FileName);
            string temp = path + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(store, Formatting.Indented, Settings));
            File.Copy(temp, path, true);
            File.Delete(temp);
        }

        private static void Remove(string key)
        {
            store.ints.Remove(key);
            store.strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            store.ints[key] = value;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return key != null && store.ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            store.strings[key] = value ?? "";
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return key != null && store.strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return key != null && (store.ints.ContainsKey(key) || store.strings.ContainsKey(key));
        }

        public static void DeleteKey(string key)
        {
            if (key != null)
                Remove(key);
        }
    }
}
