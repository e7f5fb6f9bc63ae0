// Host-facing stand-in part (not a Unity type): the device the player pretends to run on, which the host
// may change (reset by Player.Boot): language, reachability, screen size, device id; and the record of
// the URLs the game opened with Application.OpenURL.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandIn
{
    public static class Device
    {
        private static readonly List<string> openedUrls = new List<string>();

        public static string Identifier { get; set; } = "com.example.wordcrossy";
        public static SystemLanguage Language { get; set; } = SystemLanguage.English;
        public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string DeviceUniqueIdentifier { get; set; } = "standin-device-0001";
        public static string DeviceModel { get; set; } = "StandIn Phone";
        public static string OperatingSystem { get; set; } = "Android OS 9 / API-28";
        public static int ScreenWidth { get; set; } = 1080;
        public static int ScreenHeight { get; set; } = 1920;
        public static float ScreenDpi { get; set; } = 420f;

        // Every URL passed to Application.OpenURL since Boot, oldest first.
        public static IReadOnlyList<string> OpenedUrls
        {
            get { return openedUrls; }
        }

        public static string LastOpenedUrl
        {
            get { return openedUrls.Count == 0 ? null : openedUrls[openedUrls.Count - 1]; }
        }

        internal static void RecordUrl(string url)
        {
            openedUrls.Add(url);
        }

        internal static void Reset()
        {
            openedUrls.Clear();
            Identifier = "com.example.wordcrossy";
            Language = SystemLanguage.English;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            DeviceUniqueIdentifier = "standin-device-0001";
            DeviceModel = "StandIn Phone";
            OperatingSystem = "Android OS 9 / API-28";
            ScreenWidth = 1080;
            ScreenHeight = 1920;
            ScreenDpi = 420f;
        }
    }
}
