using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 资源管理
/// <para>Local assets come from Resources; pictures from the web go through the download
/// manager's file cache. Initialize fetches the list of online level backgrounds, from which the
/// next sub-world's background is fetched ahead.</para>
/// </summary>
public class ResourceManager : MonoBehaviour
{
    private const string OnlineBackgroundUrl = "http://images.example/wordMania/onlineimg";

    public void Initialize()
    {
        AppFacade.Instance.GetDownloadManager().GetString(OnlineBackgroundUrl, OnLoadBgListSuccess, OnLoadBgListError);
    }

    /// <summary>
    /// name is the asset's name inside its bundle, the last part of path.
    /// </summary>
    public T LoadLocalAsset<T>(string path, string name) where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }

    /// <summary>
    /// The callback gets the url with the texture; with useCache a cached copy answers first.
    /// </summary>
    public void LoadTexture(string url, Action<string, Texture2D> callback, int width, int height, bool useCache)
    {
        StartCoroutine(AppFacade.Instance.GetDownloadManager().GetTexture(url, (texture) =>
        {
            if (callback != null)
                callback(url, texture);
        }, width, height, useCache));
    }

    /// <summary>
    /// Downloads into the cache the background of the sub-world now current, e.g. "3_2" for world
    /// index 2, sub-world index 1.
    /// </summary>
    public void LoadNextBackGroundTexutre()
    {
        OnlineBackgroundList list = AppFacade.Instance.GetDataManager().ListBackgroundData;
        if (list == null)
            return;
        LevelData levelData = AppFacade.Instance.GetDataManager().LevelData;
        string url = list.GetUrlByBackgroundName(string.Format("{0}_{1}", levelData.CurrentWorld + 1, levelData.CurrentSubWorld + 1));
        if (string.IsNullOrEmpty(url))
            return;
        StartCoroutine(AppFacade.Instance.GetDownloadManager().GetTexture(url, null, 1280, 720, false));
    }

    private void OnLoadBgListSuccess(string text, Dictionary<string, string> responseHeaders)
    {
        AppFacade.Instance.GetDataManager().ListBackgroundData = JsonConvert.DeserializeObject<OnlineBackgroundList>(text);
    }

    private void OnLoadBgListError(string error)
    {
        BetaLog.Log.Info("online background list: " + error);
    }
}
