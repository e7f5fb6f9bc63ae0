// Test controls of the ad bridge stand-in: make a rewarded video ready, change what the device
// queries answer, raise the screen-open event, and read the calls the game made. Only a test calls
// the public members; the game reaches the bridge through IronSourceAgent and its companions.
using System;
using System.Collections.Generic;

namespace UnityStandIn
{
    public static class AdsStandIn
    {
        static bool videoReady;
        static readonly List<string> calls = new List<string>();

        static AdsStandIn()
        {
            NetReachable = true;
            NotificationState = 1;
            BuildId = "1";
            VersionId = "1.0";
        }

        /// <summary>
        /// One rewarded video is now ready (availability event true). When the game shows it, it
        /// is watched to the end and the placement listening gets its reward.
        /// </summary>
        public static void MakeVideoReady()
        {
            videoReady = true;
            IronSourceEvents.RaiseAvailability(true);
        }

        /// <summary>The ready video goes away unwatched (availability event false).</summary>
        public static void WithdrawVideo()
        {
            if (videoReady)
            {
                videoReady = false;
                IronSourceEvents.RaiseAvailability(false);
            }
        }

        /// <summary>The app came back to the front (the bridge's screen-open event).</summary>
        public static void OpenScreen()
        {
            IronSourceEvents.RaiseScreenOpen();
        }

        /// <summary>What GetNetReachAble answers (true unless set).</summary>
        public static bool NetReachable { get; set; }

        /// <summary>What GetNotificationState answers: 0 off, 1 allowed (default), 2 not yet asked.</summary>
        public static int NotificationState { get; set; }

        /// <summary>What GetNotificationBackId answers: the notification that launched the app (0: none).</summary>
        public static int NotificationBackId { get; set; }

        /// <summary>What GetBuildId answers ("1" unless set).</summary>
        public static string BuildId { get; set; }

        /// <summary>What GetVersionId answers ("1.0" unless set).</summary>
        public static string VersionId { get; set; }

        /// <summary>Every call the game made on the bridge, as short lines ("ShowInterstitial complete").</summary>
        public static IList<string> Calls
        {
            get { return calls.AsReadOnly(); }
        }

        internal static bool VideoReady
        {
            get { return videoReady; }
        }

        internal static void UseVideo()
        {
            videoReady = false;
        }

        internal static void Note(string call)
        {
            calls.Add(call);
        }
    }
}
