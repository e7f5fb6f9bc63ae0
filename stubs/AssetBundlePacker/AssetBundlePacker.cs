// Stand-in for zcode's AssetBundlePacker (zcode.AssetBundlePacker): the asset-bundle loader and
// downloader the game starts its word libraries with. Not the real package: there are no bundles;
// assets load from the game's Resources, the manager's launch succeeds on the frame after it
// starts, and the Updater downloads nothing and reports failure.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace zcode.AssetBundlePacker
{
    public enum PackerError
    {
        None,
        /// <summary>The Updater cannot download: there is no bundle server.</summary>
        DownloadFailed
    }

    /// <summary>How assets are to be found; the stand-in always finds them in Resources.</summary>
    public interface ILoadPattern
    {
    }

    public class AssetBundleLoadPattern : ILoadPattern
    {
    }

    public static class Common
    {
        /// <summary>The folder the first bundles are unpacked to, under persistentDataPath.</summary>
        public static string INITIAL_PATH
        {
            get { return Path.Combine(Application.persistentDataPath, "AssetBundle"); }
        }
    }

    public static class ResourcesManager
    {
        public static ILoadPattern LoadPattern { get; set; }

        /// <summary>
        /// Loads an asset named by its project path ("Assets/Resources/data/wordlib0.asset") from
        /// Resources ("data/wordlib0"); null when it is not there.
        /// </summary>
        public static T Load<T>(string assetName) where T : class
        {
            return Resources.Load(ResourcePath(assetName), typeof(T)) as T;
        }

        static string ResourcePath(string assetName)
        {
            string path = (assetName ?? string.Empty).Replace('\\', '/');
            const string prefix = "Assets/Resources/";
            if (path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(prefix.Length);
            }
            int slash = path.LastIndexOf('/');
            int dot = path.LastIndexOf('.');
            if (dot > slash)
            {
                path = path.Substring(0, dot);
            }
            return path;
        }
    }

    public static class SceneResourcesManager
    {
        public static ILoadPattern LoadPattern { get; set; }
    }

    /// <summary>Starts when it is made, and on the next frame is ready; it never fails.</summary>
    public class AssetBundleManager : MonoBehaviour
    {
        static AssetBundleManager instance;

        int launchFrame = -1;

        public static AssetBundleManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<AssetBundleManager>();
                    if (instance == null)
                    {
                        GameObject go = new GameObject("AssetBundleManager");
                        DontDestroyOnLoad(go);
                        instance = go.AddComponent<AssetBundleManager>();
                    }
                }
                return instance;
            }
        }

        public bool IsReady { get; private set; }

        public bool IsFailed
        {
            get { return false; }
        }

        public PackerError ErrorCode
        {
            get { return PackerError.None; }
        }

        /// <summary>The version of the bundled resources: 1.</summary>
        public int Version
        {
            get { return 1; }
        }

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            WaitForLaunch();
        }

        /// <summary>Starts the launch if it has not started.</summary>
        public void WaitForLaunch()
        {
            if (launchFrame < 0)
            {
                launchFrame = Time.frameCount;
            }
        }

        void Update()
        {
            if (launchFrame >= 0 && Time.frameCount > launchFrame)
            {
                IsReady = true;
            }
        }
    }

    /// <summary>Downloads new bundles from the given urls: there is nothing to download from, so it fails.</summary>
    public class Updater : MonoBehaviour
    {
        bool updating;
        int startFrame;

        public bool IsDone { get; private set; }
        public bool IsFailed { get; private set; }
        public PackerError ErrorCode { get; private set; }

        public void StartUpdate(List<string> urls)
        {
            IsDone = false;
            IsFailed = false;
            ErrorCode = PackerError.None;
            updating = true;
            startFrame = Time.frameCount;
        }

        void Update()
        {
            if (!updating || Time.frameCount <= startFrame)
            {
                return;
            }
            updating = false;
            ErrorCode = PackerError.DownloadFailed;
            IsFailed = true;
            IsDone = true;
        }
    }
}
