/*
 * Starts the AppsFlyer SDK and turns its install conversion callback into player channel data.
 * Start subscribes to the conversion, conversion-error and server-JSON-loaded events and then
 * calls Init; OnDestroy removes the same three handlers. Every conversion payload is reported by
 * campaign id. For a player with stored conversion data, the payload patches the channel fields
 * and retags the player. For a new player, the payload is saved, parsed into ChannelConversion and
 * ChannelGroupId, used to scale hint costs and to tag the player. Word-group assignment needs the
 * server JSON, so it runs at once when JsonLoaded is set, or else waits for it in a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using UnityEngine;

using Newtonsoft.Json;

public class AppsflyerManager : MonoBehaviour
{    
    //记录 Conversion 是否成功
    private bool conversionError = false;
    private bool conversionDataSuccess = false;

	private const string appsflyerDevkey = "YOUR_APPSFLYER_DEV_KEY";
	private const string appsId = "YOUR_APP_ID";

    /// <summary>
    /// Last parsed conversion payload, overwritten by both FixOldPlayer and
    /// DeserializeConversionData.
    /// </summary>
    private AFConversionEntity conversionData;

    /// <summary>
    /// Set only in OnJsonLoadSuccess; onReceiveConversionData and the polling coroutine read it to
    /// decide when word groups can be assigned.
    /// </summary>
    private bool JsonLoaded = false;

    /// <summary>
    /// GetChannelName returns this value, and nothing in this class changes it from "default".
    /// </summary>
    private string channelName = "default";

    void Start()
    {
		// Subscribing before Init puts the handlers in place by the time Init asks the SDK for
		// conversion data.
		AppsFlyerTrackerCallbacks.ReceiveConversionDataEvent += onReceiveConversionData;
		AppsFlyerTrackerCallbacks.ReceiveConversionEventError += onReceiveConversionError;
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.LoadServerJson, OnJsonLoadSuccess);
       
        Init();
    }

    public void Init()
    {
		// Debug and sandbox mode are enabled only in non-release builds; the same check runs again
		// after the SDK calls below.
		if(!ConsoleManager._instacne.AppIsRelease){
			AppsFlyer.setIsDebug(true);
			AppsFlyer.setIsSandbox(true);
		}
		AppsFlyer.init(appsflyerDevkey);
		AppsFlyer.setImeiData (IronSourceAgent.GetImeiData ());
		AppsFlyer.setAndroidIdData(IronSourceForAndroid.GetAndroidId());
        // The string names the callback object, and the result reaches this class through
        // AppsFlyerTrackerCallbacks.ReceiveConversionDataEvent.
        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks");
		AppsFlyer.createValidateInAppListener ("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");

		if(!ConsoleManager._instacne.AppIsRelease){
			AppsFlyer.setIsDebug(true);
			AppsFlyer.setIsSandbox(true); 
		}
    }

    public string GetChannelName() {
        return channelName;
    }

    #region appsflyer conversion callback
    void onReceiveConversionData(string conversion)
    {
        // Reporting runs for every payload, whether or not the player already has stored
        // conversion data.
        BetaLog.Log.Info("Appsflyer:" + conversion);
        //只保留上报
        ReportDeserializeConversionData(conversion);

        //给旧玩家特殊的渠道覆盖操作
        if (AppFacade.Instance.GetDataManager().AdData.IsHasConversionData)
        {
            // For an existing player, only the channel fields may be rewritten, and only in
            // FixOldPlayer's narrow case; hint costs and word groups are left alone.
            FixOldPlayer(conversion);

            AppFacade.Instance.GetDataManager().BusinessData.TaggingPlayer();
        }
        else 
        {
            // The raw JSON is stored first so that OnJsonLoadSuccess can parse it again later from
            // AdData.AppsflyerAllData.
            AppFacade.Instance.GetDataManager().AdData.AppsflyerAllData = conversion;
            DeserializeConversionData(conversion);
            // Must follow DeserializeConversionData, which sets the ChannelConversion that the
            // multiplier is read from.
            SetPlayerHintDouble();
            // FirstTag keeps the tag produced by the TaggingPlayer call inside
            // DeserializeConversionData.
            AppFacade.Instance.GetDataManager().BusinessData.FirstTag = AppFacade.Instance.GetDataManager().BusinessData.PlayerTag;

            if (JsonLoaded)
            {
                WordStockUtils.HandlePlayerWordGroup();
                ReportDataManager.PlayerAllotWordLogin();
            }
            else
            {
                // The server JSON is not loaded yet, so word-group assignment is deferred until it
                // loads or the coroutine gives up.
                StartCoroutine(WaitForHandlePlayerWord());
            }
        }
    }

    private void SetPlayerHintDouble() 
    {
        // "double." matches "double" plus exactly one following character, so only a single-digit
        // multiplier can be read.
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"double.");
        // Lowercasing makes the match case-insensitive: "Spring_Double3" becomes "spring_double3"
        // and matches "double3".
        Match match = reg.Match(AppFacade.Instance.GetDataManager().AdData.ChannelConversion.ToLower());
        if (match.Success)
        {
            int result = 1;
            // Removing the six letters of "double" leaves the one matched character, so "double3"
            // gives 3 while "doublex" fails to parse.
            if (int.TryParse(match.Value.Remove(0, 6), out result))
            {
                // A zero from "double0" is rejected, so costs are never multiplied to zero.
                if (result >= 1)
                {
                    AppFacade.Instance.GetDataManager().BusinessData.HintDouble = result;
                    // Each cost is multiplied in place, so with result 3 a cost of 50 becomes 150,
                    // and a second run would multiply it again.
                    AppFacade.Instance.GetDataManager().SkillData.MultiHintCost = AppFacade.Instance.GetDataManager().SkillData.MultiHintCost * result;
                    AppFacade.Instance.GetDataManager().SkillData.SpecificHintCost = AppFacade.Instance.GetDataManager().SkillData.SpecificHintCost * result;
                    AppFacade.Instance.GetDataManager().SkillData.NormalHintCost = AppFacade.Instance.GetDataManager().SkillData.NormalHintCost * result;
                    BetaLog.Log.Info("用户倍率:" + result);

                    ReportDataManager.PlayerHintCostMultiple();
                }
                else
                {
                    BetaLog.Log.Info("用户倍率不符合");
                }
            }
            else
            {
                BetaLog.Log.Info("用户倍率不符合");
            }
        }
        else
        {
            BetaLog.Log.Info("用户倍率不符合");
        }
    }

	private void ReportDeserializeConversionData(string conversion)
	{
		// Parses into a local variable; the conversionData field is not touched here.
		AFConversionEntity conversionData = JsonConvert.DeserializeObject<AFConversionEntity> (conversion);
		if (conversionData != null) {
			BetaLog.Log.Info ("AppsFlyer:campaignID:" + conversionData.campaign_id + "af_c_id:" + conversionData.af_c_id);
			// campaign_id is tried first, and af_c_id is reported only when ReportUACChannel
			// returns false.
			bool result = ReportDataManager.ReportUACChannel (conversionData.campaign_id);
			//如果campaign_id 获取不到，则获得af_c_id的 campaign
			if (!result) {
				ReportDataManager.ReportUACChannel (conversionData.af_c_id);
			}
		} else {
			BetaLog.Log.Info ("Appsflyer info is null");
		}

    }

    /// <summary>
    /// 给旧玩家特殊的渠道覆盖操作
    /// </summary>
    /// <param name="conversion"></param>
    private void FixOldPlayer(string conversion) 
    {
        // Only a ChannelGroupId of exactly one character triggers the rewrite; any other length
        // leaves the channel data as it is.
        if (AppFacade.Instance.GetDataManager().AdData.ChannelGroupId.Length == 1)
        {
            //丢失了appsflyer的数据
            conversionData = JsonConvert.DeserializeObject<AFConversionEntity>(conversion);
            // An empty or missing campaign is stored as the literal "campaign", the same as in
            // DeserializeConversionData.
            if (string.IsNullOrEmpty(conversionData.campaign))
            {
                AppFacade.Instance.GetDataManager().AdData.ChannelConversion = "campaign";
            }
            else
            {
                AppFacade.Instance.GetDataManager().AdData.ChannelConversion = conversionData.campaign;
            }
            if (string.IsNullOrEmpty(conversionData.af_status))
            {
                AppFacade.Instance.GetDataManager().AdData.ChannelGroupId = string.Empty;
            }
            else
            {
                AppFacade.Instance.GetDataManager().AdData.ChannelGroupId = conversionData.af_status;
            }
        }
    }

    /// <summary>
    /// Polls every 0.1 s up to 150 times, so it waits at most about 15 seconds before assigning
    /// word groups with whatever configuration is present.
    /// </summary>
    private IEnumerator WaitForHandlePlayerWord()
    {
        int times = 0;
        while (true) 
        {
            times++;
            yield return new WaitForSeconds(0.1f);
            // Both exits run the same assignment and report; the log below marks only the timeout
            // case.
            if (JsonLoaded || times >= 150)
            {
                WordStockUtils.HandlePlayerWordGroup();
                ReportDataManager.PlayerAllotWordLogin();
                if (!JsonLoaded)
                {
                    BetaLog.Log.Info("没有获得服务器配置，走默认配置了");
                }
                break;
            }
        }
    }    

    /// <summary>
    /// An error only sets the flag, and no tagging or word-group assignment follows from it.
    /// </summary>
    void onReceiveConversionError(string error) {
        conversionError = true;
    }

    /// <summary>
    /// Called by the new-player path, OnJsonLoadSuccess and SetEditorData; it always ends with
    /// TaggingPlayer so the tag reflects the fields just written.
    /// </summary>
    void DeserializeConversionData(string conversion) {
        conversionData = JsonConvert.DeserializeObject<AFConversionEntity>(conversion);
        if (string.IsNullOrEmpty(conversionData.campaign))
        {
            AppFacade.Instance.GetDataManager().AdData.ChannelConversion = "campaign";
        }
        else
        {
            AppFacade.Instance.GetDataManager().AdData.ChannelConversion = conversionData.campaign;
        }
        if (string.IsNullOrEmpty(conversionData.af_status))
        {
            // A missing af_status clears ChannelGroupId to empty rather than keeping an older
            // value.
            AppFacade.Instance.GetDataManager().AdData.ChannelGroupId = string.Empty;
        }
        else
        {
            AppFacade.Instance.GetDataManager().AdData.ChannelGroupId = conversionData.af_status;
        }
        AppFacade.Instance.GetDataManager().BusinessData.TaggingPlayer();
    }

    void OnJsonLoadSuccess() 
    {
        JsonLoaded = true;
        // When a stored AppsflyerAllData entry exists, it is parsed again so tagging runs against
        // the newly loaded server JSON.
        if (CPlayerPrefs.HasKey("AppsflyerAllData"))
        {
            DeserializeConversionData(AppFacade.Instance.GetDataManager().AdData.AppsflyerAllData);
        }
        // TaggingPlayer runs here even without stored data, so with stored data the player is
        // tagged twice.
        AppFacade.Instance.GetDataManager().BusinessData.TaggingPlayer();
    }

    #endregion



    private void SetEditorData() {
        // Injects a fixed conversion payload only when none is stored, so a real stored payload is
        // never overwritten.
        if (!CPlayerPrefs.HasKey("AppsflyerAllData"))
        {
            string conversion = "{\"install_time\":\"2017 - 09 - 17 05:16:30\",\"media_source\":\"AppsFlyer_Test\",\"af_status\":\"Non - organic\",\"af_tranid\":\"VQlyybFkGm88cKQFQs160Q\",\"campaign\":\"Integration_Test\"}";
            DeserializeConversionData(conversion);
        }
    }

    void OnDestroy() {
		// Mirrors the subscriptions in Start so that a destroyed instance gets no further
		// callbacks.
		AppsFlyerTrackerCallbacks.ReceiveConversionDataEvent -= onReceiveConversionData;
		AppsFlyerTrackerCallbacks.ReceiveConversionEventError -= onReceiveConversionError;       
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.LoadServerJson, OnJsonLoadSuccess);
    }
}
