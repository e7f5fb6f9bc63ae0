/*
 * Startup state that starts several loads at once: the remote ads config, the asset bundle word
 * bank, the online background list and the resource manager. Two flags record the config and the
 * word bank, and GotoNestState moves to CheckResourcesFsm only once both are set, so whichever
 * callback finishes last causes the transition. The config falls back to the local AdsConfig file
 * in streaming assets if the remote call fails or returns a short reply. If that local read also
 * fails, the config flag is never set and the state does not advance. The word bank comes from
 * asset bundles on success, or from Resources when the bundle manager reports an error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using System.IO;
using zcode.AssetBundlePacker;

/// <summary>
/// 先下载配置文件，然后 这走AB更新的流程
/// </summary>
public class DownLoadConfigFsm : FSMState
{
    /// <summary>
    /// 配置文件下载完成
    /// </summary>
    private bool DownloadconfigFinished = false;
    /// <summary>
    /// AB包资源加载完成
    /// </summary>
    private bool ABWordBankLoadFinished = false;


    /// <summary>
    /// Filled by OnLoadBgLoadSucess and read by DownLoadbackGround to map background names to URLs.
    /// </summary>
    private OnlineBackgroundList listBackgroundData;

    public override void DoBeforeEnter()
    {
        base.DoBeforeEnter();
        DownloadAdsData();
        InitAB();        
        MonoSingleton<DownloadController>.Instance.GetString("http://images.example/wordMania/onlineimg", OnLoadBgLoadSucess, OnLoadBgLoadError);
        MonoSingleton<ResourceManager>.Instance.Initialize();
    }

    /// <summary>
    /// 离开这个状态前
    /// </summary>
    public override void DoBeforeExit()
    {
        base.DoBeforeExit();
    }

    /// <summary>
    /// 开始向服务器下载配置信息
    /// </summary>
    void DownloadAdsData()
    {
        WWWForm data = new WWWForm();

        data.AddField("appid", Application.identifier);
        data.AddField("platform", "android");
        data.AddField("ver", 1);
        // UseTestURL switches the config request to the sandbox endpoint; both requests share the
        // same callbacks.
        if (ConsoleManager._instacne.UseTestURL)
        {
            MonoSingleton<DownloadController>.Instance.PostForm("http://sandbox.example/wordMania/initConfig", data, OnAdsDataCallback, OnAdsLoadError);
        }
        else
        {
            MonoSingleton<DownloadController>.Instance.PostForm("http://api.example/wordMania/initConfig", data, OnAdsDataCallback, OnAdsLoadError);
        }
    }
    /// <summary>
    /// 配置文件下载请求返回结果
    /// </summary>
    /// <param name="text">返回结果</param>
    /// <param name="responseHeaders">返回请求头</param>
    void OnAdsDataCallback(string text, Dictionary<string, string> responseHeaders)
    {
        Debug.Log(text);
        // Replies of 22 characters or fewer are taken as having no usable config and fall back to
        // the local file. If data is null, the earlier IronSrcData is kept, yet the config still
        // counts as finished.
        if (text.Length > 22)
        {
            IronSourceEntity rewardinfo = JsonConvert.DeserializeObject<IronSourceEntity>(text);
            if (rewardinfo.data != null)
            {
                CUtils.IronSrcData = rewardinfo.data;
            }

            DownloadconfigFinished = true;
            GotoNestState();
        }
        else
        {        
            string localPath = string.Format("{0}{1}", Application.streamingAssetsPath, "/AdsConfig");
            MonoSingleton<DownloadController>.Instance.GetString(localPath, OnLocalCallback, OnLocalError);
        }
    }

    void OnAdsLoadError(string error)
    {
        Debug.LogError(error);

        string localPath = string.Format("{0}{1}", Application.streamingAssetsPath, "/AdsConfig");
        MonoSingleton<DownloadController>.Instance.GetString(localPath, OnLocalCallback, OnLocalError);
    }

    void OnLocalCallback(string text, Dictionary<string, string> responseHeaders)
    {
        // Parsed the same way as the remote reply, so the local file must match the
        // IronSourceEntity layout.
        IronSourceEntity rewardinfo = JsonConvert.DeserializeObject<IronSourceEntity>(text);
        if (rewardinfo.data != null)
        {
            CUtils.IronSrcData = rewardinfo.data;
        }

        DownloadconfigFinished = true;
        GotoNestState();
    }

    void OnLocalError(string error)
    {
        // Only logs the error, so DownloadconfigFinished stays false and GotoNestState never moves
        // on.
        Debug.LogError(error);
    }

    void OnLoadBgLoadSucess(string text, Dictionary<string, string> responseHeaders)
    {
        listBackgroundData = JsonConvert.DeserializeObject<OnlineBackgroundList>(text);
        fsm.behaviour.StartCoroutine(DownLoadbackGround());
    }
    public IEnumerator DownLoadbackGround()
    {
        // Backgrounds download only over a local-area network connection; the coroutine exits at
        // once on any other connection.
        if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
            yield break;

        // The flag is written only after every image has downloaded, so an interrupted run starts
        // over from the first world the next time.
        if (CPlayerPrefs.GetBool("downloadbackground", false) == true)
            yield break;

        WordLib worldInfo = WordBankManager.Instance.GetWordLib();

        // World names are 1-based, while GetWorldByIndex takes a 0-based index, hence i - 1.
        for (int i = 1; i <= worldInfo.GetWorldCount(); ++i)
        {
            World world = worldInfo.GetWorldByIndex(i - 1);
            // Runs to GetSubWorldCount inclusive: j = 0 is the world's own image "3", later ones
            // are sub-levels, e.g. "3_1", "3_2".
            for (int j = 0; j <= world.GetSubWorldCount(); ++j)
            {
                string bgName = "";
                if (j == 0)
                    bgName = i.ToString();
                else
                    bgName = string.Format("{0}_{1}", i, j);
                string bgurl = listBackgroundData.GetUrlByBackgroundName(bgName);
                // Downloads run one after another, since each GetTexture is awaited before the
                // next name is built.
                yield return MonoSingleton<DownloadController>.Instance.GetTexture(bgurl, null, 1280, 720, false, null);
            }
        }

        CPlayerPrefs.SetBool("downloadbackground", true);
    }
    void OnLoadBgLoadError(string error)
    {
    }

    void InitAB()
    {
        try
        {
            // Removes the initial bundle folder recursively before the bundle launch; any
            // exception from the delete is ignored.
            if (Directory.Exists(Common.INITIAL_PATH))
            {
                Directory.Delete(Common.INITIAL_PATH, true);
            }
        }
        catch (Exception)
        {

        }


        //succeed
        AssetBundleManager.Instance.LanchFinished += LoadABFinish;

        //error
        AssetBundleManager.Instance.ErrorCodeAction += LoadABError;

        // Both managers switch to loading from asset bundles rather than the default pattern.
        ResourcesManager.LoadPattern = new AssetBundleLoadPattern();
        SceneResourcesManager.LoadPattern = new AssetBundleLoadPattern();
    }

    void LoadABFinish(bool ok)
    {
        // When ok is false nothing happens: the flag stays unset and the state does not advance
        // unless LoadABError runs.
        if (ok)
        {
            //init wordbank

            WordBankManager.Instance.LoadAllWordLib();
            ABWordBankLoadFinished = true;
            GotoNestState();
        }
    }

    void LoadABError(string errorcode)
    {

        // Falls back to the built-in Resources word library, then still marks the word bank as
        // finished so startup can proceed.
        WordBankManager.Instance.LoadResourceWordLib();
        ABWordBankLoadFinished = true;
        GotoNestState();
    }

    void GotoNestState()
    {
        // Both flags are needed; whichever callback sets the second flag triggers the state
        // change.
        if (DownloadconfigFinished && ABWordBankLoadFinished)
            fsm.ChangeState<CheckResourcesFsm>();
    }
}
