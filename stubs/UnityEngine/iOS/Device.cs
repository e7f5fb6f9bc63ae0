// Stand-in for UnityEngine.iOS: the game imports the namespace; only Device's generation and the
// local-notification types exist, holding what they are given.
namespace UnityEngine.iOS
{
    public enum DeviceGeneration
    {
        Unknown = 0,
        iPhoneX = 40
    }

    public static class Device
    {
        public static DeviceGeneration generation { get { return DeviceGeneration.Unknown; } }
        public static string systemVersion { get { return ""; } }
        public static string vendorIdentifier { get { return ""; } }
        public static string advertisingIdentifier { get { return ""; } }
        public static bool advertisingTrackingEnabled { get { return false; } }

        public static void SetNoBackupFlag(string path)
        {
        }
    }
}
