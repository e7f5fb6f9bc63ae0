// Test controls of the Firebase stand-in: read and write the run's database tree and storage files
// directly, as the server side or another device would. Writes made here fire the game's database
// listeners like the game's own writes. Only a test (or the server stand-in) calls these.
using System.Collections.Generic;
using Firebase.Database;
using Firebase.Storage;
using Newtonsoft.Json.Linq;

namespace UnityStandIn
{
    public static class FirebaseStandIn
    {
        /// <summary>The JSON at a path, as the game would read it (lists for 0,1,2 keys), or null.</summary>
        public static string Get(string path)
        {
            return FirebaseDatabase.DefaultInstance.GetReference(path).GetValueAsync().Result.GetRawJsonValue();
        }

        /// <summary>Replaces what is at a path with the JSON given ("null" or null deletes).</summary>
        public static void Set(string path, string json)
        {
            FirebaseDatabase.DefaultInstance.GetReference(path).SetRawJsonValueAsync(json);
        }

        /// <summary>Merges the children of a JSON object into what is at a path.</summary>
        public static void Update(string path, string jsonObject)
        {
            JObject obj = JObject.Parse(jsonObject);
            Dictionary<string, object> update = new Dictionary<string, object>();
            foreach (JProperty p in obj.Properties())
            {
                update[p.Name] = Firebase.Database.DatabaseTree.Plain(p.Value);
            }
            FirebaseDatabase.DefaultInstance.GetReference(path).UpdateChildrenAsync(update);
        }

        /// <summary>Adds the JSON as a new child with a pushed key under a path; returns the key.</summary>
        public static string Push(string path, string json)
        {
            DatabaseReference child = FirebaseDatabase.DefaultInstance.GetReference(path).Push();
            child.SetRawJsonValueAsync(json);
            return child.Key;
        }

        public static void Remove(string path)
        {
            FirebaseDatabase.DefaultInstance.GetReference(path).RemoveValueAsync();
        }

        /// <summary>The bytes stored at a storage path, or null.</summary>
        public static byte[] GetFile(string path)
        {
            byte[] bytes = StorageFiles.Get(Firebase.Database.DatabaseTree.Normalize(path));
            return bytes == null ? null : (byte[])bytes.Clone();
        }

        public static void PutFile(string path, byte[] bytes)
        {
            StorageFiles.Put(Firebase.Database.DatabaseTree.Normalize(path), bytes, null);
        }

        /// <summary>Every path that holds a storage file, in order.</summary>
        public static IList<string> Files
        {
            get { return StorageFiles.Paths().AsReadOnly(); }
        }

    }
}
