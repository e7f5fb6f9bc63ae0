/*
 * Loads the encrypted monetization config and the IAP encryption config, first from bundled assets
 * in Initilize and then from the network when the matching net-data events fire. Each payload is
 * decoded as UTF-8, DES-ECB decrypted and deserialized with Json.NET. A successfully parsed online
 * business config replaces the bundled one and sets the online flags. When a net-data load fails,
 * the URL saved by an earlier request is tried again. A higher build id deletes the cached
 * business-config download so the old file is not reused.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

public class BusinessConfigManager : MonoBehaviour
{
    private bool isReading = false;
    private string readFileOverEventName;

    void Start() 
    {
        // These handlers are removed in OnDestroy; the business flow and the IAP flow run
        // independently of each other.
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.NetDataLoadSuccess, OnLoadNetDataSuccess);
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.NetDataLoadFail, OnLoadNetDataFail);
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.IapNetDataLoadSuccess, OnLoadIapNetDataSuccess);
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.IapNetDataLoadFail, OnLoadIapNetDataFail);
    }

    void OnDestroy() {
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.NetDataLoadSuccess, OnLoadNetDataSuccess);
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.NetDataLoadFail, OnLoadNetDataFail);
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.IapNetDataLoadSuccess, OnLoadIapNetDataSuccess);
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.IapNetDataLoadFail, OnLoadIapNetDataFail);
    }

    void OnLoadNetDataSuccess() {
        _RequestConfig();
    }

    void OnLoadIapNetDataSuccess() {
        string initUrl = AppFacade.Instance.GetDataManager().IapNetData.data.initUrl;
        // The URL is saved before downloading so that OnLoadIapNetDataFail can retry it after a
        // later failure.
        AppFacade.Instance.GetDataManager().PlayerData.IapNetUrl = initUrl;
        AppFacade.Instance.GetDownloadManager().GetBytes(initUrl, OnRequestIapConfigResponse, true, null);
    }

    void OnLoadNetDataFail() {
        // Falls back to the URL saved by _RequestConfig; if there is none, the failure path runs
        // directly.
        string url = AppFacade.Instance.GetDataManager().PlayerData.SuperNetUrl;
        if (!string.IsNullOrEmpty(url))
        {
            AppFacade.Instance.GetDownloadManager().GetBytes(url, OnRequestConfigResponse, true, OnRequestConfigError);
        }
        else
        {
            OnRequestConfigError("net data load error.");
        }
    }

    void OnLoadIapNetDataFail() {
        string url = AppFacade.Instance.GetDataManager().PlayerData.IapNetUrl;
        if (!string.IsNullOrEmpty(url))
        {
            // Unlike the business config, an IAP failure with no saved URL does nothing and fires
            // no event.
            AppFacade.Instance.GetDownloadManager().GetBytes(url, OnRequestIapConfigResponse, true, null);
        }
    }

    /// <summary>
    /// Both the bundled and the online loads write the same fields, so calling this after an online
    /// response would replace online data with bundled data.
    /// </summary>
    public void Initilize()
    {
        //读取本地包带的商业化数据
        AppFacade.Instance.GetDataManager().BusinessData.ConfigData.UserLevelConfigData = this.GetEncryptData<UserLevelConfigData>("businessconfig_android");
        AppFacade.Instance.GetDataManager().IapEncryptData = this.GetEncryptData<IapEncryptData>("iapencrypt");
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.BusinessConfigDataLocalInit);
        BetaLog.Log.Info("读取本地商业化文件成功.");

        //处理版本控制
        int newVersionId = 0;
        // A build id that fails to parse leaves 0 for the comparison below.
        int.TryParse(IronSourceAgent.GetBuildId(), out newVersionId);
        BetaLog.Log.Info("清理缓存：" + newVersionId);
        // Example: with a stored VersionId of 41 and a build id of 42, the cached file for
        // SuperNetUrl is deleted, the URL is cleared and 42 is stored; an equal or lower id
        // changes nothing.
        if (newVersionId > AppFacade.Instance.GetDataManager().BusinessData.VersionId) {
            string url = AppFacade.Instance.GetDataManager().PlayerData.SuperNetUrl;
            BetaLog.Log.Info("清理缓存：" + url);
            if (!string.IsNullOrEmpty(url))
            {
                BetaLog.Log.Info("清理缓存：del");
                AppFacade.Instance.GetDownloadManager().DelLocalFile(url);
                AppFacade.Instance.GetDataManager().PlayerData.SuperNetUrl = string.Empty;
            }
            AppFacade.Instance.GetDataManager().BusinessData.VersionId = newVersionId;
        }
    }

    #region onlineConfig
    void _RequestConfig()
    {
        string url = AppFacade.Instance.GetDataManager().NetData.data.initUrl;
        // Saving the URL first lets OnLoadNetDataFail retry it and lets Initilize delete its
        // cached file after an upgrade.
        AppFacade.Instance.GetDataManager().PlayerData.SuperNetUrl = url;
        AppFacade.Instance.GetDownloadManager().GetBytes(url, OnRequestConfigResponse, true, OnRequestConfigError);
    }

    void OnRequestConfigResponse(byte[] bytes)
    {
        // A null body is treated like a request error and fires the failure event.
        if (bytes == null)
        {
            OnRequestConfigError("response is null");
            return;
        }
        UserLevelConfigData configData = null;
        try
        {
            string configJson = DESEncrypt.DesDecryptECB(Encoding.UTF8.GetString(bytes));
            configData = JsonConvert.DeserializeObject<UserLevelConfigData>(configJson);
        }
        catch (Exception e)
        {
            BetaLog.Log.Info("解析失败，如果有本地文件，先删除本地文件");
            string url = AppFacade.Instance.GetDataManager().NetData.data.initUrl;
            // Deleting the cached copy for this URL stops the same bad file from being decrypted
            // again.
            AppFacade.Instance.GetDownloadManager().DelLocalFile(url);
            Debug.LogException(e);
        }
        if (configData != null)
        {
            BetaLog.Log.Info("商业化配置加载成功");
            AppFacade.Instance.GetDataManager().BusinessData.ConfigData.UserLevelConfigData = configData;
            //1.6.4新增
            AppFacade.Instance.GetDataManager().BusinessData.ConfigData.isOnlineConfig = true;
            AppFacade.Instance.GetDataManager().ProcessData.GetBusinessConfig = true;
        }
        else
        {
            BetaLog.Log.Info("商业化配置加载失败");
            AppFacade.Instance.GetDataManager().ProcessData.GetBusinessConfig = false;
        }
        // The success event fires even when parsing failed, so listeners tell the two cases apart
        // through ProcessData.GetBusinessConfig.
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.BusinessConfigDataRequestSuccess);
    }

    void OnRequestConfigError(string error)
    {
        BetaLog.Log.Error("business config request error : " + error);
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.BusinessConfigDataRequestFail);
    }
    #endregion

    #region localConfig

    void OnRequestIapConfigResponse(byte[] bytes)
    {
        // A null IAP body is ignored, and the current IapEncryptData stays in place.
        if (bytes == null)
        {
            return;
        }
        IapEncryptData configData = null;
        try
        {
            string configJson = DESEncrypt.DesDecryptECB(Encoding.UTF8.GetString(bytes));
            configData = JsonConvert.DeserializeObject<IapEncryptData>(configJson);
        }
        catch (Exception e)
        {
            BetaLog.Log.Info("解析失败，如果有本地文件，先删除本地文件");
            string url = AppFacade.Instance.GetDataManager().IapNetData.data.initUrl;
            AppFacade.Instance.GetDownloadManager().DelLocalFile(url);
            Debug.LogException(e);
        }
        if (configData != null)
        {
            BetaLog.Log.Info("iap加密配置加载成功");
            AppFacade.Instance.GetDataManager().IapEncryptData = configData;
        }
        else
        {
            BetaLog.Log.Info("iap加密配置加载失败");
        }
    }

    private T GetEncryptData<T>(string assetName) 
    {
        // Assets are looked up under "config/<assetName>", and assetName is also passed as the
        // asset's own name.
        string path = string.Format("{0}/{1}", "config", assetName);
        TextAsset assets = AppFacade.Instance.GetResourceManager().LoadLocalAsset<TextAsset>(path, assetName);
        // Decryption and parse exceptions are not caught here and propagate to the caller.
        T jsonText = JsonConvert.DeserializeObject<T>(DESEncrypt.DesDecryptECB(assets.text));
        return jsonText;
    }

    #endregion
}
