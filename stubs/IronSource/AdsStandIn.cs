// Test controls of the ad bridge stand-in: make a rewarded video ready, the version the device
// reports, and the notification the app was launched from. Only a test calls the public members; the game reaches the bridge through
// IronSourceAgent and its companions.
namespace UnityStandIn
{
    public static class AdsStandIn
    {
        static bool videoReady;

        /// <summary>
        /// One rewarded video is now ready (availability event true). When the game shows it, it
        /// is watched to the end and the placement listening gets its reward.
        /// </summary>
        public static void MakeVideoReady()
        {
            videoReady = true;
            IronSourceEvents.RaiseAvailability(true);
        }

        /// <summary>What GetNotificationBackId answers: the notification that launched the app (0: none).</summary>
        public static int NotificationBackId { get; set; }

        /// <summary>What GetVersionId answers ("1.0" unless set).</summary>
        public static string VersionId { get; set; } = "1.0";

        internal static bool VideoReady
        {
            get { return videoReady; }
        }

        internal static void UseVideo()
        {
            videoReady = false;
        }
    }
}
