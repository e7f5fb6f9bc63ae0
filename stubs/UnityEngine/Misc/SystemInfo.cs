// Stand-in for UnityEngine.SystemInfo: fixed facts about a handheld Android device.
namespace UnityEngine
{
    public enum DeviceType
    {
        Handheld = 1
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string operatingSystem { get { return "Android OS 9 / API-28"; } }
    }
}
