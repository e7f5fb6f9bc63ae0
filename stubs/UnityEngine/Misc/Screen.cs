// Stand-in for UnityEngine.Screen: a fixed portrait phone screen (1080 x 1920 by default, see
// UnityStandIn.Device).
using UnityStandIn;

namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get { return Device.ScreenWidth; } }
        public static int height { get { return Device.ScreenHeight; } }
        public static float dpi { get { return Device.ScreenDpi; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }

        public static Rect safeArea
        {
            get { return new Rect(0f, 0f, width, height); }
        }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Device.ScreenWidth = width;
            Device.ScreenHeight = height;
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            orientation = ScreenOrientation.Portrait;
            fullScreen = true;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }
}
