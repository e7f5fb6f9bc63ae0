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
        // The device the id was read for, and its id: read once a device, not at every report.
        static string idFolder;
        static string id;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (idFolder != Application.persistentDataPath)
                {
                    string path = Path.Combine(Application.persistentDataPath, "device-id");
                    if (!File.Exists(path))
                    {
                        File.WriteAllText(path, Guid.NewGuid().ToString());
                    }
                    id = File.ReadAllText(path);
                    idFolder = Application.persistentDataPath;
                }
                return id;
            }
        }

        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string operatingSystem { get { return "Android OS 9 / API-28"; } }
    }
}
