using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace WordSearchGoogle
{
    /// <summary>
    /// 主配置加载
    /// <para>Posts the main form to the config server. A reply of more than 22 characters with data
    /// becomes DataManager.SourceData; otherwise the config in hand is kept, or the shipped one
    /// (Resources "config/serverconfig") is read when there is none.
    /// Either way LoadServerJson is raised and the callback told whether the server answered.</para>
    /// </summary>
    public class ServerConfigLoadUtils
    {
        private const string ConfigUrl = "http://api.example/wordMania/initConfig";
        private const string TestConfigUrl = "http://sandbox.example/wordMania/initConfig";

        private Action<bool> callback;

        public void GetServerConfig(WWWForm form, Action<bool> callback)
        {
            this.callback = callback;
            string url = ConsoleManager._instacne.UseTestURL ? TestConfigUrl : ConfigUrl;
            AppFacade.Instance.GetDownloadManager().PostForm(url, form, OnConfigLoaded, OnConfigError);
        }

        /// <summary>
        /// Reads the shipped config into SourceData.
        /// </summary>
        public static void LoadLocalConfig()
        {
            TextAsset asset = Resources.Load<TextAsset>("config/serverconfig");
            if (asset != null)
            {
                Apply(asset.text);
            }
        }

        private void OnConfigLoaded(string text, Dictionary<string, string> responseHeaders)
        {
            Finish(text.Length > 22 && Apply(text));
        }

        private void OnConfigError(string error)
        {
            BetaLog.Log.Info("server config: " + error);
            Finish(false);
        }

        private void Finish(bool ok)
        {
            if (!ok && AppFacade.Instance.GetDataManager().SourceData == null)
            {
                LoadLocalConfig();
            }
            AppFacade.Instance.GetDataManager().ProcessData.GetMainConfig = ok;
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.LoadServerJson);
            if (callback != null)
            {
                callback(ok);
            }
        }

        private static bool Apply(string text)
        {
            IronSourceEntity entity = null;
            try
            {
                entity = JsonConvert.DeserializeObject<IronSourceEntity>(text);
            }
            catch (JsonException e)
            {
                BetaLog.Log.Info("server config: " + e.Message);
            }
            if (entity == null || entity.data == null)
            {
                return false;
            }
            AppFacade.Instance.GetDataManager().SourceData = entity.data;
            return true;
        }
    }
}
