/*
 * Asks the server for the activity config as soon as this component starts, by posting the main
 * form. Whatever the reply holds, only the outcome is recorded: a reply that parses and carries
 * data sets ProcessData.GetActivityConfig true, while a network error, a JSON error or an empty
 * data block sets it false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 活动管理
/// <para>Loads the activity config from the server; ProcessData.GetActivityConfig tells whether the
/// last load succeeded.</para>
/// </summary>
public class ActivitysManager : MonoBehaviour
{
    private const string ActivityConfigUrl = "http://api.example/wordMania/activityConfig";

    void Start()
    {
        LoadSerConfig();
    }

    public void LoadSerConfig()
    {
        AppFacade.Instance.GetDownloadManager().PostForm(ActivityConfigUrl, WordSearchGoogle.WWWFormUtils.GetMainForm(), OnConfigLoaded, OnConfigError);
    }

    private void OnConfigLoaded(string text, Dictionary<string, string> responseHeaders)
    {
        JsonActivityData json = null;
        // A parse error is only logged; json stays null, so the check below sends it to
        // OnConfigError.
        try
        {
            json = JsonConvert.DeserializeObject<JsonActivityData>(text);
        }
        catch (JsonException e)
        {
            BetaLog.Log.Info("activity config: " + e.Message);
        }
        // Valid JSON without a data block counts as a failure too.
        if (json == null || json.data == null)
        {
            OnConfigError("no activity data");
            return;
        }
        AppFacade.Instance.GetDataManager().ProcessData.GetActivityConfig = true;
    }

    private void OnConfigError(string error)
    {
        BetaLog.Log.Info("activity config: " + error);
        AppFacade.Instance.GetDataManager().ProcessData.GetActivityConfig = false;
    }
}
