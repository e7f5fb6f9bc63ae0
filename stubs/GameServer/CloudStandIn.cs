// Stands in for the servers' storage: the one folder where the cloud database (the Firebase
// stand-in's tree) and the game servers' tables (the weekly ranking) are kept, so they outlast a
// launch as a server's data does. Two save folders with one cloud folder are two devices of one
// world. The host opens it at each boot, after Player.Boot.
using System.IO;
using Firebase.Database;

namespace UnityStandIn
{
    public static class CloudStandIn
    {
        const string DatabaseFile = "database.json";
        const string RankingFile = "ranking.json";

        static string folder;

        /// <summary>Keeps the cloud in this folder from now on, starting from what it holds.</summary>
        public static void Open(string cloudFolder)
        {
            Directory.CreateDirectory(cloudFolder);
            folder = cloudFolder;
            DatabaseTree.Load(Read(DatabaseFile));
            WeeklyRanking.Load(Read(RankingFile));
        }

        internal static void SaveDatabase(string json)
        {
            Write(DatabaseFile, json);
        }

        internal static void SaveRanking(string json)
        {
            Write(RankingFile, json);
        }

        static string Read(string name)
        {
            string path = Path.Combine(folder, name);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        static void Write(string name, string text)
        {
            if (folder != null)
            {
                File.WriteAllText(Path.Combine(folder, name), text);
            }
        }
    }
}
