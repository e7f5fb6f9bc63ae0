// Direct access to the Firebase stand-in's database tree, as the server side would have: read and
// write a path. Writes made here fire the game's database listeners like the game's own writes.
// The server stand-in calls these, and a test that writes what friends' devices would write.
using Firebase.Database;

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
    }
}
