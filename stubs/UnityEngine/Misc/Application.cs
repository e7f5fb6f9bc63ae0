// Stand-in for UnityEngine.Application: the player's facts (Android, version "1.0", English, online)
// and the paths the host gives at Boot. OpenURL opens nothing; Quit ends the player's run (no frame
// runs after it, and the host stops reading commands).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        English = 10,
        French = 14,
        German = 15
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        private static string persistentPath = Path.Combine(Path.GetTempPath(), "unity-standin");
        private static string dataFolder = "";

        public static string persistentDataPath { get { return persistentPath; } }
        /// <summary>
        /// On Android, Unity gives a jar:file URL into the APK that only a web request can read.
        /// This stub gives a plain folder next to the resources folder (or the save folder), which
        /// File can read.
        /// </summary>
        public static string streamingAssetsPath { get { return Path.Combine(dataFolder, "StreamingAssets"); } }

        public static string version { get { return "1.0"; } }
        /// <summary>
        /// Fixed here; Unity reads it from the player settings.
        /// </summary>
        public static string identifier { get { return "com.example.wordcrossy"; } }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void OpenURL(string url)
        {
        }

        public static void Quit()
        {
            quitting = true;
        }

        internal static bool quitting;

        internal static void Reset(string persistent, string resources)
        {
            persistentPath = persistent;
            dataFolder = string.IsNullOrEmpty(resources) ? persistent : (Path.GetDirectoryName(Path.GetFullPath(resources).TrimEnd('/', '\\')) ?? persistent);
            logMessageReceived = null;
            quitting = false;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers == null)
                return;
            try
            {
                handlers(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                // A failing log handler must not log again through itself.
                Console.WriteLine("[Exception in logMessageReceived] " + e.Message);
            }
        }
    }
}
