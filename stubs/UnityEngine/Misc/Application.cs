// Stand-in for UnityEngine.Application: the player's facts (Android, version "1.0", English, online),
// the paths the host gives at Boot, and records of OpenURL and Quit (read through UnityStandIn.Device
// and UnityStandIn.Player).
using System;
using System.IO;
using UnityStandIn;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
        Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;

        private static string persistentPath = Path.Combine(Path.GetTempPath(), "unity-standin");
        private static string dataFolder = "";

        public static string persistentDataPath { get { return persistentPath; } }
        public static string temporaryCachePath { get { return Path.Combine(persistentPath, "Cache"); } }
        public static string dataPath { get { return dataFolder; } }
        public static string streamingAssetsPath { get { return Path.Combine(dataFolder, "StreamingAssets"); } }

        public static string version { get { return "1.0"; } }
        public static string identifier { get { return Device.Identifier; } }
        public static string bundleIdentifier { get { return Device.Identifier; } }
        public static string productName { get { return "WordCrossy"; } }
        public static string companyName { get { return "StandIn"; } }
        public static string unityVersion { get { return "2018.4.0f1"; } }
        public static string installerName { get { return "com.android.vending"; } }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static SystemLanguage systemLanguage { get { return Device.Language; } }
        public static NetworkReachability internetReachability { get { return Device.Reachability; } }

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static void OpenURL(string url)
        {
            Device.RecordUrl(url);
        }

        public static void Quit()
        {
            Player.QuitRequested = true;
            Action handlers = quitting;
            if (handlers != null)
                handlers();
        }

        public static void Quit(int exitCode)
        {
            Quit();
        }

        internal static void Reset(string persistent, string resources)
        {
            persistentPath = persistent;
            dataFolder = string.IsNullOrEmpty(resources) ? persistent : (Path.GetDirectoryName(Path.GetFullPath(resources).TrimEnd('/', '\\')) ?? persistent);
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
            quitting = null;
            targetFrameRate = -1;
            runInBackground = false;
            Device.Reset();
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            LogCallback threaded = logMessageReceivedThreaded;
            try
            {
                if (handlers != null)
                    handlers(condition, stackTrace, type);
                if (threaded != null)
                    threaded(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                // A failing log handler must not log again through itself.
                Console.WriteLine("[Exception in logMessageReceived] " + e.Message);
            }
        }
    }
}
