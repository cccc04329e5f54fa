// Stand-in for UnityEngine.Screen, SleepTimeout and SystemInfo (Unity engine): a fixed 1280x720 device.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Width and height are settable here, while Unity's Screen.width and Screen.height are
        /// read-only.
        /// </summary>
        public static int width { get; set; } = 1280;

        public static int height { get; set; } = 720;

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        static string deviceId, deviceIdFile;

        public static string deviceModel { get { return "Headless"; } }

        // stable per data folder: made once and kept beside the stored prefs
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "device-id.txt");
                if (deviceId != null && deviceIdFile == file) return deviceId;
                deviceIdFile = file;
                deviceId = File.Exists(file) ? File.ReadAllText(file).Trim() : null;
                if (string.IsNullOrEmpty(deviceId))
                {
                    deviceId = Guid.NewGuid().ToString("N");
                    File.WriteAllText(file, deviceId);
                }
                return deviceId;
            }
        }
    }
}
