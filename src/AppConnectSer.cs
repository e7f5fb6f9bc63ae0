using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using WordSearchGoogle;

/// <summary>
/// 服务器连接
/// <para>Loads the configs the start needs. The local one (the shipped server config) is read at
/// once and the local callback runs; then the main config is asked of the server (the server
/// callback runs when it answers or fails), and the addresses of the online business and IAP
/// configs (NetData, IapNetData), each raising its LoadSuccess or LoadFail event.</para>
/// </summary>
public class AppConnectSer : MonoBehaviour
{
    private const string NetDataUrl = "http://api.example/wordMania/businessConfig";
    private const string IapNetDataUrl = "http://api.example/wordMania/iapConfig";

    /// <summary>
    /// Set once Facebook has started.
    /// </summary>
    public bool FBFinished;

    public void StartLoad(Action onServerConfig, Action onLocalConfig)
    {
        ServerConfigLoadUtils.LoadLocalConfig();
        onLocalConfig();

        new ServerConfigLoadUtils().GetServerConfig(WWWFormUtils.GetMainForm(), delegate (bool ok)
        {
            onServerConfig();
        });

        LoadNetData(NetDataUrl, GlobalEvents.NetDataLoadSuccess, GlobalEvents.NetDataLoadFail, delegate (NetSuperData data)
        {
            AppFacade.Instance.GetDataManager().NetData = data;
        });
        LoadNetData(IapNetDataUrl, GlobalEvents.IapNetDataLoadSuccess, GlobalEvents.IapNetDataLoadFail, delegate (NetSuperData data)
        {
            AppFacade.Instance.GetDataManager().IapNetData = data;
        });
    }

    /// <summary>
    /// A reply with an initUrl is kept and the success event raised; anything else raises the
    /// fail event.
    /// </summary>
    private void LoadNetData(string url, string successEvent, string failEvent, Action<NetSuperData> setData)
    {
        AppFacade.Instance.GetDownloadManager().PostForm(url, WWWFormUtils.GetMainForm(), delegate (string text, Dictionary<string, string> responseHeaders)
        {
            NetSuperData data = null;
            try
            {
                data = JsonConvert.DeserializeObject<NetSuperData>(text);
            }
            catch (JsonException e)
            {
                BetaLog.Log.Info(url + ": " + e.Message);
            }
            if (data == null || data.data == null || string.IsNullOrEmpty(data.data.initUrl))
            {
                EventUtil.EventDispatcher.TriggerEvent(failEvent);
                return;
            }
            setData(data);
            EventUtil.EventDispatcher.TriggerEvent(successEvent);
        }, delegate (string error)
        {
            BetaLog.Log.Info(url + ": " + error);
            EventUtil.EventDispatcher.TriggerEvent(failEvent);
        });
    }
}
