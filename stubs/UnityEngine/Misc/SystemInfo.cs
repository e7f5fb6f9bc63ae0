// Stand-in for UnityEngine.SystemInfo: fixed facts about a handheld Android device (see UnityStandIn.Device).
using UnityStandIn;

namespace UnityEngine
{
    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Device.DeviceUniqueIdentifier; } }
        public static string deviceModel { get { return Device.DeviceModel; } }
        public static string deviceName { get { return Device.DeviceModel; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string operatingSystem { get { return Device.OperatingSystem; } }
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static string graphicsDeviceName { get { return "StandIn GPU"; } }
        public static string processorType { get { return "ARM64"; } }
        public static int processorCount { get { return 8; } }
        public static bool supportsVibration { get { return true; } }
    }
}
