// Stand-in for UnityEngine.Resources: loads from the folder the host gives at Boot (the game's
// src/Resources, copied next to the game as Resources/). Paths have no extension.
//   TextAsset         <- a file of that name with any extension (text and bytes)
//   ScriptableObject  <- a .json file: the instance is made, then filled by Newtonsoft PopulateObject
//                        (public fields and [SerializeField] private ones)
//   GameObject        <- the prefab the host registered for the path (UnityStandIn.Prefabs.Register),
//                        else a blank asset object if a file of that name exists
//   Sprite, Texture2D   <- a placeholder of the image's size if a file of that name exists
//   AudioClip, Material, ... <- a blank placeholder if a file of that name exists
// Anything else, or a missing file, gives null. The same path and type give the same instance until Boot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityStandIn;

namespace UnityEngine
{
    public static class Resources
    {
        private static string root;
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml" };

        internal static void Reset(string resourcesPath)
        {
            root = string.IsNullOrEmpty(resourcesPath) ? null : Path.GetFullPath(resourcesPath);
            cache.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
                return null;
            path = Normalize(path);
            string key = systemTypeInstance.FullName + "|" + path;
            Object cached;
            if (cache.TryGetValue(key, out cached) && !Object.IsNull(cached))
                return cached;
            Object loaded = LoadUncached(path, systemTypeInstance);
            if (loaded != null)
                cache[key] = loaded;
            return loaded;
        }

        // A Resources path with forward slashes and no leading or trailing slash.
        internal static string Normalize(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim('/');
        }

        // The files whose name without extension is the path (or the exact file, if given with one).
        private static List<string> Candidates(string path)
        {
            List<string> found = new List<string>();
            if (root == null)
                return found;
            string full = Path.Combine(root, path);
            string dir = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (dir == null || !Directory.Exists(dir))
                return found;
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (Path.GetFileNameWithoutExtension(file) == name)
                    found.Add(file);
            }
            if (found.Count == 0 && File.Exists(full))
                found.Add(full);
            // Text-like extensions first, in the order above.
            found.Sort((a, b) => Rank(a).CompareTo(Rank(b)));
            return found;
        }

        private static int Rank(string file)
        {
            int i = Array.IndexOf(TextExtensions, Path.GetExtension(file).ToLowerInvariant());
            return i < 0 ? TextExtensions.Length : i;
        }

        private static Object LoadUncached(string path, Type type)
        {
            if (typeof(GameObject).IsAssignableFrom(type) || type == typeof(Object))
            {
                GameObject prefab;
                if (Prefabs.TryGet(path, out prefab))
                    return prefab;
            }
            List<string> files = Candidates(path);
            if (files.Count == 0)
                return null;
            string file = files[0];
            string name = Path.GetFileNameWithoutExtension(file);

            if (typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject))
            {
                string json = files.Find(f => f.EndsWith(".json", StringComparison.OrdinalIgnoreCase));
                if (json == null)
                    return null;
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                JsonConvert.PopulateObject(File.ReadAllText(json), so, JsonSettings);
                so.name = name;
                return so;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                byte[] bytes = File.ReadAllBytes(file);
                TextAsset asset = new TextAsset(bytes);
                asset.name = name;
                return asset;
            }
            if (type == typeof(GameObject))
            {
                return Prefabs.Build(() => new GameObject(name));
            }
            if (type == typeof(Sprite))
            {
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(File.ReadAllBytes(file));
                texture.name = name;
                Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                return sprite;
            }
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(File.ReadAllBytes(file));
                texture.name = name;
                return texture;
            }
            if (typeof(Component).IsAssignableFrom(type))
                return null;
            if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type))
            {
                Object blank = (Object)Activator.CreateInstance(type, true);
                blank.name = name;
                return blank;
            }
            return null;
        }

        // Newtonsoft settings that also write [SerializeField] private fields, as Unity's serializer does.
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        private sealed class UnityFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = base.GetSerializableMembers(objectType);
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsDefined(typeof(SerializeField), true) && !members.Contains(f))
                            members.Add(f);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (member is FieldInfo && ((FieldInfo)member).IsDefined(typeof(SerializeField), true))
                {
                    property.Readable = true;
                    property.Writable = true;
                }
                return property;
            }
        }
    }
}
