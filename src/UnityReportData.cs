/*
 * Turns game moments into analytics records along two paths: named events with string parameters
 * go to GameAnalytics.LogEvent or LogEventWithParameters, and the Post methods build a JSON object
 * and send it as a single form field through DownloadController.PostForm. Many values are read
 * from shared state at call time: the current level from the DataManager singleton, the coin
 * balance, the channel key, and CPlayerPrefs flags. Every Post method except PostUseExceptoin_new
 * first makes sure a user id exists, storing the device identifier if it is empty, so the id sent
 * stays the same across later calls. Some methods call others, such as FirstPaySuccess, which logs
 * its own event and then calls PlayerFreeTransShoped and PlayerChangePay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

using Facebook.Unity;

public class UnityReportData
{
	#region Home
	public static void HomeGamePlay()
	{
		GameAnalytics.LogEvent ("main_btn_play");
	}
	#endregion

	#region IAP
	public static void ShopItemClick(IapItem itemType)
	{
		// Strips the fixed product-id prefix so only the suffix becomes part of the event name.
		// For example, a product id of prefix + "pack1" logs "shop_btn_pack1". An id without the
		// prefix is used unchanged, so its full text ends up in the event name.
		GameAnalytics.LogEvent ("shop_btn_" + itemType.productId.Replace ("com.wordguess.go.wordpuzzle.ios.us.", string.Empty));
	}

	public static void IAPSuccessPopup(IapItem itemType)
	{
		// Strips the same prefix as ShopItemClick, but the result is sent as the "iapType"
		// parameter rather than being appended to the event name.
		GameAnalytics.LogEventWithParameters("iapsuccess_popup",new Dictionary<string, string>{ { "iapType",itemType.productId.Replace("com.wordguess.go.wordpuzzle.ios.us.", string.Empty) }});
	}

	//Daily gift
	public static void DailyGiftPopup()
	{
        GameAnalytics.LogEvent(  "main_dailygift_popup");
	}

	public static void DailyGiftGetSuccess(bool isCoin)
	{
		// Any false isCoin is reported as "hint". The event only tells these two reward kinds
		// apart.
		string result = "coin";
		if(!isCoin)
		{
			result = "hint";
		}
        GameAnalytics.LogEventWithParameters("main_dailygift_click", new Dictionary<string, string> { { "Type", result } });
	}

	//reward video
	public static void RewardVideoPopup()
	{
		// Reads the current unlocked level at call time. RewardVideoButtonClick instead takes the
		// level from its caller, so the two events can carry different levels if the level changes
		// between the calls.
		string absLevel = MonoSingleton<DataManager> .Instance.LevelData.CurrentAbsUnlockLevel.ToString();
        GameAnalytics.LogEventWithParameters("ad_addgem_popup", new Dictionary<string, string> { { "absLevel", absLevel }, { "shoptype", CUtils.GetShopType() }, { "adclass", ChannelAdsController.instance.GetChannelKey() } });
	}
	#endregion

	public static void UserWordType()
	{
		// Returns without logging while the word library is not loaded, because the version
		// parameter below reads from it.
		if (GameLib.Instance == null || GameLib.Instance.GetWordLib() == null)
		{
			return;
		}
		string type = CUtils.GetWordType();
		// The underscore is appended even though the version goes in a separate parameter, so
		// "word_type" always ends in "_". For example, a type "T" is sent as "T_".
		type += "_";
        GameAnalytics.LogEventWithParameters("words_type", new Dictionary<string, string> { { "word_type", type }, { "word_version", GameLib.Instance.GetWordLib().wordVersion.ToString() } });
	}

	public static void PurchasedInfo()
	{
        // The group number is prefixed with "Group", so a group value of 2 is sent as "Group2".
        // ShopItemPurchaserSuccess builds its "pay_group" parameter the same way.
        GameAnalytics.LogEventWithParameters("pay_group", new Dictionary<string, string> { { "paygroup", "Group" + CUtils.GetPlayerADGroup().ToString() } });
	}

	#region New

	public static void ShopDialogOpenSuccess()
	{
        GameAnalytics.LogEvent("shop_popup");
	}

	public static void RewardVideoButtonClick(string absLevel)
	{
		// Sends the same three parameters as RewardVideoPopup and RewardVideoPlaySuccess, which
		// lets the popup, click and played events be lined up by level, shop type and ad channel.
		GameAnalytics.LogEventWithParameters("ad_addgem",new Dictionary<string, string>{ { "absLevel",absLevel},{"shoptype",CUtils.GetShopType()},{"adclass",ChannelAdsController.instance.GetChannelKey()} });
	}

	public static void RewardVideoPlaySuccess()
	{
		string absLevel = MonoSingleton<DataManager> .Instance.LevelData.CurrentAbsUnlockLevel.ToString();
        GameAnalytics.LogEventWithParameters("ad_addgem_played", new Dictionary<string, string> { { "absLevel", absLevel }, { "shoptype", CUtils.GetShopType() }, { "adclass", ChannelAdsController.instance.GetChannelKey() } });
    }

	public static void Loading_level()
	{
		string absLevel = MonoSingleton<DataManager> .Instance.LevelData.CurrentAbsUnlockLevel.ToString();
        GameAnalytics.LogEventWithParameters("loading_level", new Dictionary<string, string> { { "absLevel", absLevel } });
	}

	public static void PlaySceneSortButtonClick(string subWordIndex,string levelIndex)
	{
		string absLevel = MonoSingleton<DataManager> .Instance.LevelData.CurrentAbsUnlockLevel.ToString();
        GameAnalytics.LogEventWithParameters("gameplay_btn_sort", new Dictionary<string, string> { { "absLevel",absLevel } });
	}

	public static void PlaySceneHintButtonClick(string subWordIndex,string levelIndex,string absLevel,bool ishalf)
	{
		// Only two hint types are reported: "sale" when the hint was half price and "normal"
		// otherwise.
		string type = string.Empty;
		if(ishalf)
		{
			type = "sale";
		}
		else
		{
			type = "normal";
		}
        GameAnalytics.LogEventWithParameters("gameplay_btn_hint", new Dictionary<string, string> { { "absLevel",absLevel},{"Hinttype",type} });
	}

	public static void PlaySceneShopButtonClick()
	{
        GameAnalytics.LogEvent("gameplay_btn_shop");
	}

	#endregion
	//FaceBook
	public static void FBLogPurchase(string purchaseAmount,string local)
	{
		// Passes both strings straight through. Any conversion of the amount or currency happens
		// inside FacebookAnalytics.LogPurchase.
		FacebookAnalytics.LogPurchase (purchaseAmount, local);
	}

	//流程埋点
	public static void WordLevelWin(string absLevelNum)
	{
        // The win event is logged before the level is parsed, so a non-numeric absLevelNum still
        // produces "levelwin_popup" and then throws at int.Parse.
        GameAnalytics.LogEventWithParameters("levelwin_popup", new Dictionary<string, string> { { "abslevel", absLevelNum } });
        if(int.Parse(absLevelNum) == 30)
		{
			// Sends the Facebook achieved-level app event only when the parsed level is exactly
			// 30. A caller passing "30" triggers it, and "31" does not.
			FB.LogAppEvent (
			                AppEventName.AchievedLevel,
				null,
				new Dictionary<string, object> { { AppEventParameterName.Level, absLevelNum } }
			);
		}
	}

	public static void ExtraWordFindCount(string subWordNum,string levelNum,string absLevelNum,string count)
	{
        // The parameter keys "find count" here and "extra target" below contain a space and must
        // match that spelling wherever the events are read.
        GameAnalytics.LogEventWithParameters("extraword_find", new Dictionary<string, string> { { "abslevel", absLevelNum }, { "find count", count } });
    }

	public static void GetExtraWordReward(string subWordNum,string levelNum,string absLevelNum,string extraTarget)
	{
        GameAnalytics.LogEventWithParameters("extraword_rewardget", new Dictionary<string, string> { { "abslevel", absLevelNum }, { "extra target", extraTarget } });
    }

	#region InitLocalNotification
	public static void InitLocalNotification()
	{
        GameAnalytics.LogEvent("InitLocalNotification");
	}
	#endregion

	#region 玩家接收金币
	public static void PlayerGetGiftCoin()
	{
        GameAnalytics.LogEventWithParameters("fb_inbox_receive", new Dictionary<string, string> { { "GiftType", "send" } });
	}
	#endregion

	static public void FirstNoCoin()
	{
		// Uses a CPlayerPrefs flag so the event is sent only on the first no-coin moment. After
		// the flag is set, later calls return without logging.
		if(!  CPlayerPrefs.GetBool ("FirstNoCoin",false))
		{
			string absLevel = MonoSingleton<DataManager> .Instance.LevelData.CurrentAbsUnlockLevel.ToString();
            GameAnalytics.LogEventWithParameters("Firstnocoin", new Dictionary<string, string> { { "abslevel", absLevel } });
			// Set after the event is logged. If the call above throws, the flag stays false and
			// the next call tries again.
			CPlayerPrefs.SetBool ("FirstNoCoin", true);
		}
	}

	#region InBox object
	public static void InBoxClick()
	{
        GameAnalytics.LogEvent("fb_btn_inbox");
	}
	#endregion

	#region  POST ON
	#region POST EVENT BUY Coins

	/// <summary>
	/// Sends a purchase record only when an active time has been stored. Without one, the
	/// "firstBuy" field would be empty, so the method returns without posting anything.
	/// </summary>
	public static void PostPurchaseData(string productID,string abslevel)
	{
		if(CUtils.GetActiveTime().Length == 0)
		{
			return;
		}
		// Stores the device identifier as the user id the first time, so every later Post call
		// sends the same "userid".
		if(CUtils.GetUserID().Length == 0)
		{
			CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
		}
		// Whole seconds since the Unix epoch in UTC. Convert.ToInt64 rounds to the nearest
		// integer, with ties going to the even number, so 100.5 seconds becomes 100 and 101.5
		// becomes 102.
		System.TimeSpan   sinceEpoch= System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		long   seconds =System.Convert.ToInt64( sinceEpoch.TotalSeconds);

		// Every value is turned into a string before being added, including the timestamp and the
		// coin balance, so the receiver gets only JSON strings.
		JObject result = new JObject (
			new JProperty("appid", Application.identifier),  
			new JProperty("appver", Application.version),
			new JProperty("userid", CUtils.GetUserID()),
			new JProperty("buyItems", productID), 
			new JProperty("buyTime", seconds.ToString()),
			new JProperty("firstBuy", CUtils.GetActiveTime()),
			new JProperty("buyLevel", abslevel),
			new JProperty("leaveCoins", CurrencyController.GetBalance().ToString()),
			new JProperty("city", CUtils.GetCountryCode())
		);


		// The whole JSON text goes into one form field named "jsons". The newer Post methods use
		// the field name "row", so the field name has to match the endpoint being called.
		WWWForm form = new WWWForm();
		form.AddField ("jsons", result.ToString());
		// Both callbacks are empty, so success or failure of the post leaves no trace on the
		// client.
		MonoSingleton<DownloadController>.Instance.PostForm("http://reports.example/wordMania/putBuyCoins",form,(text, responseHeaders) => {

		},(error)=> {

		});
		// Prints the same JSON that was queued for posting, which helps when checking a payload in
		// the Unity console.
		Debug.Log (result.ToString()); 
	}

	#endregion

	#region POST EVENT USE HINT

	/// <summary>
	/// Uses the same active-time guard and user-id setup as PostPurchaseData, but the payload
	/// carries only the hint level and the time.
	/// </summary>
	public static void PostUseHint(string abslevel)
	{
		if(CUtils.GetActiveTime().Length == 0)
		{
			return;
		}
		if(CUtils.GetUserID().Length == 0)
		{
			CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
		}


		System.TimeSpan   sinceEpoch= System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		long   seconds =System.Convert.ToInt64( sinceEpoch.TotalSeconds);

		JObject result = new JObject (
			new JProperty("appid", Application.identifier),  
			new JProperty("appver", Application.version),
			new JProperty("userid", CUtils.GetUserID()),
			new JProperty("times", seconds.ToString()), 
			new JProperty("hintLevel", abslevel),
			new JProperty("city", CUtils.GetCountryCode())
		);


		// Writes to the standard console rather than the Unity log, once before posting and again
		// after.
		System.Console.WriteLine(result.ToString());

		WWWForm form = new WWWForm();
		form.AddField ("jsons", result.ToString());

		MonoSingleton<DownloadController>.Instance.PostForm("http://reports.example/wordMania/putHintLevel",form,(text, responseHeaders) => {
			
		},(error)=> {

		});

		System.Console.WriteLine(result.ToString());
	}
	#endregion	

	/// <summary>
	/// Has no feature flag, active-time guard or user id. It is always posted, so it can report
	/// errors before the player data is ready.
	/// </summary>
	public static void PostUseExceptoin_new(string errortype, string errorlog)
	{
		JObject result = new JObject (
			new JProperty("appName", Application.identifier),  
			new JProperty("version", Application.version),
			new JProperty("errorType", errortype), 
			new JProperty("errorLog", errorlog)
		);

		// The OS field is a fixed string and is not read from the running platform.
		result.Add(new JProperty("appOS", "ANDROID"));

		// DevelopmentOnly.isTestURL decides whether the row is tagged "debug" or "release".
		if(DevelopmentOnly.isTestURL)
		{
			result.Add(new JProperty("buildType", "debug"));
		}
		else 
		{
			result.Add(new JProperty("buildType", "release"));
		}

		WWWForm form = new WWWForm();
		form.AddField ("row", result.ToString());

		MonoSingleton<DownloadController>.Instance.PostForm("http://events.example/words/insertunitylog",form,(text, responseHeaders) => {

		},(error)=> {

		});
    }

    static public void PostUseHint_new(string abslevel, string type)
	{
		// The remote flag has to equal the exact string "true". Any other value, including "True",
		// skips both the analytics event and the post.
		if(CUtils.IronSrcData.FileInit.HinkClick != "true")
		{
			return;
		}
		// This event is logged as soon as the flag passes, before the post is made, so its count
		// can be compared with the success and failure events in the callbacks.
		GameAnalytics.LogEvent ("inserthint");
		if(CUtils.GetUserID().Length == 0)
		{
			CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
		}

		System.TimeSpan   sinceEpoch= System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		long   seconds =System.Convert.ToInt64( sinceEpoch.TotalSeconds);
		//userType  付费 免费

		string userType = "free";
		if(PlayerInfoUtils.GetIsFreeUser())
		{
			userType = "pay";
		}
		// The word type gets an underscore and, below, the word-library version, so type "T" with
		// version 3 is sent as "T_3".
		string wordType = CUtils.GetWordType ();
		wordType += "_";
		
		// Reads GameLib.Instance.GetWordLib() with no null check, unlike UserWordType, so the word
		// library has to be loaded before this runs.
		JObject result = new JObject (
			new JProperty("userid", CUtils.GetUserID()),
			new JProperty("time", seconds.ToString()),
			new JProperty("version", Application.version), 
			new JProperty("appid", Application.identifier), 
			new JProperty("levelNum", abslevel),
			new JProperty("levelType", type),
			new JProperty("userType", userType),
			new JProperty("language", Language.settings.defaultLangCode),
			new JProperty("region", CUtils.GetCountryCode()),
			new JProperty("wordVersion", wordType + GameLib.Instance.GetWordLib().wordVersion.ToString())
		);


		WWWForm form = new WWWForm();
		form.AddField ("row", result.ToString());

		// Each outcome logs its own event, so the client-side counts show how many posts succeeded
		// and failed.
		MonoSingleton<DownloadController>.Instance.PostForm("http://events.example/words/inserthint",form,(text, responseHeaders) => {
			GameAnalytics.fabridLogEvent ("inserthint_successful");
		},(error)=> {
			GameAnalytics.fabridLogEvent ("inserthint_failed");
		});
	}

	static public void PostUser_new()
	{
		// Gated by its own remote flag, "UserLogin", which must be exactly "true".
		if(CUtils.IronSrcData.FileInit.UserLogin != "true")
		{
			return;
		}
		GameAnalytics.fabridLogEvent ("PostUser_new");
		if(CUtils.GetUserID().Length == 0)
		{
			CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
		}

		System.TimeSpan   sinceEpoch= System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		long   seconds =System.Convert.ToInt64( sinceEpoch.TotalSeconds);

		//userType  付费 免费

		string userType = "free";
		if(PlayerInfoUtils.GetIsFreeUser())
		{
			userType = "pay";
		}

		// Here "region" holds the default language code, while PostUseHint_new and PostUserBuy_new
		// send the country code under the same key.
		JObject result = new JObject (
			new JProperty("userid", CUtils.GetUserID()),
			new JProperty("time", seconds.ToString()),
			new JProperty("installTime", PlayerInfoUtils.GetInstallTime()), 
			new JProperty("region", Language.settings.defaultLangCode), 
			new JProperty("version", Application.version), 
			new JProperty("appid", Application.identifier), 
			new JProperty("userType", userType)
		);

		WWWForm form = new WWWForm();
		form.AddField ("row", result.ToString());
		MonoSingleton<DownloadController>.Instance.PostForm("http://events.example/words/insertuser",form,(text, responseHeaders) => {
			GameAnalytics.fabridLogEvent ("PostUser_successful");
		},(error)=> {
			GameAnalytics.fabridLogEvent ("PostUser_failed");
		});
	}
		
	static public void PostUserBuy_new(string buyItem)
	{
		// Calls the price post first. Both methods check the same "PlayerPay" flag, so either both
		// posts are sent, price first, or neither is.
		PostUserBuy_new_idfa (buyItem);
		if(CUtils.IronSrcData.FileInit.PlayerPay != "true")
		{
			return;
		}

		GameAnalytics.fabridLogEvent ("PostUserBuy_new");
		if(CUtils.GetUserID().Length == 0)
		{
			CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
		}

		System.TimeSpan   sinceEpoch= System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		long   seconds =System.Convert.ToInt64( sinceEpoch.TotalSeconds);
		//userType  付费 免费

		string userType = "free";
		if(PlayerInfoUtils.GetIsFreeUser())
		{
			userType = "pay";
		}

		// buyLevel and leftCoin are added as numbers, not strings, unlike the string fields in
		// PostPurchaseData.
		JObject result = new JObject (
			new JProperty("userid", CUtils.GetUserID()),
			new JProperty("time", seconds.ToString()),
			new JProperty("buyItem", buyItem),
			new JProperty("buyLevel", MonoSingleton<DataManager> .Instance.LevelData.CurrentAbsUnlockLevel),
			new JProperty("installTime", PlayerInfoUtils.GetInstallTime()), 
			new JProperty("region", CUtils.GetCountryCode()), 
			new JProperty("version", Application.version), 
			new JProperty("appid", Application.identifier), 
			new JProperty("leftCoin", CurrencyController.GetBalance())
		);
		Debug.Log (result.ToString ());

		WWWForm form = new WWWForm();
		form.AddField ("row", result.ToString());
		MonoSingleton<DownloadController>.Instance.PostForm("http://events.example/words/insertbuy",form,(text, responseHeaders) => {
			GameAnalytics.fabridLogEvent ("PostUserBuy_successful");
		},(error)=> {
			GameAnalytics.fabridLogEvent ("PostUserBuy_failed");
		});
	}

	/// <summary>
	/// Sends only the device advertising id from GetIDFA and the price from CUtils.GetPrice for the
	/// item. It is reached through PostUserBuy_new and is also public.
	/// </summary>
	static public void PostUserBuy_new_idfa(string buyItem)
	{
		if(CUtils.IronSrcData.FileInit.PlayerPay != "true")
		{
			return;
		}

		GameAnalytics.fabridLogEvent ("PostUserBuy_new_idfa");

		JObject result = new JObject (
			new JProperty("deviceId", IronSourceAgent.GetIDFA()),
			new JProperty("price", CUtils.GetPrice(buyItem).ToString())
		);

		// The platform field is a fixed string and is added after the object is built.
		result.Add (new JProperty ("platform", "Android"));

		WWWForm form = new WWWForm();
		form.AddField ("row", result.ToString());

		MonoSingleton<DownloadController>.Instance.PostForm("http://events.example/words/insertprice",form,(text, responseHeaders) => {
			GameAnalytics.fabridLogEvent ("PostUserBuy_new_idfa_successful");
		},(error)=> {
			GameAnalytics.fabridLogEvent ("PostUserBuy_new_idfa_failed");
		});
	}

	static public void PostUserPassLevel_new(string start ,string complete)
	{
		// Gated by the "PassLevel" flag. The start and complete values are forwarded exactly as
		// the caller formatted them.
		if(CUtils.IronSrcData.FileInit.PassLevel != "true")
		{
			return;
		}
		GameAnalytics.fabridLogEvent ("PostUserPassLevel_new");
		if(CUtils.GetUserID().Length == 0)
		{
			CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
		}

		System.TimeSpan   sinceEpoch= System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		long   seconds =System.Convert.ToInt64( sinceEpoch.TotalSeconds);
		//userType  付费 免费

		string userType = "free";
		if(PlayerInfoUtils.GetIsFreeUser())
		{
			userType = "pay";
		}

		string wordType = CUtils.GetWordType ();
		wordType += "_";

		// levelNum reads CurrentAbsLevel, whereas other events in this class send
		// CurrentAbsUnlockLevel.
		JObject result = new JObject (
			new JProperty("userid", CUtils.GetUserID()),
			new JProperty("levelType", "normal"),
			new JProperty("levelNum", MonoSingleton<DataManager> .Instance.LevelData.CurrentAbsLevel),
			new JProperty("levelStart_at", start),
			new JProperty("levelComplete_at", complete),
			new JProperty("region", Language.settings.defaultLangCode), 
			new JProperty("version", Application.version), 
			new JProperty("appid", Application.identifier), 
			new JProperty("userType", userType),
			new JProperty("wordVersion", wordType + GameLib.Instance.GetWordLib().wordVersion.ToString())
		);


		WWWForm form = new WWWForm();
		form.AddField ("row", result.ToString());


		MonoSingleton<DownloadController>.Instance.PostForm("http://events.example/words/insertlevel",form,(text, responseHeaders) => {
			GameAnalytics.fabridLogEvent ("PostUserPassLevel_successful");
		},(error)=> {
			GameAnalytics.fabridLogEvent ("PostUserPassLevel_failed");
		});
	}


	#endregion

	#region FireBase
	public static void PlayerLogin()
	{
		// The stored "shoped_player" flag decides which of the two follow-up events is sent below.
		bool isShoped = CPlayerPrefs.GetBool ("shoped_player");
		string absLevel = MonoSingleton<DataManager> .Instance.LevelData.CurrentAbsUnlockLevel.ToString();
		int remainCoins = CurrencyController.GetBalance ();
		// Each figure is read once and reused in both branches, so the shopped and not-shopped
		// events always carry the same parameter set.
		string dayDifference = PlayerInfoUtils.GetTwoBuyDistanceTime ().ToString ();
		string loginDistance = PlayerInfoUtils.GetLoginDistanceTime ().ToString ();
		string continueDay = PlayerInfoUtils.GetLoginContinueDay ().ToString ();
		string lastDayLevels = PlayerInfoUtils.GetNearLoginUnlockLevels ().ToString ();

		string type = "user_active";
        // "user_active" is sent on every call, before the branch, so it counts all logins whether
        // or not the player has bought anything.
        GameAnalytics.LogEventWithParameters(type, new Dictionary<string, string> { { "abslevel", absLevel }, { "usergroup", CUtils.GetUserType() }, { "adclass", ChannelAdsController.instance.GetChannelKey() } });
        if (isShoped) 
		{
			GameAnalytics.LogEventWithParameters ("player_shoped",new Dictionary<string, string>{ { "abslevel",absLevel},{ "remaincoins",remainCoins.ToString ()},{ "pay_interval_day",dayDifference},{ "Login_interval_day",loginDistance},{ "login_continue_day",continueDay },{ "lastday_passlevel",lastDayLevels}});
		} 
		else 
		{
			GameAnalytics.LogEventWithParameters ("player_not_shoped",new Dictionary<string, string>{ { "abslevel",absLevel},{ "remaincoins",remainCoins.ToString ()},{ "pay_interval_day",dayDifference},{ "Login_interval_day",loginDistance},{ "login_continue_day",continueDay },{ "lastday_passlevel",lastDayLevels}});
		}
	}
	public static void GameTimeSpendLevel(int absLevel,int spend)
	{
        GameAnalytics.LogEventWithParameters("level_time", new Dictionary<string, string> { { "abslevel", absLevel.ToString() }, { "time", spend.ToString() } });
    }

	public static void RateDialogOut()
	{
		GameAnalytics.LogEvent ("rate_popup");
	}

	public static void PlayerClickRate()
	{
		GameAnalytics.LogEvent ("rate_click");
	}

	public static void SendDailyNotification()
	{
	}

	public static void UnityReceivedAndroidVideoChanged(bool bol)
	{
        // Adding a bool to string.Empty gives "True" or "False" as the parameter value.
        GameAnalytics.LogEventWithParameters("unity_onRewardedVideoAvailabilityChanged", new Dictionary<string, string> { { "value", bol+string.Empty } });
    }

	public static void PlayerChangePay(string iaptype)
	{
		// The outer try catches failures while building the event, for example a missing
		// singleton. The inner try lets the event still go out when only the average cannot be
		// computed.
		try
		{
			string passlevel_day_average = string.Empty;
			try {
				// Average passed levels per login day. If this throws, for example through
				// division by zero, the value stays an empty string and the event is still sent.
				passlevel_day_average = (PlayerInfoUtils.GetPassLevelDay()/ PlayerInfoUtils.GetLoginDays()).ToString ();
			} catch (System.Exception e) {
				Debug.LogError ("PlayerChangePay");
			}
			// All values are read while the dictionary is being built. If any getter throws,
			// nothing is logged except the "PlayerChangePay2" error line.
			GameAnalytics.LogEventWithParameters ("free_change_pay",new Dictionary<string, string>{ { "abslevel",MonoSingleton<DataManager>.Instance.LevelData.CurrentAbsUnlockLevel.ToString()},{ "firstpay_day",CUtils.GetDays().ToString()},{ "pay_interval_day",PlayerInfoUtils.GetTwoBuyDistanceTime().ToString()},{ "IAPTYPE",iaptype},{ "openshop_num",MonoSingleton<DataManager>.Instance.PlayerData.OpenShopTimes .ToString()},{"login_continue_day",PlayerInfoUtils.GetLoginContinueDay().ToString()},{"passlevel_day_average",passlevel_day_average},{"shop_iap_btn",PlayerInfoUtils.PlayerClickShopItem().ToString()},{"ad_shop",PlayerInfoUtils.Get_ad_video_completedTimes().ToString()}});
	
		}
		catch (System.Exception e)
		{
			Debug.LogError ("PlayerChangePay2");
		}
	}

	public static void PlayerFreeTransShoped(string iaptype)
	{
		// Writes a long separator line through LoggerHelper so this call is easy to spot in debug
		// output.
		LoggerHelper.Debug ("-------------------------------------------------------------------------------------------------------------");
		// The two events are in separate try blocks, so a failure while building
		// "free_change_pay_1" does not stop "free_change_pay_2" from being sent.
		try
		{
			GameAnalytics.LogEventWithParameters ("free_change_pay_1",new Dictionary<string, string>{ { "firstpay_day",CUtils.GetDays().ToString()},{"newlogin_int_date",PlayerInfoUtils.GetLoginDistanceTime().ToString()},{ "pay_interval_day",PlayerInfoUtils.GetTwoBuyDistanceTime().ToString()},{ "abslevel",MonoSingleton<DataManager>.Instance.LevelData.CurrentAbsUnlockLevel.ToString()},{"openshop_num",MonoSingleton<DataManager>.Instance.PlayerData.OpenShopTimes.ToString()},{ "IAPTYPE",iaptype},{"shop_iap_btn",PlayerInfoUtils.PlayerClickShopItem().ToString()} });
		}
		catch(Exception e)
		{
			// The error event shows on the analytics side that the first event was not sent. The
			// stack trace goes only to the local log.
			GameAnalytics.LogEvent ("free_change_pay1_error");
			LoggerHelper.Error ("free_change_pay Error");
			Debug.LogError (e.StackTrace);
		}

		try
		{
			string passlevel_day_average = string.Empty;
			try {
				// Same average as in PlayerChangePay, but a failure here is not logged at all and
				// just leaves the value empty.
				passlevel_day_average = (PlayerInfoUtils.GetPassLevelDay()/ PlayerInfoUtils.GetLoginDays()).ToString ();
			} catch (System.Exception e) {
			}
			// Days one to five of the first week are sent as separate parameters by calling
			// Get1stWeekPassLevel with 1 through 5.
			GameAnalytics.LogEventWithParameters("free_change_pay_2",new Dictionary<string, string>{{"install_date",PlayerInfoUtils.GetInstallTime()},{"passlevel_day1",PlayerInfoUtils.Get1stWeekPassLevel(1).ToString()},{"passlevel_day2",PlayerInfoUtils.Get1stWeekPassLevel(2).ToString()},{"passlevel_day3",PlayerInfoUtils.Get1stWeekPassLevel(3).ToString()},{"passlevel_day4",PlayerInfoUtils.Get1stWeekPassLevel(4).ToString()},{"passlevel_day5",PlayerInfoUtils.Get1stWeekPassLevel(5).ToString()},{"login_continue_day",PlayerInfoUtils.GetLoginContinueDay().ToString()},{"passlevel_day_average",passlevel_day_average},{"keeplogingamedays",PlayerInfoUtils.keeplogingamedays.ToString()},{"keeplogingamedays_max",PlayerInfoUtils.keeplogingamedays_max.ToString()},{"opengametimes",PlayerInfoUtils.opengametimes.ToString()},{"abslevel",MonoSingleton<DataManager>.Instance.LevelData.CurrentAbsUnlockLevel.ToString()},{"usehint_avg",PlayerInfoUtils.usehint_avg.ToString()},{"retrytimes_avg",PlayerInfoUtils.retry_timers_aug.ToString()}});
		}
		catch (Exception e)
		{
			GameAnalytics.LogEvent ("free_change_pay2_error");
			LoggerHelper.Error ("free_change_pay Error");
		}
	}

	public static void FacebookLogin()
	{
		GameAnalytics.LogEvent ("fb_btn_login");
	}

	public static void FacebookHomeFriend()
	{
		GameAnalytics.LogEvent ("fb_btn_rank");
	}

	public static void FacebookLoginSuccess()
	{
		GameAnalytics.LogEvent ("fb_loginseccess");
	}

	public static void FacebookInviteFriend()
	{
		GameAnalytics.LogEvent ("fb_friendlist_popup");
	}

	public static void FacebookShare(string type)
	{
        GameAnalytics.LogEventWithParameters("fb_btn_share", new Dictionary<string, string> { { "type", type } });
    }

    public static void PlayerLanGuageError(string language, string usedLanguage)
    {
        GameAnalytics.LogEventWithParameters("PlayerLanGuageError", new Dictionary<string, string> { { "nativalanguage", language }, { "uselanguage", usedLanguage } });
    }

	public static void LanguageMayBeError()
	{
		string phoneLanguage = string.Empty;
		// Only French and German system languages get their own codes. Every other system language
		// is treated as "EN".
		if (Application.systemLanguage == SystemLanguage.French) {
			phoneLanguage = "FR";
		} else if (Application.systemLanguage == SystemLanguage.German) {
			phoneLanguage = "DE";
		} else {
			phoneLanguage = "EN";
		}
		// The stored number maps 1 to FR, 2 to DE and 0 to EN. It is compared with the phone
		// language and with the default language code below.
		int xmlNumber = CPlayerPrefs.GetInt ("Player_Languages_info_word");
		string xmlLanguage = string.Empty;
		if(xmlNumber == 1)
		{
			xmlLanguage = "FR";
		}
		else if(xmlNumber == 2)
		{
			xmlLanguage = "DE";
		}
		else if(xmlNumber == 0)
		{
			xmlLanguage = "EN";
		}
		// The three codes are compared pairwise, so any single mismatch reports all three as
		// phone_lang_xml. A stored number other than 0, 1 or 2 leaves xmlLanguage empty, which always
		// counts as a mismatch.
		if(xmlLanguage != phoneLanguage || xmlLanguage != Language.settings.defaultLangCode || phoneLanguage != Language.settings.defaultLangCode)
		{
			GameAnalytics.LogEventWithParameters ("languageMayBeError",new Dictionary<string, string>{{"Phone_Xml_Cpl",phoneLanguage+"_"+Language.settings.defaultLangCode+"_"+xmlLanguage}});
		}
	}


	public static void FacebookInviteSend()
	{
		GameAnalytics.LogEvent ("fb_btn_send");
	}

	public static void RankPanelOpen()
	{
		// Logs the same event name as FacebookHomeFriend, so the two are counted together once
		// logged.
		GameAnalytics.LogEvent ("fb_btn_rank");
	}

	public static void fb_rank_send()
	{
		GameAnalytics.LogEvent ("fb_rank_send");
	}

		

		

	public static void FacebookInviteSendCount(int count)
	{
		string type = string.Empty;
		// Buckets the count into fixed ranges. Zero and negative counts fall into "1-50", and a
		// count of 120 skips the first two tests and lands in "101-150".
		if(count <= 50)
		{
			type = "1-50";
		}
		else if(count <= 100)
		{
			type = "51-100";
		}
		else if(count <= 150)
		{
			type = "101-150";
		}
		else if(count <= 200)
		{
			type = "151-200";
		}
		else if(count <= 300)
		{
			type = "201-300";
		}
		else if(count <= 400)
		{
			type = "301-400";
		}
		else if(count <= 500)
		{
			type = "401-500";
		}
		else if(count > 500)
		{
			type = "500+";
		}
        GameAnalytics.LogEventWithParameters("fb_invite_sent", new Dictionary<string, string> { { "count", type } });
    }

	public static void FBSendGiftSuccess()
	{
		GameAnalytics.LogEvent ("FB_gift_send_sucessful");
	}

	public static void FBCollectGift(string type)
	{
		string s = string.Empty;
		// Only the exact string "2" means an invite gift. Every other value is reported as "send",
		// and a null type throws on Equals.
		if(type.Equals("2"))
		{
			s = "invite";
		}
		else
		{
			s = "send";
		}
        GameAnalytics.LogEventWithParameters("FB_gift_collect", new Dictionary<string, string> { { "GiftType", s } });
    }

	public static void FBTotalGift(string count)
	{
        GameAnalytics.LogEventWithParameters("FB_total_gift", new Dictionary<string, string> { { "person", count } });
    }

	public static void FBFirstLoginCoin()
	{
		GameAnalytics.LogEvent ("FB_firstlogin_gift");
	}
	//QueryDataBaseError
	public static void QueryDataBaseError()
	{
		GameAnalytics.LogEvent ("query_db_error");
	}
	//组归属
	public static void AdOrganicGroup(string channelKey)
	{
        GameAnalytics.LogEventWithParameters("ad_organicuser_type", new Dictionary<string, string>{{ "organicuser", channelKey } });
    }

	public static void AdNonOrganicGroup()
	{
        GameAnalytics.LogEvent("ad_classtype");
    }

	public static void AdChannelGroup(string channelKey)
	{
        GameAnalytics.LogEventWithParameters("ad_channel_type", new Dictionary<string, string>{{ "organicuser", channelKey }});
    }

	//资源错误统计
	public static void AssetBundleManagerFailed()
	{
        GameAnalytics.LogEvent("AssetBundleManagerFailed");
    }

	public static void GameLibFailed()
	{
        GameAnalytics.LogEvent("GameLibFailed");
    }

	public static void GameLibLoadFailed()
	{
        GameAnalytics.LogEvent("GameLibLoadFailed");
    }

	public static void LevelWinShare(int absLevel)
	{
        GameAnalytics.LogEventWithParameters("levelwin_share", new Dictionary<string, string>{ { "abslevel",absLevel.ToString()}});
    }

	//点击主菜单分享按钮
	public static void MainButtonShare()
	{
        GameAnalytics.LogEvent("main_btn_share");
    }

	public static void LevelWinShareAward(int absLevel,string coinType)
	{
        GameAnalytics.LogEventWithParameters("levelwin_share_award", new Dictionary<string, string> { { "abslevel", absLevel.ToString() }, { "cointype", coinType } });
	}


	public static void playerClickPlay()
	{
		GameAnalytics.LogEvent ("btn_dailychallenge");
	}

	public static void PlayerPlayDaily()
	{
        // DayOfWeek.ToString gives the English day name, such as "Monday", whatever the device
        // culture is.
        GameAnalytics.LogEventWithParameters("playchallenge", new Dictionary<string, string> { { "date", DateTime.Now.DayOfWeek.ToString() } });
    }

	public static void PlayerDailyHint()
	{
        GameAnalytics.LogEventWithParameters("challengehint", new Dictionary<string, string> { { "date", DateTime.Now.DayOfWeek.ToString() } });
    }

	public static void PlayerDailygetThreestar()
	{
        // Despite the "date" key, ToShortTimeString gives only the local time of day in the device
        // culture's format, such as "3:45 PM", without the date.
        GameAnalytics.LogEventWithParameters("challengecomplete", new Dictionary<string, string> { { "date", DateTime.Now.ToShortTimeString() } });
    }
	
	public static void PlayerDailywin(int stars)
	{
        GameAnalytics.LogEventWithParameters("challengewin", new Dictionary<string, string> { { "date", DateTime.Now.ToShortTimeString() }, { "star", stars.ToString() } });
    }

	public static void PlayerDailyGetStone()
	{
        GameAnalytics.LogEventWithParameters("challengestone", new Dictionary<string, string> { { "date", DateTime.Now.ToShortTimeString() } });
    }

	//日常奖励统计
	public static void AdDailyWheel()
	{
        GameAnalytics.LogEvent("ad_daily_wheel");
    }

	public static void AdDailyWheelPlayed()
	{
		string absLevel = MonoSingleton<DataManager> .Instance.LevelData.CurrentAbsUnlockLevel.ToString();
		GameAnalytics.LogEventWithParameters ("ad_daily_wheel_played",new Dictionary<string, string>{{ "absLevel",absLevel},{ "usergroup",CUtils.GetUserType()},{ "shoptype",CUtils.GetShopType()},{"adclass",ChannelAdsController.instance.GetChannelKey()}});
	}

	public static void DailyWheelClick(string value,string count)
	{
        GameAnalytics.LogEventWithParameters("daily_wheel_click", new Dictionary<string, string> { { "type", value }, { "reward", count } });
	}

	//7天每日签到
	public static void Daily7DayPopup()
	{
        GameAnalytics.LogEvent("daily_7day_popup");
	}

	public static void Daily7dayGift(string value,string count,string day)
	{
        // Uses the same event name as DailyWheelClick, so the seven-day gift is told apart only by
        // the extra "day" parameter.
        GameAnalytics.LogEventWithParameters("daily_wheel_click", new Dictionary<string, string> { { "type", value }, { "reward", count }, { "day", day } });
    }

	//appsflyer验证统计
	public static void AppsFlyerValidateReceipt(bool isValid,string msg)
	{
		// A successful validation logs a bare event. A failure includes the message in the event.
		if(isValid)
		{
            GameAnalytics.LogEvent("appsflyer_validate_receipt_success");
		}
		else
		{
			GameAnalytics.LogEventWithParameters("appsflyer_validate_receipt_fail",new Dictionary<string, string> { { "error", msg } });
		}
	}

	#region Shop 分组实验数据统计
	public static void Specialofferpopup(string campaign,string storeId,IapItem item)
	{
        // These shop-experiment events send the full product id without stripping the prefix,
        // unlike ShopItemClick and ShopItemPurchaserSuccess.
        GameAnalytics.LogEventWithParameters("specialoffer_popup", new Dictionary<string, string> { { "campaign", campaign }, { "storeId", storeId }, { "productId", item.productId } });
    }

	public static void ShopItemButtonClick(string campaign,string storeId,IapItem item)
	{
        GameAnalytics.LogEventWithParameters("shop_btn_click", new Dictionary<string, string> { { "campaign", campaign }, { "storeId", storeId }, { "productId", item.productId } });
    }

	public static void PromotionShopItemButtonClick(string campaign,string storeId,IapItem item)
	{
        GameAnalytics.LogEventWithParameters("specialoffer_btn_click", new Dictionary<string, string> { { "campaign", campaign }, { "storeId", storeId }, { "productId", item.productId } });
    }

	public static void ShopSuccess(string campaign,string storeId,string productId,string installDays,string unlockLevel)
	{
		GameAnalytics.LogEventWithParameters ("shop_success",new Dictionary<string, string>{{"campaign",campaign},{"storeId",storeId},{"productId",productId},{"installdays",installDays},{ "unlockLevel",unlockLevel}});
	}

	public static void ShopGroup(string campaign,string storeId)
	{
        GameAnalytics.LogEventWithParameters("shop_group", new Dictionary<string, string> { { "campaign", campaign }, { "storeId", storeId } });
    }
	#endregion

	#region GamePlay 视频广告观看统计
	public static void GameRewardVideoButtonClick(int absLevel,string userGroup,string shopType,string adClass)
	{
        GameAnalytics.LogEventWithParameters("ad_gameplay", new Dictionary<string, string> { { "adslevel", absLevel.ToString() }, { "user group", userGroup }, { "shoptype", shopType }, { "adclass", adClass } });
    }

	public static void GameRewardVideoComplete(int absLevel,string userGroup,string shopType,string adClass)
	{
        GameAnalytics.LogEventWithParameters("ad_gameplay_played", new Dictionary<string, string> { { "adslevel", absLevel.ToString() }, { "user group", userGroup }, { "shoptype", shopType }, { "adclass", adClass } });
    }

	#endregion

	#region 支付总数统计
	public static void ShopItemPurchaserSuccess(IapItem item)
	{
        // Combines the stripped product id, the current unlocked level, the days since install,
        // the coin balance, the ad channel and the pay group into one purchase event.
        GameAnalytics.LogEventWithParameters("buyiap", new Dictionary<string, string>
                                    {
                                        { "iapType", item.productId.Replace("com.wordguess.go.wordpuzzle.ios.us.", string.Empty) },
                                        { "absLevel",MonoSingleton<DataManager> .Instance.LevelData.CurrentAbsUnlockLevel.ToString() },
                                        { "DayNumber", MonoSingleton<DataManager> .Instance.PlayerData.GetDaysGapInstallApp().ToString() },
                                        { "remaincoins",CurrencyController.GetBalance().ToString() },
                                        { "adclass",ChannelAdsController.instance.GetChannelKey()},
                                        { "pay_group","Group"+ CUtils.GetPlayerADGroup()}
                                    });
    }

	public static void FirstPaySuccess(IapItem item)
	{
        // Subtracts the item's coins from the current balance, assuming they were already
        // credited. For example, a balance of 1500 with productCoins "1000" gives 500. int.Parse
        // throws on a non-numeric productCoins, which also stops the two calls below.
        GameAnalytics.LogEventWithParameters("FirstPayItem", new Dictionary<string, string>{   { "abslevel",MonoSingleton<DataManager> .Instance.LevelData.CurrentAbsUnlockLevel.ToString()},{"iapType",item.productId.Replace("com.wordguess.go.wordpuzzle.ios.us.", string.Empty)},{"remaincoins",(CurrencyController.GetBalance()-int.Parse(item.productCoins)).ToString()},{"DayNumber",MonoSingleton<DataManager> .Instance.PlayerData.GetDaysGapInstallApp().ToString()}} );

		// Both follow-up reports get the same stripped product id. PlayerFreeTransShoped runs
		// first, and each method catches its own failures so the other still runs.
		PlayerFreeTransShoped (item.productId.Replace("com.wordguess.go.wordpuzzle.ios.us.",string.Empty));
		PlayerChangePay (item.productId.Replace ("com.wordguess.go.wordpuzzle.ios.us.",string.Empty));
	}

	#endregion
	#endregion
}
