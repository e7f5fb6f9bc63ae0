// Stand-in for UnityEngine.SystemInfo: fixed facts about a handheld Android device. Its unique
// identifier is made once for each device (save folder) and kept there, as a device keeps its own.
using System;
using System.IO;

namespace UnityEngine
{
    public enum DeviceType
    {
        Handheld = 1
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(path))
                {
                    File.WriteAllText(path, Guid.NewGuid().ToString());
                }
                return File.ReadAllText(path);
            }
        }

        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string operatingSystem { get { return "Android OS 9 / API-28"; } }
    }
}
