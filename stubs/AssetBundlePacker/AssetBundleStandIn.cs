// Test controls of the AssetBundlePacker stand-in: the bundle version, a failing launch, and a
// record of the assets loaded and the downloads asked for. Only a test calls these.
using System.Collections.Generic;

namespace UnityStandIn
{
    public static class AssetBundleStandIn
    {
        static bool failNextLaunch;
        static readonly List<string> loads = new List<string>();
        static readonly List<string> updates = new List<string>();

        static AssetBundleStandIn()
        {
            Version = 1;
        }

        /// <summary>What AssetBundleManager.Version answers (1 unless set).</summary>
        public static int Version { get; set; }

        /// <summary>The next AssetBundleManager launch fails instead of getting ready.</summary>
        public static void FailLaunch()
        {
            failNextLaunch = true;
        }

        /// <summary>Each asset asked of ResourcesManager.Load, with " (missing)" when it was not found.</summary>
        public static IList<string> Loads
        {
            get { return loads.AsReadOnly(); }
        }

        /// <summary>Each url an Updater was told to download from.</summary>
        public static IList<string> UpdateUrls
        {
            get { return updates.AsReadOnly(); }
        }

        internal static bool TakeLaunchFailure()
        {
            bool fail = failNextLaunch;
            failNextLaunch = false;
            return fail;
        }

        internal static void NoteLoad(string assetName, bool found)
        {
            loads.Add(found ? assetName : assetName + " (missing)");
        }

        internal static void NoteUpdate(List<string> urls)
        {
            if (urls != null)
            {
                updates.AddRange(urls);
            }
        }
    }
}
