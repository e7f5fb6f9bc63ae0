// Stand-in for zcode's AssetBundlePacker (zcode.AssetBundlePacker): the asset-bundle loader and
// downloader the game starts its word libraries with. Not the real package: there are no bundles;
// assets load from the game's Resources, the manager's launch succeeds on the frame after it
// starts, and the Updater downloads nothing and reports failure.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityStandIn;

namespace zcode.AssetBundlePacker
{
    public enum PackerError
    {
        None,
        /// <summary>The launch was made to fail (AssetBundleStandIn.FailLaunch).</summary>
        LaunchFailed,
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
        /// Resources ("data/wordlib0"); null when it is not there. A Unity asset type loads as
        /// Resources loads it; a plain data class is read from the JSON text at that path.
        /// </summary>
        public static T Load<T>(string assetName) where T : class
        {
            string path = ResourcePath(assetName);
            T asset;
            if (typeof(UnityEngine.Object).IsAssignableFrom(typeof(T)))
            {
                asset = Resources.Load(path, typeof(T)) as T;
            }
            else
            {
                TextAsset text = Resources.Load<TextAsset>(path);
                asset = text == null ? null : JsonConvert.DeserializeObject<T>(text.text);
            }
            AssetBundleStandIn.NoteLoad(assetName, asset != null);
            return asset;
        }

        internal static string ResourcePath(string assetName)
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

    /// <summary>
    /// Starts when it is made, and on the next frame is ready (LanchFinished true) or, when a
    /// test asked for it, failed (ErrorCodeAction, then LanchFinished false).
    /// </summary>
    public class AssetBundleManager : MonoBehaviour
    {
        static AssetBundleManager instance;

        bool launching;
        int launchFrame;

        public event Action<bool> LanchFinished;
        public event Action<string> ErrorCodeAction;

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
        public bool IsFailed { get; private set; }
        public PackerError ErrorCode { get; private set; }

        /// <summary>The version of the bundled resources (AssetBundleStandIn.Version, 1 unless set).</summary>
        public int Version
        {
            get { return AssetBundleStandIn.Version; }
        }

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            Launch();
        }

        /// <summary>Starts the launch if it has not started; the result waits until it ends.</summary>
        public IEnumerator WaitForLaunch()
        {
            Launch();
            return WaitUntilLaunched();
        }

        IEnumerator WaitUntilLaunched()
        {
            while (!IsReady && !IsFailed)
            {
                yield return null;
            }
        }

        void Launch()
        {
            if (launching || IsReady || IsFailed)
            {
                return;
            }
            launching = true;
            launchFrame = Time.frameCount;
        }

        void Update()
        {
            if (!launching || Time.frameCount <= launchFrame)
            {
                return;
            }
            launching = false;
            if (AssetBundleStandIn.TakeLaunchFailure())
            {
                IsFailed = true;
                ErrorCode = PackerError.LaunchFailed;
                if (ErrorCodeAction != null)
                {
                    ErrorCodeAction(ErrorCode.ToString());
                }
                if (LanchFinished != null)
                {
                    LanchFinished(false);
                }
                return;
            }
            IsReady = true;
            if (LanchFinished != null)
            {
                LanchFinished(true);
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
            AssetBundleStandIn.NoteUpdate(urls);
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

    /// <summary>Named only by an alias in an older version of the game.</summary>
    public class Timer
    {
    }
}
