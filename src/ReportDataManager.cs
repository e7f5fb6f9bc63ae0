/*
 * Turns gameplay, shop, ad, social and onboarding moments into analytics events, and also sends a
 * handful of JSON reports to remote statistics endpoints. Almost every method is a static helper
 * that builds a string-to-string parameter dictionary and passes it to GameAnalytics.LogEvent or
 * LogEventWithParameters. The values are read at call time from the shared
 * AppFacade.Instance.GetDataManager() data (level, business, player, currency and source data) or
 * from CUtils and PlayerInfoUtils. The Post* methods wrap a JObject in a WWWForm field named "row"
 * and send it through the download manager's PostForm. Most of them first check the remote
 * FileInit switches, fill in a user id if none is stored, and report success or failure of the
 * request as a further analytics event. Some one-time events depend on persisted flags in
 * CPlayerPrefs or on CUtils.CanReportCurrentPoint, so how often they fire depends on state kept
 * across sessions.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数据统计管理类
/// </summary>
public class ReportDataManager : MonoBehaviour
{
    /// <summary>
    /// Static success/error delegate pairs, one pair per kind of remote report: database query,
    /// hint, user, user tag change, purchase, purchase price, level pass, exception and word list.
    /// Because they are static they are shared by the whole class rather than by any single
    /// component instance. The Post* methods in this class pass inline lambdas to PostForm instead
    /// of reading these fields.
    /// </summary>
    private static EventHandlerHTTPString successQueryDatabase;
    private static EventHandlerOnError errorQueryDatabase;


    private static EventHandlerHTTPString successInsertHint;
    private static EventHandlerOnError errorInsertHint;

    private static EventHandlerHTTPString successInsertUser;
    private static EventHandlerOnError errorInsertUser;

    private static EventHandlerHTTPString successInsertUser_Change;
    private static EventHandlerOnError errorInsertUser_Change;

    private static EventHandlerHTTPString successInsertUserBuy;
    private static EventHandlerOnError errorInsertUserBuy;

    private static EventHandlerHTTPString successInsertUserBuy_idfa;
    private static EventHandlerOnError errorInsertUserBuy_idfa;

    private static EventHandlerHTTPString successPassLevel;
    private static EventHandlerOnError errorPassLevel;

    private static EventHandlerHTTPString successInsertException;
    private static EventHandlerOnError errorInsertException;

    private static EventHandlerHTTPString successInserUserWordList;
    private static EventHandlerOnError errorInserUserWordList;

    /// <summary>
    /// 游戏中点击PLAY按钮
    /// </summary>
    public static void HomeGamePlay()
    {
        // Plain event with no parameters and no once-only guard, so it is logged on every call.
        GameAnalytics.LogEvent("main_btn_play");
    }

    /// <summary>
    /// 商城点击
    /// </summary>
    /// <param name="itemType"></param>
    public static void ShopItemClick(IapItem itemType)
    {
        // The event name is "shop_btn_" plus the product id with the fixed store prefix removed.
        // For a product id of prefix + "coins_1" the event becomes "shop_btn_coins_1". Replace
        // removes every occurrence of the prefix, not only a leading one, and an id without the
        // prefix is passed through whole.
        GameAnalytics.LogEvent("shop_btn_" + itemType.productId.Replace("com.wordguess.go.wordpuzzle.ios.us.", string.Empty));
    }

    /// <summary>
    /// 弹出IAP成功弹窗
    /// </summary>
    /// <param name="itemType"></param>
    public static void IAPSuccessPopup(IapItem itemType)
    {
        // The product id is shortened the same way as in ShopItemClick, so the shop and popup
        // events can be matched on the same "iapType" value.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("iapType", itemType.productId.Replace("com.wordguess.go.wordpuzzle.ios.us.", string.Empty));
        GameAnalytics.LogEventWithParameters("iapsuccess_popup", dic);
    }

    /// <summary>
    /// Overload for callers that have only the raw product id string. It produces exactly the same
    /// "iapSuccess_popup" payload as the IapItem version above.
    /// </summary>
    public static void IAPSuccessPopup(string id)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("iapType", id.Replace("com.wordguess.go.wordpuzzle.ios.us.", string.Empty));
        GameAnalytics.LogEventWithParameters("iapsuccess_popup", dic);
    }

    /// <summary>
    /// 点击领取每日金币或每日提示
    /// </summary>
    public static void DailyGiftPopup()
    {
        // Logged when the daily gift popup is shown. The claim itself is reported separately by
        // DailyGiftGetSuccess.
        GameAnalytics.LogEvent("main_dailygift_popup");
    }

    /// <summary>
    /// 点击领取每日金币或者每日提示
    /// </summary>
    /// <param name="isCoin">是否点击领取金币</param>
    public static void DailyGiftGetSuccess(bool isCoin)
    {
        // Starts from "coin" and switches to "hint" only when isCoin is false, so the "Type"
        // parameter always holds one of these two values.
        string type = "coin";

        if (!isCoin)
        {
            type = "hint";
        }

        // The event name "main_dailygift_click" is also used by DailySignClaim, which passes its
        // own dictionary, so this event can arrive with different parameter sets.
        GameAnalytics.LogEventWithParameters("main_dailygift_click", new Dictionary<string, string>()
        {
            {"Type", type},
        });
    }

    /// <summary>
    /// 点击弹出视频按钮
    /// </summary>
    public static void RewardVideoPopup()
    { 
        // The level is read when the popup opens. The shop type and the player tag are read while
        // the dictionary is built, so all three describe the player's state at that moment.
        var absLevel = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString();

        // Uses the same three parameters as RewardVideoButtonClick and RewardVideoPlaySuccess, so
        // the popup, click and completion steps of the gem ad can be compared on equal keys.
        GameAnalytics.LogEventWithParameters("ad_addgem_popup", new Dictionary<string, string>
        {
            {"absLevel", absLevel},
            {"shoptype",CUtils.GetShopType() },
            {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag },
        });
    }

    /// <summary>
    /// 购买结果统计
    /// </summary>
    public static void PurchasedInfo()
    {
        // The "paygroup" value is the literal "Group" followed by whatever CUtils.GetPlayerADGroup
        // returns. For example, a group of 3 gives "Group3".
        GameAnalytics.LogEventWithParameters("pay_group",new Dictionary<string, string>
        {
            {"paygroup", "Group"+CUtils.GetPlayerADGroup()},
        });
    }

    /// <summary>
    /// 弹出 shop dialog
    /// </summary>
    public static void ShopDialogOpenSuccess()
    {
        // Parameterless event logged when the shop dialog has opened.
        GameAnalytics.LogEvent("shop_popup");
    }
    /// <summary>
    /// 点击看视频按钮
    /// </summary>
    public static void RewardVideoButtonClick()
    {
        // All values are read inline while the dictionary is built, so the event reflects the
        // state at the moment of the click.
        GameAnalytics.LogEventWithParameters("ad_addgem",new Dictionary<string,string>
        {
            {"absLevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            {"shoptype",CUtils.GetShopType() },
            {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag },
        });
    }

    /// <summary>
    /// 打开视频成功，看完视频
    /// </summary>
    public static void RewardVideoPlaySuccess()
    {
        // Sent after the ad has played to the end. Its parameters match those of the popup and
        // click events for the same ad.
        var absLevel = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString();

        GameAnalytics.LogEventWithParameters("ad_addgem_played",new Dictionary<string,string>
        {
            {"absLevel", absLevel},
            {"shoptype",CUtils.GetShopType() },
            {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag },
        });
    }

    /// <summary>
    /// 进入关卡
    /// </summary>
    public static void Loading_level()
    {
        // Uses the absolute unlocked level, the highest level reached, rather than the level
        // currently being played.
        var absLevel = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString();

        // Dynamic levels are reported as "hard" and all others as "normal". The same mapping is
        // repeated in several methods below.
        var type = AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel ? "hard" : "normal";

        GameAnalytics.LogEventWithParameters("loading_level",new Dictionary<string, string>
        {
            { "absLevel", absLevel},
            { "leveltype",type },
        });
    }

    /// <summary>
    /// 点击打散按钮
    /// </summary>
    public static void PlaySceneSortButtonClick(string subWordIndex, string levelIndex)
    {
        // Only the absolute unlocked level is put into the event payload.
        var absLevel = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString();

        GameAnalytics.LogEventWithParameters("gameplay_btn_sort", new Dictionary<string, string>()
        {
            {"absLevel", absLevel},   
        });;
    }

    /// <summary>
    /// Play Hint
    /// </summary>
    /// <param name="payType"></param>
    public static void PlaySceneHintButtonClick(HintPayType payType)
    {
        // Reads the absolute unlocked level so that hint use can be related to the player's
        // progress.
        var absLevel = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString();

        // Maps the hint payment type to a label. SALE gives "sale", NORMAL gives "normal", and any
        // other enum value falls through to "free".
        var hintPayType = string.Empty;

        if (payType == HintPayType.SALE)
        {
            hintPayType = "sale";
        }
        else if (payType == HintPayType.NORMAL)
        {
            hintPayType = "normal";
        }
        else
        {
            hintPayType = "free";
        }

        // Independent of the cost type: "hard" for dynamic levels and "normal" otherwise.
        var type = AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel ? "hard" : "normal";

        // "multiple" carries the current hint cost multiplier from business data, turned into a
        // string.
        GameAnalytics.LogEventWithParameters("gameplay_btn_hint", new Dictionary<string, string>()
        {
            {"absLevel", absLevel},
            {"cost_type",hintPayType },
             { "leveltype",type },
            {"multiple",AppFacade.Instance.GetDataManager().BusinessData.HintDouble.ToString() },
        });;

        // In the Daily game mode a second event, "challengehint", is logged, so one hint click in
        // a daily challenge produces two analytics events.
        if (AppFacade.Instance.GetDataManager().LevelData.gameMode == LevelData.GameMode.Daily)
        { 
            PlayerDailyHint(); 
        }
    }

    /// <summary>
    /// 玩家点击了Play界面的SHOP按钮
    /// </summary>
    public static void PlaySceneShopButtonClick()
    {
        GameAnalytics.LogEvent("gameplay_btn_shop");
    }

    /// <summary>
    /// fb报告Purchase事件
    /// </summary>
    /// <param name="purchaseAmount">购买钱款</param>
    /// <param name="local">货币单位</param>
    public static void FBLogPurchase(string purchaseAmount, string local)
    {
        // Forwards the amount and the currency code unchanged to FacebookAnalytics.LogPurchase.
        // The amount stays a string at this point.
        FacebookAnalytics.LogPurchase(purchaseAmount, local);
    }


    /// <summary>
    /// 关卡胜利界面
    /// </summary>
    /// <param name="absLevelNum"></param>
    public static void WordLevelWin(string absLevelNum)
    {
        // Level type is computed from the current level data, while the level number comes from
        // the caller.
        var leveltype = AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel ? "hard" : "normal";

        // The level number is sent exactly as the caller passed it, without parsing.
        GameAnalytics.LogEventWithParameters("levelwin_popup", new Dictionary<string, string>()
        {
            {"abslevel",absLevelNum },
            {"leveltype",leveltype },
        });

        // 达成关卡30关
        if (int.Parse(absLevelNum) == 30)
        {
            // Only when the caller's level string parses to exactly 30 is the standard Facebook
            // level-achieved app event also sent. Because int.Parse is used, absLevelNum must be
            // an integer string, or a FormatException is thrown after the analytics event has
            // already been logged.
            var eventName  = "fb_mobile_level_achieved";
             
            var parameters = new Dictionary<string,object>();
            // The parameter dictionary is typed as object-valued, as FB.LogAppEvent requires, but
            // the level is stored in it as the original string.
            parameters.Add("fb_level", absLevelNum);
             
            Facebook.Unity.FB.LogAppEvent(eventName,parameters:parameters); 
        }

    }

    /// <summary>
    /// 玩家找额外词汇统计
    /// </summary>
    /// <param name="subWordNum"></param>
    /// <param name="levelNum"></param>
    /// <param name="absLevelNum"></param>
    /// <param name="count">当前关卡找到的词汇</param>
    public static void ExtraWordFindCount(string subWordNum, string levelNum, string absLevelNum,string count)
    {
        // The key "find count" contains a space. Any dashboard query has to use it exactly as
        // written.
        GameAnalytics.LogEventWithParameters("extraword_find",new Dictionary<string, string>()
        {
            {"abslevel",absLevelNum },
            {"find count",count},
        });
    }

    /// <summary>
    /// 玩家获得额外词汇奖励
    /// </summary>
    /// <param name="extraTarget"></param>
    public static void GetExtraWordReward(string  extraTarget)
    {
        // The level is taken from the current level data, and the caller supplies the extra-word
        // target, which goes under the key "extra target" with a space.
        GameAnalytics.LogEventWithParameters("extraword_rewardget", new Dictionary<string, string>()
        {
            { "abslevel", AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            { "extra target",extraTarget},
        });
    }

    /// <summary>
    /// 回到游戏
    /// </summary>
    public static void Backtogame()
    {
        // Parameterless event, logged on every call.
        GameAnalytics.LogEvent("Backtogame");
    }

    /// <summary>
    /// InitLocalNotification
    /// </summary>
    public static void InitLocalNotification()
    {
        // Logs an event named after the notification setup step, with no parameters.
        GameAnalytics.LogEvent("InitLocalNotification");
    }
    /// <summary>
    /// 玩家收集好友金币
    /// </summary>
    public static void PlayerGetGiftCoin()
    {
        // The gift type here is always "send". FBCollectGift reports the same "GiftType" key but
        // can also send "invite".
        GameAnalytics.LogEventWithParameters("fb_inbox_receive", new Dictionary<string, string>()
        {
            {"GiftType","send"}
        });
    }
    //玩家首次没有金币
    public static void FirstNoCoin()
    {
        // One-time guard: once the persisted "FirstNoCoin" flag is true, later calls return
        // immediately and nothing more is logged.
        if (CPlayerPrefs.GetBool("FirstNoCoin", false) == true)
        {
            return;
        }

        // Only reached on the first call, so the level recorded is the one at which the player
        // first ran out of coins.
        var absLevel = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString();

        GameAnalytics.LogEventWithParameters("Firstnocoin", new Dictionary<string, string>()
        {
            {"abslevel",absLevel},
        });
        // The flag is set after the event has been logged. If logging throws, the flag stays unset
        // and a later call tries again.
        CPlayerPrefs.SetBool("FirstNoCoin", true);
    }

    /// <summary>
    /// 点击Fb图标按钮
    /// </summary>
    public static void InBoxClick()
    {
        GameAnalytics.LogEvent("fb_btn_inbox");
    }

    /// <summary>
    /// 统计玩家购买数据
    /// 就是特价和正常商品.
    /// </summary>
    public static void PostPurchaseData(string productID, string abslevel)
    {
        // Only the product id is forwarded. The purchase report is built entirely inside
        // PostPurchaseData_User.
        PostPurchaseData_User(productID);
    }

    /// <summary>
    /// Builds a purchase record that includes the device advertising id, app version and id, the
    /// social account id and email, and the product price. It posts the record as the "row" form
    /// field.
    /// </summary>
    public static void PostPurchaseData_User(string productID)
    { 
        string os = string.Empty;

        // The platform is set to "Android" here, whatever device the code runs on.
        os = "Android";

        // The price comes from BusinessData.GetPrice for the given product id. The email and
        // social id come from FireBaseData as they are at the moment of the call.
        Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject(
             new Newtonsoft.Json.Linq.JProperty("deviceid", IronSourceAgent.GetIDFA()),
             new Newtonsoft.Json.Linq.JProperty("version", Application.version),
             new Newtonsoft.Json.Linq.JProperty("appid", Application.identifier),
             new Newtonsoft.Json.Linq.JProperty("platform", os),
             new Newtonsoft.Json.Linq.JProperty("fbid", AppFacade.Instance.GetDataManager().FireBaseData.FBUserID),
             new Newtonsoft.Json.Linq.JProperty("email", AppFacade.Instance.GetDataManager().FireBaseData.FBUserEmail),
             new Newtonsoft.Json.Linq.JProperty("money", AppFacade.Instance.GetDataManager().BusinessData.GetPrice(productID))
         );

        // The JSON is serialised into a single form field named "row", the same layout every Post*
        // method in this class uses.
        WWWForm form = new WWWForm();
        form.AddField("row", json.ToString());

        // Post Http  Excuter

        AppFacade.Instance.GetDownloadManager().PostForm("https://stats-b.backend.example/words/insert/billbuy", form, (string text, Dictionary<string, string> responseHeaders) =>
        {
        }, (string error) =>
        {
        }); 
         
        // The JSON is logged right after the request is handed to PostForm, before any response
        // arrives. Both response callbacks are empty, so the outcome of this request is not
        // reported anywhere.
        BetaLog.Log.Info(json.ToString());
    }

    public static void PostUserWordListData(List<string> wordList, string word)
    {
        // Word lists are not reported for Daily mode levels at all.
        if (AppFacade.Instance.GetDataManager().LevelData.gameMode == LevelData.GameMode.Daily)
        {
            return;
        }

        // Joins the words with commas and no trailing separator. For example, ["CAT", "ACT"]
        // becomes "CAT,ACT", one word stays as it is, and an empty list gives an empty string.
        string wordN = string.Empty;

        for (int i = 0; i < wordList.Count; i++)
        {
            wordN += wordList[i];

            if (i != wordList.Count - 1)
            {
                wordN += ",";
            }
        }

        Debug.LogError("wordN : " + wordN);

        // If no user id is stored yet, the device's unique identifier is saved as the user id.
        // Every later report then uses that same id.
        if (CUtils.GetUserID().Length == 0)
        {
            CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
        }

        // Seconds since the Unix epoch in UTC. Convert.ToInt64 on a double rounds to the nearest
        // whole number, with halves going to the even value, so 100.5 becomes 100 and 101.5
        // becomes 102.
        TimeSpan sinceEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = Convert.ToInt64(sinceEpoch.TotalSeconds);

        // The payload includes the word-list version from CUtils and the current (not the
        // unlocked) absolute level.
        Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject(
              new Newtonsoft.Json.Linq.JProperty("userid",  CUtils.GetUserID()),
              new Newtonsoft.Json.Linq.JProperty("version", Application.version),
              new Newtonsoft.Json.Linq.JProperty("levelNum", AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel),
              new Newtonsoft.Json.Linq.JProperty("levelType", AppFacade.Instance.GetDataManager().LevelData.CurrentLevelType.ToString()),
              new Newtonsoft.Json.Linq.JProperty("appid", Application.identifier),
              new Newtonsoft.Json.Linq.JProperty("wordVersion", CUtils.GetWordVersionInfo()),
              new Newtonsoft.Json.Linq.JProperty("wordN", wordN),
              new Newtonsoft.Json.Linq.JProperty("word",DESEncrypt.DesDecrypt(word))
          );

        WWWForm form = new WWWForm();
        form.AddField("row", json.ToString());

        AppFacade.Instance.GetDownloadManager().PostForm("http://stats-b.backend.example/words/insertwordlist", form, (string text, Dictionary<string, string> responseHeaders) =>
        { 
          // Writes the server's response text to the log on success.
          BetaLog.Log.Info("Insert List:"+text);

        }, (string error) =>
        { 
          // Writes the error to the log on failure. Unlike the other Post* methods, no analytics
          // event is logged for either outcome.
          BetaLog.Log.Error("Insert List:" + error);
        });

        BetaLog.Log.Info(json.ToString());
    }

    /// <summary>
    /// Sends an error report made of the app identifier, version, error type and log text, tagged
    /// with the OS and the build type, to the log-collection endpoint.
    /// </summary>
    public static void PostUseExceptoin_new(string errortype, string errorlog)
    {
        Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject(
          new Newtonsoft.Json.Linq.JProperty("appName", Application.identifier),
          new Newtonsoft.Json.Linq.JProperty("version", Application.version),
          new Newtonsoft.Json.Linq.JProperty("errorType", errortype),
          new Newtonsoft.Json.Linq.JProperty("errorLog", errorlog)
      );

        // The OS tag is fixed to "ANDROID".
        json.Add(new Newtonsoft.Json.Linq.JProperty("appOS", "ANDROID")); 

        var downloadManager = AppFacade.Instance.GetDownloadManager();

        // If there is no download manager yet, for instance very early at start-up, the report is
        // dropped silently rather than queued.
        if (downloadManager == null)
        {
            return;
        }

        // The build type is "debug" unless ConsoleManager reports a release build, in which case
        // it is "release". ConsoleManager._instacne must already exist when this runs.
        if (!ConsoleManager._instacne.AppIsRelease)
        {
            json.Add(new Newtonsoft.Json.Linq.JProperty("buildType", "debug"));
        }
        else
        {
            json.Add(new Newtonsoft.Json.Linq.JProperty("buildType", "release"));
        }

        WWWForm form = new WWWForm();
        form.AddField("row", json.ToString());

        // Post Http  Excuter

        AppFacade.Instance.GetDownloadManager().PostForm("http://stats.backend.example/words/insertunitylog", form, (string text, Dictionary<string, string> responseHeaders) =>
        {
        }, (string error) =>
        {
        });

    }

    /// <summary>
    /// Hint report. It is sent only when source data exists and its remote FileInit.HinkClick
    /// switch is exactly the string "true".
    /// </summary>
    public static void PostUseHint_new(string abslevel, string hintType)
    {
        if(AppFacade.Instance.GetDataManager().SourceData == null)
        {
            return;
        }

        // The comparison is an ordinal string comparison: "True", "1" or a missing value all
        // switch the report off.
        if(AppFacade.Instance.GetDataManager().SourceData.FileInit.HinkClick != "true")
        {
            return;
        }

        // The game mode label is "Normal" by default and "Daily" in Daily mode. A dynamic level
        // overrides both with "hard" in the payload below.
        var gameMode = "Normal";

        if (AppFacade.Instance.GetDataManager().LevelData.gameMode == LevelData.GameMode.Daily)
        {
            gameMode = "Daily";
        }

        // The local "inserthint" event is logged as soon as the switch allows the report, before
        // the request is sent.
        GameAnalytics.LogEvent("inserthint");
        if (CUtils.GetUserID().Length == 0)
        {
            CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
        }

        // Timestamp in whole UTC epoch seconds, rounded as described for the word-list report and
        // sent as a string.
        TimeSpan sinceEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = Convert.ToInt64(sinceEpoch.TotalSeconds);


        // The user is "pay" as soon as the total money spent is above zero, and "free" otherwise.
        // A zero or negative total counts as free.
        var usertype = "free";

        if(AppFacade.Instance.GetDataManager().BusinessData.PlayerCostAllMoneyNums > 0)
        {
            usertype = "pay";
        }

        // The level number is the caller's abslevel string. The language and region come from the
        // language settings and CUtils.
        Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject(
            new Newtonsoft.Json.Linq.JProperty("userid", CUtils.GetUserID()),
            new Newtonsoft.Json.Linq.JProperty("time", t.ToString()),
            new Newtonsoft.Json.Linq.JProperty("version", Application.version),
            new Newtonsoft.Json.Linq.JProperty("appid", Application.identifier),
            new Newtonsoft.Json.Linq.JProperty("levelNum", abslevel),
            new Newtonsoft.Json.Linq.JProperty("levelType",  AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel ? "hard": gameMode),
            new Newtonsoft.Json.Linq.JProperty("userType", usertype),
            new Newtonsoft.Json.Linq.JProperty("language", Language.settings.defaultLangCode),
            new Newtonsoft.Json.Linq.JProperty("region", CUtils.GetCountryCode()),
            new Newtonsoft.Json.Linq.JProperty("hintType", hintType),
            new Newtonsoft.Json.Linq.JProperty("wordVersion", CUtils.GetWordVersionInfo())
        );


        WWWForm form = new WWWForm();
        form.AddField("row", json.ToString());

        // Post Http  Excuter

        AppFacade.Instance.GetDownloadManager().PostForm("http://stats.backend.example/words/inserthint", form, (string text, Dictionary<string, string> responseHeaders) =>
        {
          // Success and failure of this request go through fabridLogEvent, not LogEvent, so they
          // are counted through that separate reporting path.
          GameAnalytics.fabridLogEvent("inserthint_successful");


        }, (string error) =>
        {
          GameAnalytics.fabridLogEvent("inserthint_failed");
        });

    }

    /// <summary>增加用户数据.</summary>
    public static void PostUser_new()
    {
        // User registration report. It is skipped when source data is missing or when the
        // FileInit.UserLogin switch is not exactly "true".
        IronSourceData data = AppFacade.Instance.GetDataManager().SourceData;

        if (data == null)
        {
            return;
        }

        if (data.FileInit.UserLogin != "true")
        {
            return;
        }

        // The attempt is counted before the request is sent, so the attempt, success and failure
        // counts can be compared.
        GameAnalytics.fabridLogEvent("PostUser_new");
        if (CUtils.GetUserID().Length == 0)
        {
            CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
        }

        TimeSpan sinceEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = Convert.ToInt64(sinceEpoch.TotalSeconds);

        var usertype = "free";

        if (AppFacade.Instance.GetDataManager().BusinessData.PlayerCostAllMoneyNums > 0)
        {
            usertype = "pay";
        }

        // The install time is formatted as "yyyy-MM-dd-HH", for example 2 p.m. on the 5th of March
        // of a given year becomes year-03-05-14, to the hour only.
        Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject(
            new Newtonsoft.Json.Linq.JProperty("userid", CUtils.GetUserID()),
            new Newtonsoft.Json.Linq.JProperty("time", t.ToString()),
            new Newtonsoft.Json.Linq.JProperty("installTime", AppFacade.Instance.GetDataManager().PlayerData.InstallAppTime.ToString("yyyy-MM-dd-HH")),
            new Newtonsoft.Json.Linq.JProperty("region", CUtils.GetCountryCode()),
            new Newtonsoft.Json.Linq.JProperty("version", Application.version),
            new Newtonsoft.Json.Linq.JProperty("appid", Application.identifier),
            new Newtonsoft.Json.Linq.JProperty("userType", usertype)
        );


        WWWForm form = new WWWForm();
        form.AddField("row", json.ToString());

        // Post Http  Excuter

        AppFacade.Instance.GetDownloadManager().PostForm("http://stats.backend.example/words/insertuser", form, (string text, Dictionary<string, string> responseHeaders) =>
        {
              // Records the outcome of the request. The response body itself is not read.
              GameAnalytics.fabridLogEvent("PostUser_successful");


        }, (string error) =>
        {
              GameAnalytics.fabridLogEvent("PostUser_failed");
        });
    }

    /// <summary>
    /// Reports a change of the player's tag. Unlike PostUser_new, it needs only source data to be
    /// present and ignores the FileInit switches.
    /// </summary>
    public static void PostUser_TagChange()
    {
        IronSourceData data = AppFacade.Instance.GetDataManager().SourceData;

        if (data == null)
        {
            return;
        } 

        // The same user id fallback as the other reports, so all reports from one device share an
        // id.
        if (CUtils.GetUserID().Length == 0)
        {
            CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
        }

        TimeSpan sinceEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = Convert.ToInt64(sinceEpoch.TotalSeconds);

        var usertype = "free";

        if (AppFacade.Instance.GetDataManager().BusinessData.PlayerCostAllMoneyNums > 0)
        {
            usertype = "pay";
        }

        // The payload carries the player's first tag and the install time, formatted as
        // "yyyy-MM-dd-HH" under "firstDate", next to the current paying status.
        Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject(
            new Newtonsoft.Json.Linq.JProperty("userid", CUtils.GetUserID()),
            new Newtonsoft.Json.Linq.JProperty("time", t.ToString()),
            new Newtonsoft.Json.Linq.JProperty("region", CUtils.GetCountryCode()),
            new Newtonsoft.Json.Linq.JProperty("version", Application.version),
            new Newtonsoft.Json.Linq.JProperty("appid", Application.identifier),
            new Newtonsoft.Json.Linq.JProperty("userType", usertype),
            new Newtonsoft.Json.Linq.JProperty("userFirstType", AppFacade.Instance.GetDataManager().BusinessData.FirstTag),
            new Newtonsoft.Json.Linq.JProperty("firstDate", AppFacade.Instance.GetDataManager().PlayerData.InstallAppTime.ToString("yyyy-MM-dd-HH"))
        );


        WWWForm form = new WWWForm();
        form.AddField("row", json.ToString());

        // Post Http  Excuter

        AppFacade.Instance.GetDownloadManager().PostForm("http://stats.backend.example/words/insertuserchange", form, (string text, Dictionary<string, string> responseHeaders) =>
        {
            // Success and failure are recorded under their own event names so they can be told
            // apart from the plain user report.
            GameAnalytics.fabridLogEvent("PostUser_ChangeTag_successful");


        }, (string error) =>
        {
            GameAnalytics.fabridLogEvent("PostUser_ChangeTag_failed");
        });
    }

    /// <summary>
    /// Purchase report. It runs through the null guards for source, level, business and FileInit
    /// data before anything is sent.
    /// </summary>
    public static void PostUserBuy_new(string buyItem)
    {
        if (AppFacade.Instance.GetDataManager().SourceData == null)
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().LevelData == null)
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().BusinessData == null)
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().SourceData.FileInit == null)
        {
            return;
        }

        // The price report is sent before the PlayerPay switch is checked here.
        // PostUserBuy_new_idfa checks that switch itself, so both reports depend on it while
        // staying separate calls.
        PostUserBuy_new_idfa(buyItem);
        // From here on, the detailed purchase report needs the PlayerPay switch to be exactly
        // "true" and player and currency data to exist.
        if (AppFacade.Instance.GetDataManager().SourceData.FileInit.PlayerPay != "true")
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().LevelData == null)
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().PlayerData == null)
        {
            return;
        }

        if(AppFacade.Instance.GetDataManager().CurrencyData == null)
        {
            return;
        }

        // Counts the attempt to send a detailed purchase report.
        GameAnalytics.fabridLogEvent("PostUserBuy_new");

        if (CUtils.GetUserID().Length == 0)
        {
            CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
        }
        // Whole UTC epoch seconds, used as the "time" field.
        TimeSpan sinceEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = Convert.ToInt64(sinceEpoch.TotalSeconds);

        // This paying status is computed, but the payload's "userType" field is filled from
        // BusinessData.PlayerTag instead.
        var usertype = "free";

        if (AppFacade.Instance.GetDataManager().BusinessData.PlayerCostAllMoneyNums > 0)
        {
            usertype = "pay";
        }
        // Sends the bought item, the unlocked level, install time, region, app version and id, and
        // the coin balance at the time of the call.
        Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject(
            new Newtonsoft.Json.Linq.JProperty("userid", CUtils.GetUserID()),
            new Newtonsoft.Json.Linq.JProperty("time", t.ToString()),
            new Newtonsoft.Json.Linq.JProperty("buyItem", buyItem),
            new Newtonsoft.Json.Linq.JProperty("buyLevel", AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel),
            new Newtonsoft.Json.Linq.JProperty("installTime", AppFacade.Instance.GetDataManager().PlayerData.InstallAppTime.ToString("yyyy-MM-dd-HH")),
            new Newtonsoft.Json.Linq.JProperty("region", CUtils.GetCountryCode()),
            new Newtonsoft.Json.Linq.JProperty("version", Application.version),
            new Newtonsoft.Json.Linq.JProperty("appid", Application.identifier),
            new Newtonsoft.Json.Linq.JProperty("leftCoin", AppFacade.Instance.GetDataManager().CurrencyData.CurrentBalance),
            new Newtonsoft.Json.Linq.JProperty("userType", AppFacade.Instance.GetDataManager().BusinessData.PlayerTag)
        );

        // The full payload is logged before the request is sent.
        BetaLog.Log.Info(json.ToString());

        WWWForm form = new WWWForm();
        form.AddField("row", json.ToString());

        // Post Http  Excuter

        AppFacade.Instance.GetDownloadManager().PostForm("http://stats.backend.example/words/insertbuyv2", form, (string text, Dictionary<string, string> responseHeaders) =>
        {
            GameAnalytics.fabridLogEvent("PostUserBuy_successful");


        }, (string error) =>
        {
            GameAnalytics.fabridLogEvent("PostUserBuy_failed");
        });
    }

    /// <summary>
    /// 玩家购买物品数据统计
    /// </summary>
    /// <param name="buyItem"></param>
    public static void PostUserBuy_new_idfa(string buyItem)
    {
        // Guards every step of the chain down to FileInit and business data, so this report can be
        // called directly and not only through PostUserBuy_new.
        if(AppFacade.Instance == null)
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().SourceData == null)
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().SourceData.FileInit == null)
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().SourceData.FileInit.PlayerPay != "true")
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().BusinessData == null)
        {
            return;
        }

        // Counts the attempt to send a price report.
        GameAnalytics.fabridLogEvent("PostUserBuy_new_idfa");

        // Sends only the advertising device id and the product price. The price is made a string
        // with ToString, so its format depends on the price type and the current culture.
        Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject(
            new Newtonsoft.Json.Linq.JProperty("deviceId", IronSourceAgent.GetIDFA()),
            new Newtonsoft.Json.Linq.JProperty("price", AppFacade.Instance.GetDataManager().BusinessData.GetPrice(buyItem).ToString())
        );

        // The platform is added after construction and is fixed to "Android".
        json.Add(new Newtonsoft.Json.Linq.JProperty("platform", "Android"));

        WWWForm form = new WWWForm();
        form.AddField("row", json.ToString());

        // Post Http  Excuter

        AppFacade.Instance.GetDownloadManager().PostForm("https://stats.backend.example/words/insertprice", form, (string text, Dictionary<string, string> responseHeaders) =>
        {
            GameAnalytics.fabridLogEvent("PostUserBuy_new_idfa_successful");


        }, (string error) =>
        {
            GameAnalytics.fabridLogEvent("PostUserBuy_new_idfa_failed");
        });
    }
    /// <summary>增加用户通关情况.</summary>
    /// <param name="start">通关开始时间.</param>
    /// <param name="complete">通关时间.</param>
    public static void PostUserPassLevel_new(DateTime start, DateTime complete)
    {
        // Level completion report. It checks the data manager, source data and FileInit for null,
        // and then needs the PassLevel switch to be exactly "true".
        if(AppFacade.Instance.GetDataManager() == null)
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().SourceData == null)
        {
            return;
        }

        if(AppFacade.Instance.GetDataManager().SourceData.FileInit == null)
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().SourceData.FileInit.PassLevel != "true")
        {
            return;
        }

        // Counts the attempt to send a level report.
        GameAnalytics.fabridLogEvent("PostUserPassLevel_new");

        if (CUtils.GetUserID().Length == 0)
        {
            CUtils.SetUserID(SystemInfo.deviceUniqueIdentifier);
        }
        TimeSpan sinceEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = Convert.ToInt64(sinceEpoch.TotalSeconds);

        var usertype = "free";

        // Paying status uses the same rule as the other reports: any total spend above zero gives
        // "pay".
        if (AppFacade.Instance.GetDataManager().BusinessData.PlayerCostAllMoneyNums > 0)
        {
            usertype = "pay";
        }

        // The start and completion times are written with DateTime.ToString(), so their text
        // format follows the current culture and is not fixed.
        Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject(
            new Newtonsoft.Json.Linq.JProperty("userid", CUtils.GetUserID()),
            new Newtonsoft.Json.Linq.JProperty("levelType", AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel ? "hard" : "normal"),
            new Newtonsoft.Json.Linq.JProperty("levelNum", AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel),
            new Newtonsoft.Json.Linq.JProperty("levelStart_at", start.ToString()),
            new Newtonsoft.Json.Linq.JProperty("levelComplete_at", complete.ToString()),
            new Newtonsoft.Json.Linq.JProperty("region", CUtils.GetCountryCode()),
            new Newtonsoft.Json.Linq.JProperty("version", Application.version),
            new Newtonsoft.Json.Linq.JProperty("appid", Application.identifier),
            new Newtonsoft.Json.Linq.JProperty("userType", usertype),
            new Newtonsoft.Json.Linq.JProperty("wordVersion", CUtils.GetWordVersionInfo())
        );


        WWWForm form = new WWWForm();
        form.AddField("row", json.ToString());

        // Post Http  Excuter

        AppFacade.Instance.GetDownloadManager().PostForm("http://stats.backend.example/words/insertlevel", form, (string text, Dictionary<string, string> responseHeaders) =>
        {
            // Records the outcome of the level report.
            GameAnalytics.fabridLogEvent("PostUserPassLevel_successful");


        }, (string error) =>
        {
            GameAnalytics.fabridLogEvent("PostUserPassLevel_failed");
        });
    }

    /// <summary>
    /// 玩家登入数据统计
    /// </summary>
    public static void PlayerLogin()
    {
        // All values are read once, up front, and then shared by the paying and non-paying
        // branches below.
        var spentMoney = AppFacade.Instance.GetDataManager().BusinessData.PlayerCostAllMoneyNums;
         
        var absLevel =  AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString();

        var coin = AppFacade.Instance.GetDataManager().CurrencyData.CurrentBalance;

        var getTwoPayInterval = AppFacade.Instance.GetDataManager().BusinessData.PlayerDistanceInTwoPay.ToString();

        // The number of days since the last login comes from PlayerInfoUtils and is reported as
        // "Login_interval_day".
        var loginIntervalDay = PlayerInfoUtils.GetLoginDistanceTime().ToString();

        var loginContinueDay = PlayerInfoUtils.GetLoginContinueDay().ToString();

        var nearDayPassLevels = PlayerInfoUtils.GetNearLoginUnlockLevels().ToString();

        var key = "user_active";

        // The "user_active" event is logged on every call, whether or not the player has paid.
        Dictionary<string, string> active_dayclass = new Dictionary<string, string>();
        active_dayclass.Add("abslevel", absLevel);
        active_dayclass.Add("usergroup", CUtils.GetUserType());
        active_dayclass.Add("adclass", AppFacade.Instance.GetDataManager().BusinessData.PlayerTag);

        GameAnalytics.LogEventWithParameters(key, active_dayclass);

        // Called between the activity event and the paying-status event, so the first-open point
        // is checked on every login.
        Firstopen();

        // The two branches send identical parameters. Only the event name differs: "player_shoped"
        // for any total spend above zero, and "player_not_shoped" otherwise.
        if (spentMoney > 0)
        {
            var key2 = "player_shoped";

            Dictionary<string, string> active_dayclass2 = new Dictionary<string, string>();

            active_dayclass2.Add("abslevel", absLevel);
            active_dayclass2.Add("remaincoins", coin.ToString());
            active_dayclass2.Add("pay_interval_day", getTwoPayInterval);
            active_dayclass2.Add("Login_interval_day", loginIntervalDay);
            active_dayclass2.Add("login_continue_day", loginContinueDay);
            active_dayclass2.Add("lastday_passlevel", nearDayPassLevels);

            GameAnalytics.LogEventWithParameters(key2, active_dayclass2);
        }
       
        else
        {
            var key2 = "player_not_shoped";
            Dictionary<string, string> active_dayclass2 = new Dictionary<string, string>();
            active_dayclass2.Add("abslevel", absLevel);
            active_dayclass2.Add("remaincoins", coin.ToString());
            active_dayclass2.Add("pay_interval_day", getTwoPayInterval);
            active_dayclass2.Add("Login_interval_day", loginIntervalDay);
            active_dayclass2.Add("login_continue_day", loginContinueDay);
            active_dayclass2.Add("lastday_passlevel", nearDayPassLevels);

            GameAnalytics.LogEventWithParameters(key2, active_dayclass2);
        }
    }

    /// <summary>
    /// 玩家花了多少时间通关
    /// </summary>
    public static void GameTimeSpendLevel(int absLevel,int spend)
    { 
        // Both integers are turned into strings, so the time is sent in whatever unit the caller
        // measured.
        GameAnalytics.LogEventWithParameters("level_time", new Dictionary<string, string> 
        {
            {"abslevel",absLevel.ToString()},
            {"time",spend.ToString()}
        });
    }

    /// <summary>
    /// 玩家花了多少钱 做成了 multile hint cost.
    /// </summary>
    public static void PlayerHintCostMultiple()
    {
        // Sends the current hint cost multiplier on its own.
        GameAnalytics.LogEventWithParameters("user_hint_double", new Dictionary<string, string>()
        {
            {"multiple", AppFacade.Instance.GetDataManager().BusinessData.HintDouble.ToString()}
        });
    }
     
    /// <summary>
    /// Rate dialog shown. The player tag is added only when the data manager and business data both
    /// exist, and otherwise "user_type" is sent as an empty string instead of failing.
    /// </summary>
    public static void RateDialogOut()
    {
	    DataManager dataManager = AppFacade.Instance.GetDataManager();

	    string TypeValue = string.Empty;

        if (dataManager != null && dataManager.BusinessData != null)
        {
            TypeValue = dataManager.BusinessData.PlayerTag;
        } 

        GameAnalytics.LogEventWithParameters("rate_popup", new Dictionary<string, string>()
        {
            {"user_type", TypeValue}
        });
    }

    /// <summary>
    /// Same null-tolerant tag lookup as RateDialogOut, for the rate click.
    /// </summary>
    public static void PlayerClickRate()
    {
        DataManager dataManager = AppFacade.Instance.GetDataManager();

        string TypeValue = string.Empty;

        if (dataManager != null && dataManager.BusinessData != null)
        {
            TypeValue = dataManager.BusinessData.PlayerTag;
        }
         
        GameAnalytics.LogEventWithParameters("rate_click", new Dictionary<string, string>()
        {
            {"user_type", TypeValue}
        });
    }

    /// <summary>
    /// Parameterless event for a tapped local notification.
    /// </summary>
    public static void LocalNoticeClick()
    {
        GameAnalytics.LogEvent("local_notice_click");    
    }

    /// <summary>
    /// Parameterless event for a sent local notification.
    /// </summary>
    public static void LocalNoticeSend()
    {
        GameAnalytics.LogEvent("local_notice_send");    
    }

    public static void SendDailyNotification()
    {    
    }

	/// <summary>
	/// The bool is turned into a string by concatenation, so the value is "True" or "False".
	/// </summary>
	public static void UnityReceivedAndroidVideoChanged(bool bol)
	{
		GameAnalytics.LogEventWithParameters("unity_onRewardedVideoAvailabilityChanged", new Dictionary<string, string>()
		{
			{"value", bol + string.Empty},
		});
	}

	/// <summary>
	/// First-purchase profile event. The outer try catches any failure while gathering values, so a
	/// missing data object writes an error log instead of interrupting the purchase flow that
	/// called it.
	/// </summary>
	public static void PlayerChangePay(string iaptype)
	{
        try{
			string passlevel_day_average = string.Empty;

            // The inner try keeps a failure of the average calculation, for example a division by
            // a zero login-day count, from cancelling the whole event. The field then stays an
            // empty string.
            try
			{
				// Average levels passed per login day, from the two PlayerInfoUtils counters.
				passlevel_day_average = (PlayerInfoUtils.GetPassLevelDay() / PlayerInfoUtils.GetLoginDays()).ToString();
			}
			catch(Exception e)
			{ 
				BetaLog.Log.Error("PlayerChangePay"); 
			}
			// "openshop_num" and "shop_iap_btn" both carry PlayerData.OpenShopTimes.
			GameAnalytics.LogEventWithParameters("free_change_pay",  
			                                     new Dictionary<string, string>(){
                { "abslevel", AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString() },
                { "firstpay_day", CUtils.GetDays().ToString() },
                { "pay_interval_day", AppFacade.Instance.GetDataManager().BusinessData.PlayerDistanceInTwoPay.ToString() },
				{ "IAPTYPE", iaptype },
                { "openshop_num", AppFacade.Instance.GetDataManager().PlayerData.OpenShopTimes.ToString() },
				{"login_continue_day" , PlayerInfoUtils.GetLoginContinueDay().ToString()},

				{"passlevel_day_average",  passlevel_day_average },
				{  "shop_iap_btn", AppFacade.Instance.GetDataManager().PlayerData.OpenShopTimes.ToString() }, 
				{"ad_shop" , PlayerInfoUtils.Get_ad_video_completedTimes().ToString()}
			});
        
        }
        catch(Exception e)
        {
			// Only a fixed message is logged here. The exception details are not recorded.
			BetaLog.Log.Error("PlayerChangePay2");
        }
	}

    public static void PlayerFreeTransShoped(string iaptype)
    {  
		// A separator line in the log to make this block easy to find when reading it.
		BetaLog.Log.Info("-------------------------------------------------------------------------------------------------------------");

		// The two events are built in separate try blocks, so a failure in the first does not stop
		// the second.
		try
		{
			var dict = new Dictionary<string, string>()
			{
				{ "firstpay_day", CUtils.GetDays().ToString() },
				{ "newlogin_int_date", PlayerInfoUtils.GetLoginDistanceTime().ToString() },
				{ "pay_interval_day", AppFacade.Instance.GetDataManager().BusinessData.PlayerDistanceInTwoPay.ToString() }, 
                { "abslevel", AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString() },
				{ "openshop_num", AppFacade.Instance.GetDataManager().PlayerData.OpenShopTimes.ToString() },
				{ "IAPTYPE", iaptype }, 
				{ "shop_iap_btn", AppFacade.Instance.GetDataManager().PlayerData.OpenShopTimes.ToString() }
			};

			GameAnalytics.LogEventWithParameters("free_change_pay_1", dict);
		}
		catch(Exception e)
		{
			// A failure is also counted as an analytics event, and the stack trace goes to the
			// error log.
			GameAnalytics.LogEvent("free_change_pay1_error");
			BetaLog.Log.Error("free_change_pay Error");
			BetaLog.Log.Error(e.StackTrace);
		}

		// The second event describes the player's first week: levels passed on each of days 1 to
		// 5, login streaks, how often the game was opened, and average hint and retry values.
		try
		{
            string passlevel_day_average = string.Empty;

            // If the average cannot be calculated, the exception is swallowed and the field stays
            // an empty string.
            try
            {
                passlevel_day_average = (PlayerInfoUtils.GetPassLevelDay() / PlayerInfoUtils.GetLoginDays()).ToString();
            }
            catch (Exception e)
            {

            }

            var dict = new Dictionary<string, string>()
            {
                { "install_date", AppFacade.Instance.GetDataManager().PlayerData.InstallAppTime.ToString("yyyy-MM-dd-HH") },
                { "passlevel_day1", PlayerInfoUtils.Get1stWeekPassLevel(1).ToString() },
                { "passlevel_day2" ,PlayerInfoUtils.Get1stWeekPassLevel(2).ToString()},
                { "passlevel_day3" ,PlayerInfoUtils.Get1stWeekPassLevel(3).ToString()},
                { "passlevel_day4" ,PlayerInfoUtils.Get1stWeekPassLevel(4).ToString()},
                { "passlevel_day5" ,PlayerInfoUtils.Get1stWeekPassLevel(5).ToString()},
                { "login_continue_day" ,PlayerInfoUtils.GetLoginContinueDay().ToString()},

                { "passlevel_day_average",  passlevel_day_average },
                { "keeplogingamedays", PlayerInfoUtils.keeplogingamedays.ToString() },
                { "keeplogingamedays_max", PlayerInfoUtils.keeplogingamedays_max.ToString() },
                { "opengametimes", AppFacade.Instance.GetDataManager().PlayerData.PlaerOpenGameTimes.ToString() },
                { "abslevel", AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString() },
                { "usehint_avg", PlayerInfoUtils.usehint_avg.ToString() },
                { "retrytimes_avg", PlayerInfoUtils.retry_timers_aug.ToString() }
                 
                 
            };
            // Sent only if every value above was read without an exception.
            GameAnalytics.LogEventWithParameters("free_change_pay_2", dict);
        }
        catch (Exception e)
        {
            // Only the failure is counted. No stack trace is logged for this second block.
            GameAnalytics.LogEvent("free_change_pay2_error");
            BetaLog.Log.Error("free_change_pay Error");
        }
    }


    /// <summary>
    /// fb登入
    /// </summary>
    public static void FacebookLogin()    
    {
        // Parameterless event for pressing the Facebook login button.
        GameAnalytics.LogEvent("fb_btn_login");    
    }


    public static void RankDialogPop()
    {
        // Parameterless event for the rank dialog being shown.
        GameAnalytics.LogEvent("game_rank_popup");
    }

    /// <summary>
    /// 排行榜领取gift
    /// </summary>
    public static void RankGetGift(int ranktype)
    {
        // The rank type integer is sent as its decimal string.
        GameAnalytics.LogEventWithParameters("game_rank_reward", new Dictionary<string, string>()
        {
            {"type", ranktype.ToString()}
        });    
    }

    /// <summary>
    /// fb登入home
    /// </summary>
    public static void FacebookHomeFriend()
    {
        // Logs the same event name, "fb_btn_rank", as RankPanelOpen, so the two calls cannot be
        // told apart in the data.
        GameAnalytics.LogEvent("fb_btn_rank");        
    }

    /// <summary>
    /// fb登入成功
    /// </summary>
    public static void FacebookLoginSuccess()
    { 
       // Parameterless event for a successful Facebook login.
       GameAnalytics.LogEvent("fb_loginseccess");
    }

    /// <summary>
    /// fb邀请好友mainPanel
    /// </summary>
    public static void FacebookInviteFriend()
    {
        // Parameterless event for the invite-friends list being shown.
        GameAnalytics.LogEvent("fb_friendlist_popup");           
    }

    /// <summary>
    /// faceBook登录后share的界面下，点击share触发
    /// </summary>
    public static void FacebookShare(string type)
    {
        // The share type is passed through as the caller gave it.
        GameAnalytics.LogEventWithParameters("fb_btn_share", new Dictionary<string, string>()
        {

            {"type",type}
        });
    }
    /// <summary>
    /// 玩家检测到目前词汇和界面词汇冲突
    /// </summary>
    /// <param name="language"></param>
    /// <param name="usedLanguage"></param>
    public static void PlayerLanGuageError(string language,string usedLanguage)
    {

        // Sends the expected and the actual word-list language so the two can be compared.
        GameAnalytics.LogEventWithParameters("PlayerLanGuageError", new Dictionary<string, string>()
        {
            {"nativalanguage",language},
            { "uselanguage",usedLanguage}
        });
    }
    /// <summary>
    /// 玩家解析词库错误
    /// </summary>
    public static void PlayerWordLoadError()
    {
       // Goes through fabridLogEvent rather than LogEvent, like the other load-failure reports.
       GameAnalytics.fabridLogEvent("PlayerWordLoadError");
    }

	/// <summary>
	/// Compares three language sources: the phone's system language, the saved word-list language,
	/// and the default language code. If any two of them differ, a "languageMayBeError" event is
	/// logged.
	/// </summary>
	public static void LanguageMayBeError()
	{ 
		// Only French and German are recognised. Every other system language is treated as "EN".
		string LanguageSys = string.Empty;

		if (Application.systemLanguage == SystemLanguage.French)
		{
			LanguageSys = "FR";
		}
		else if (Application.systemLanguage == SystemLanguage.German)
		{
			LanguageSys = "DE";
		}
		else
		{
			LanguageSys = "EN";

		}

		// The saved language index maps 0 to "EN", 1 to "FR" and 2 to "DE". Any other value leaves
		// the label empty, so it can never match and the event is always sent.
		int preLanguage = CPlayerPrefs.GetInt("Player_Languages_info_word");

		string preLanguageLGG = string.Empty;

		if (preLanguage == 1)
		{
			preLanguageLGG = "FR";
		}

		else if (preLanguage == 2)
		{
			preLanguageLGG = "DE";
		}
		else if (preLanguage == 0)
		{
			preLanguageLGG = "EN";
		}

		// If the system language is French, the saved value is 1 and the default code is "EN", the
		// event carries "FR_EN_FR". With all three set to "FR" nothing is logged.
		if (preLanguageLGG != LanguageSys || preLanguageLGG != Language.settings.defaultLangCode || LanguageSys != Language.settings.defaultLangCode)
		{
			GameAnalytics.LogEventWithParameters("languageMayBeError", new Dictionary<string, string>()
				{
					{"Phone_Xml_Cpl", LanguageSys + "_" + Language.settings.defaultLangCode + "_" + preLanguageLGG}
			});
		}
	}

    /// <summary>
    /// 点击invite之后，选中自己需要邀请的好友后点击 send的时候触发
    /// </summary>
     public static void FacebookInviteSend()
    {   
        // Parameterless event for sending invites after friends were picked.
        GameAnalytics.LogEvent("fb_btn_send");
    }

    public static void RankPanelOpen()
    {
        // Uses the same event name as FacebookHomeFriend.
        GameAnalytics.LogEvent("fb_btn_rank");
    }

    public static void RankOpen()
    {
        // Parameterless event for the Facebook rank popup.
        GameAnalytics.LogEvent("fb_rank_popup");
    }

    public static void fb_rank_send()
    {
        // Parameterless event for sending from the rank panel.
        GameAnalytics.LogEvent("fb_rank_send");
    }


    public static void FacebookInviteSendCount(int count)
    {

        // Turns the invite count into a bucket label. For example, 120 gives "101-150" and 350
        // gives "301-400". Zero or negative counts fall into "1-50", and anything above 500
        // becomes "500+".
        string t = string.Empty;

        if(count <= 50)
        {
            t = "1-50";
        }
        else if(count <= 100)
        {
            t = "51-100";
        }
        else if (count <= 150)
        {
            t = "101-150";
        }
        else if (count <= 200)
        {
            t = "151-200";
        }
        else if (count <= 300)
        {
            t = "201-300";
        }
        else if (count <= 400)
        {
            t = "301-400";
        }
        else if (count <= 500)
        {
            t = "401-500";
        }
        else if (count > 500)
        {
            t = "500+";
        }

        // Only the bucket label is sent, not the exact count.
        GameAnalytics.LogEventWithParameters("fb_invite_sent", new Dictionary<string, string>()
        {
            {"count",t}
        });
    }

    public static void FBSendGiftSuccess()
    {
        // Parameterless event for a gift sent successfully.
        GameAnalytics.LogEvent("FB_gift_send_sucessful");
    }

    /// <summary>
    /// 玩家点击领取按钮
    /// </summary>
    /// <param name="type"></param>
    public static void FBCollectGift(string type)
    {

        string t = string.Empty;

        // Only the exact string "2" is labelled "invite". Every other value, including "1" or an
        // empty string, is labelled "send".
        if (type.Equals("2"))
        {
            t = "invite";
        }
        else
        {
            t = "send";
        }

        GameAnalytics.LogEventWithParameters("FB_gift_collect", new Dictionary<string, string>()
        {
            {"GiftType",t}
        });
    }

    public static void FBTotalGift(string count)
    {
        // The count string is sent unchanged under the key "person".
        GameAnalytics.LogEventWithParameters("FB_total_gift", new Dictionary<string, string>()
        {
            {"person", count}
        });
    }
    public static void FBFirstLoginCoin()
    {
        // Parameterless event for the first-login Facebook gift.
        GameAnalytics.LogEvent("FB_firstlogin_gift");
    }

    /// <summary>
    /// 连接数据库报错
    /// </summary>
    public static void QueryDataBaseError()
    {
        // Parameterless event for a failed database query.
        GameAnalytics.LogEvent("query_db_error");
    }


    /// <summary>
    /// 广告组 Organic用户
    /// </summary>
    public static void AdOrganicGroup(string channelKey)
    {
        // The channel key is sent under "organicuser", the same key AdChannelGroup uses.
        GameAnalytics.LogEventWithParameters("ad_organicuser_type", new Dictionary<string, string>()
        {
            {"organicuser",channelKey},

        });
    }

    /// <summary>
    ///广告组  NonOrganic用户
    /// </summary>
    public static void AdNonOrganicGroup()
    {
        // Parameterless event for a non-organic user. No channel key is sent.
        GameAnalytics.LogEvent("ad_classtype");    
    }


    /// <summary>
    /// 广告组 Organic用户
    /// </summary>
    public static void AdChannelGroup(string channelKey)
    {
        // Uses the same "organicuser" key as AdOrganicGroup, but under its own event name.
        GameAnalytics.LogEventWithParameters("ad_channel_type", new  Dictionary<string, string>()
        {
            {"organicuser",channelKey},
        });
    }
    /// <summary>
    /// AssetBundleManagerFailed
    /// </summary>
    public static void AssetBundleManagerFailed()
    {
        // Parameterless failure event for the asset bundle manager.
        GameAnalytics.LogEvent("AssetBundleManagerFailed");
    }
    /// <summary>
    /// GameLibFailed
    /// </summary>
    public static void GameLibFailed()
    {
        // Parameterless failure event for the game library.
        GameAnalytics.LogEvent("GameLibFailed"); 
    }

    /// <summary>
    /// GameLibLoadFailed
    /// </summary>
    public static void GameLibLoadFailed()
    {
        // Parameterless failure event for loading the game library.
        GameAnalytics.LogEvent("GameLibLoadFailed");
    }

    public static void MainButtonShare()
    {
        // Parameterless event for the main-screen share button.
        GameAnalytics.LogEvent("main_btn_share");
    }

    /// <summary>
    /// daily play
    /// </summary>
    public static void playerClickPlay()
    {
        // Parameterless event for the daily challenge button.
        GameAnalytics.LogEvent("btn_dailychallenge");   
    }
    /// <summary>
    /// 玩家进行daily
    /// </summary>
    public static void PlayerPlayDaily()
    {
        // "date" carries the day of the week as an English enum name such as "Monday", not a
        // calendar date.
        GameAnalytics.LogEventWithParameters("playchallenge", new Dictionary<string, string>()
        {
            { "date",DateTime.Now.DayOfWeek.ToString()}
        });    
    }

    /// <summary>
    ///玩家点击提示
    /// </summary>
    public static void PlayerDailyHint()
    {
        // Also triggered from PlaySceneHintButtonClick in Daily mode, and uses the same
        // day-of-week value.
        GameAnalytics.LogEventWithParameters("challengehint", new Dictionary<string, string>()
        {
            { "date",DateTime.Now.DayOfWeek.ToString()}
        });                   
    }

    /// <summary>
    /// 玩家领取了3star奖励
    /// </summary>
    public static void PlayerDailygetThreestar()
    {
        // Unlike the day-of-week events above, "date" here is the local time of day from
        // ToShortTimeString, formatted for the current culture.
        GameAnalytics.LogEventWithParameters("challengecomplete", new Dictionary<string, string>()
        {
            { "date",DateTime.Now.ToShortTimeString()}
        });
    }


    /// <summary>
    /// 玩家胜利
    /// </summary>
    public static void PlayerDailywin(int stars)
    {
        // The star count is sent next to the local short time string.
        GameAnalytics.LogEventWithParameters("challengewin", new Dictionary<string, string> () 
        {
           { "date",DateTime.Now.ToShortTimeString()},
           {"star",stars.ToString()}
        });
    }

    /// <summary>
    /// 玩家获得gems
    /// </summary>
    public static void PlayerDailyGetStone()
    {
        // The time of day is sent the same way as in the other challenge events.
        GameAnalytics.LogEventWithParameters("challengestone", new Dictionary<string, string>()
        {
           { "date",DateTime.Now.ToShortTimeString()}
        });
    }


    /// <summary>  
    /// appsflyer
    /// </summary>
    /// <param name="isValid"></param> Valid success or fail
    /// <param name="msg"></param>失败原因，防止订单错误号和
    public static void AppsFlyerValidateReceipt(bool isValid, string msg)
    {
        // A successful check logs a parameterless event. A failed one logs a separate event that
        // carries the error message.
        if (isValid)
        {
            GameAnalytics.LogEvent("appsflyer_validate_receipt_success");
        }
        else
        {
            GameAnalytics.LogEventWithParameters("appsflyer_validate_receipt_fail", new Dictionary<string, string>()
            {
                {"error",msg}
            });
        }
    }

    public static void Specialofferpopup(string campaign,string storeId,IapItem item)
    {
        // Passes the campaign, the store id and the full product id. The store prefix is not
        // stripped here.
        GameAnalytics.LogEventWithParameters("specialoffer_popup", new Dictionary<string, string>()
        {
            {"campaign",campaign},
           { "storeId", storeId},
          { "productId", item.productId}
       }
            );
    }

    public static void ShopItemButtonClick(string campaign, string storeId, IapItem item)
    {
       // Same three fields as the special-offer popup, under the shop click event.
       GameAnalytics.LogEventWithParameters("shop_btn_click", new Dictionary<string, string>()
       {
           {"campaign",campaign},
           { "storeId", storeId},
          { "productId", item.productId}
       }
            );
    }

    public static void PromotionShopItemButtonClick(string campaign, string storeId, IapItem item)
    {
        // Same three fields, under the event for special-offer buttons.
        GameAnalytics.LogEventWithParameters("specialoffer_btn_click", new Dictionary<string, string>()
       {
           {"campaign",campaign},
           { "storeId", storeId},
          { "productId", item.productId}
       }
            );
    }

    public static void ShopSuccess(string campaign, string storeId, string productId, string installDays,string unlockLevel)
    {
        // Every value is a caller-supplied string and is sent unchanged.
        GameAnalytics.LogEventWithParameters("shop_success", new Dictionary<string, string>()
       {
           {"campaign",campaign},
           { "storeId", storeId},   
           { "productId", productId},  
           { "installdays", installDays},  
           {"unlockLevel",unlockLevel}
       }
           );
    }


    public static void ShopGroup(string campaign, string storeId)
    {
        // Sends only the campaign and the store id.
        GameAnalytics.LogEventWithParameters("shop_group", new Dictionary<string, string>()
       {
           {"campaign",campaign},
           { "storeId", storeId},            
       }
            );

    }


    public static void PlayerJoinActivity(string id)
    {
        // The activity id is passed through unchanged.
        GameAnalytics.LogEventWithParameters("playerJoinActivity", new Dictionary<string, string>()
        {
            {"id",id}
        });
    }

    public static void PlayerFinishActivity(string typename,string gear)
    {
        // The activity type name is part of the event name, so each type becomes its own event.
        // For example, typename "coin" gives "PlayerFinishActivity_coin".
        GameAnalytics.LogEventWithParameters("PlayerFinishActivity_" + typename, new Dictionary<string, string>()
        {
            {"gear",gear}
        });
    }

    public static void GameRewardVideoButtonClick()
    {
        // The ad placements below all send the same four keys. "adslevel" and "user group", which
        // contains a space, differ from the "absLevel" key used by the gem ad events.
        GameAnalytics.LogEventWithParameters("ad_gameplay", new Dictionary<string, string>()
        {
            {"adslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            { "user group", CUtils.GetUserType() },
            {"shoptype",CUtils.GetShopType() },
            {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag}
        });
    }

    public static void GameRewardVideoComplete()
    {
        // Completion counterpart of GameRewardVideoButtonClick, with the same keys read from
        // current data.
        GameAnalytics.LogEventWithParameters("ad_gameplay_played", new Dictionary<string, string>()
        {
            {"adslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            { "user group", CUtils.GetUserType() },
            {"shoptype",CUtils.GetShopType() },
             {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag}
        });
    }

    public static void BonusWordRewardVideoButtonClick()
    {
        // The extra-word ad click, with the same four keys as the in-game ad.
        GameAnalytics.LogEventWithParameters("ad_extraword_gameplay", new Dictionary<string, string>()
        {
            {"adslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            { "user group", CUtils.GetUserType() },
            {"shoptype",CUtils.GetShopType() },
            {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag}
        });
    }

    public static void BonusWordRewardVideoComplete()
    {
        // The extra-word ad completion.
        GameAnalytics.LogEventWithParameters("ad_extraword_played", new Dictionary<string, string>()
        {
            {"adslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            { "user group", CUtils.GetUserType() },
            {"shoptype",CUtils.GetShopType() },
             {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag}
        });
    }

    public static void SubWorldRewardVideoButtonClick()
    {
        // Click on the sub-world ad.
        GameAnalytics.LogEventWithParameters("ad_subworld_gameplay", new Dictionary<string, string>()
        {
            {"adslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            { "user group", CUtils.GetUserType() },
            {"shoptype",CUtils.GetShopType() },
            {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag}
        });
    }

    public static void SubWorldRewardVideoComplete()
    {
        // Completion of the sub-world ad.
        GameAnalytics.LogEventWithParameters("ad_subworld_played", new Dictionary<string, string>()
        {
            {"adslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            { "user group", CUtils.GetUserType() },
            {"shoptype",CUtils.GetShopType() },
            {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag}
        });
    }

    public static void LackCoinRewardVideoButtonClick()
    {
        // Click on the ad offered when coins run short.
        GameAnalytics.LogEventWithParameters("ad_lackcoin_gameplay", new Dictionary<string, string>()
        {
            {"adslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            { "user group", CUtils.GetUserType() },
            {"shoptype",CUtils.GetShopType() },
             {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag},
        });
    }

    public static void LackCoinRewardVideoComplete()
    {
        // Completion of the ad offered when coins run short.
        GameAnalytics.LogEventWithParameters("ad_lackcoin_played", new Dictionary<string, string>()
        {
            { "adslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            {"user group", CUtils.GetUserType() },
            {"shoptype",CUtils.GetShopType() },
            {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag },
        });

    }

    public static void AllRewardedVideoDisplay(string type)
    {
        // The placement name is sent under the key "address".
        GameAnalytics.LogEventWithParameters("video_displayed", new Dictionary<string, string>()
        {
            {"address", type},
        });
    }

    public static void AllRewardedVideoComplete(string type)                               
    {
        // Completion counterpart of AllRewardedVideoDisplay, with the same "address" key.
        GameAnalytics.LogEventWithParameters("video_complete", new Dictionary<string, string>()
        {
            {"address", type},
        });
    }


    public static void ShopItemPurchaserSuccess(IapItem item)
    {
        // Works out the balance as it was before the purchase's coins were added. With a balance
        // of 1500 and productCoins "1000" this gives "500". If productCoins is not a valid 32-bit
        // integer, the current balance is reported unchanged.
        string remainCoins = string.Empty;
        if (XUtils.IsValidInt32(item.productCoins))
        {
            remainCoins = (AppFacade.Instance.GetDataManager().CurrencyData.CurrentBalance - int.Parse(item.productCoins)).ToString();
        }
        else
        {
            remainCoins = AppFacade.Instance.GetDataManager().CurrencyData.CurrentBalance.ToString();             
        }
        // The product id is shortened with the same prefix removal as the shop events, and the day
        // number is the gap in days since install.
        GameAnalytics.LogEventWithParameters("buyiap", new Dictionary<string, string>()
        {
            {"iapType",item.productId.Replace("com.wordguess.go.wordpuzzle.ios.us.", string.Empty)},
            {"absLevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            {"DayNumber",AppFacade.Instance.GetDataManager().PlayerData.GetDaysGapInstallApp().ToString()},
            {"remaincoins",remainCoins},
            {"adclass", AppFacade.Instance.GetDataManager().BusinessData.PlayerTag},
            {"pay_group","Group"+ CUtils.GetPlayerADGroup()},
        }
        );   
    }

    public static void FirstPaySuccess(IapItem item)
    {
        // Computes the same balance before the purchase as ShopItemPurchaserSuccess, inline. A
        // product without a valid coin count subtracts 0.
        GameAnalytics.LogEventWithParameters("FirstPayItem", new Dictionary<string, string>()
        {
            {"abslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            {"iapType",item.productId.Replace("com.wordguess.go.wordpuzzle.ios.us.", string.Empty)},
            {"remaincoins",(AppFacade.Instance.GetDataManager().CurrencyData.CurrentBalance - (XUtils.IsValidInt32(item.productCoins) ? int.Parse(item.productCoins) : 0)).ToString()},
            {"DayNumber",AppFacade.Instance.GetDataManager().PlayerData.GetDaysGapInstallApp().ToString()}
        }
       );

        // After the first-pay event, both profile reports run, first PlayerFreeTransShoped and
        // then PlayerChangePay, each given the shortened product id.
        PlayerFreeTransShoped(item.productId.Replace("com.wordguess.go.wordpuzzle.ios.us.", string.Empty));
        PlayerChangePay(item.productId.Replace("com.wordguess.go.wordpuzzle.ios.us.", string.Empty));
    }

    public static void Combo(int time)
    {
        // A combo is reported only from 2 upward. A value of 1 or less logs nothing, while 3 logs
        // combo "3".
        if (time < 2)
        {
            return;
        }
        GameAnalytics.LogEventWithParameters("combo",new Dictionary<string, string>()
        {
            {"abslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            {"combo",time.ToString()}
        });
    }

    public static void TaggingPlayerPerTagChange()
    { 
        // The event name ends with a space, "user_type_change ", and that exact name is what gets
        // recorded.
        GameAnalytics.LogEventWithParameters("user_type_change ", new Dictionary<string,string>()
        {
            {"iapType",AppFacade.Instance.GetDataManager().BusinessData.theLastPayProductID},
            {"configname",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag},
            {"abslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            {"installday",CUtils.GetDays().ToString()}
        }
       );

    }

    public static void GamePlayBtnHintConfirm(HintPayType payType)
    {
		// Same mappings as PlaySceneHintButtonClick, dynamic to "hard" and SALE, NORMAL and other
		// to "sale", "normal" and "free". Here, though, the level sent is CurrentAbsLevel rather
		// than the unlocked level.
		string _type = string.Empty;
		string _payType = string.Empty;

		if (AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel)
		{
			_type = "hard";
		}
		else
		{
			_type = "normal";
		}

		if (payType == HintPayType.SALE)
		{
			_payType = "sale";
		}
		else if (payType == HintPayType.NORMAL)
		{
			_payType = "normal";
		}
		else
		{
			_payType = "free";
		}


        GameAnalytics.LogEventWithParameters("gameplay_btn_hint_confirm", new Dictionary<string, string>()
        {
            {"absLevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel.ToString()}, 
			{"leveltype",_type },
            {"multiple",AppFacade.Instance.GetDataManager().BusinessData.HintDouble.ToString() },
			{"cost_type" ,_payType}
        });
    }

	public static void GamePlayBtnHintSpecific()
	{
		// Only the level type is worked out. This event has no cost type.
		string _type = string.Empty;

		if (AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel)
		{
			_type = "hard";
		}
		else
		{
			_type = "normal";
		}

		GameAnalytics.LogEventWithParameters("gameplay_btn_hint_specific", new Dictionary<string, string>()
		{
			{"absLevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel.ToString()},
			{"leveltype",_type}, 
			{"multiple",AppFacade.Instance.GetDataManager().BusinessData.HintDouble.ToString() },
		});
	}

    public static void GamePlayBtnHintMulti(int count,HintPayType payType)
    {



		// Level type and cost type are mapped as in GamePlayBtnHintConfirm. The number of letters
		// revealed is sent as "multiLetter".
		string _type = string.Empty;
		string _payType = string.Empty;

		if (AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel)
		{
			_type = "hard";
		}
		else
		{
			_type = "normal";
		}

		if (payType == HintPayType.SALE)
		{
			_payType = "sale";
		}
		else if (payType == HintPayType.NORMAL)
		{
			_payType = "normal";
		}
		else
		{
			_payType = "free";
		}

        GameAnalytics.LogEventWithParameters("gameplay_btn_hint_multi", new Dictionary<string, string>()
        {
            {"absLevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel.ToString()},
           
            { "leveltype",_type },
            {"multiLetter",count.ToString()},
            {"multiple",AppFacade.Instance.GetDataManager().BusinessData.HintDouble.ToString() },
			{ "cost_type" ,_payType}
        });
    }


    public static void TaggingPlayerPerLogin()
    {
        // Sends the current tag, the unlocked level and the first tag each time it is called.
        GameAnalytics.LogEventWithParameters("user_type", new Dictionary<string, string>()
        {
            {"configname",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag},
            {"abslevel",AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString()},
            {"firstType",AppFacade.Instance.GetDataManager().BusinessData.FirstTag}
        }
       );

    }

    /// <summary>
    /// Overload that sends the "ad_gameplay_played" event with values supplied by the caller, not
    /// read from the data manager.
    /// </summary>
    public static void GameRewardVideoComplete(int absLevel,string userGroup,string shopType, string adClass)
    { 
        GameAnalytics.LogEventWithParameters("ad_gameplay_played", new Dictionary<string, string>()
        {
            {"adslevel",absLevel.ToString()},
            {"user group",userGroup },
            {"shoptype",shopType },
            {"adclass",adClass}
        });
    }



    public static void DailySignClaim(Dictionary<string,string> giftCounts)
    {
        // The caller's dictionary is passed through as it is, under the same event name
        // DailyGiftGetSuccess uses.
        GameAnalytics.LogEventWithParameters("main_dailygift_click", giftCounts);
    }

    /// <summary>
    /// helper
    /// </summary>
    public static void DailySignShow()
    {
        // The event name ends with a space.
        GameAnalytics.LogEvent("dailypopup ");
    }

    /// <summary>
    /// helper 
    /// </summary>
    /// <param name="type">type  coin 还是 hint</param>
    /// <param name="param">参数是 day：idx</param>
    /// <param name="value">多少个</param>
    public static void DailyWheelGift(string type,string param,int value)
    {

        // The caller's param string becomes a parameter key and the value its decimal string. For
        // example, param "day:3" with value 50 gives {"day:3": "50"}. The event name ends with a
        // space.
        GameAnalytics.LogEventWithParameters("daily_wheel_gift ", new Dictionary<string, string>()
    {

        {"adclass",AppFacade.Instance.GetDataManager().BusinessData.PlayerTag},
        {"type",type},
        {param,""+value}
    }
     );
    }


	public static void Firstopen()
	{
		// This and the onboarding steps below log their event only when
		// CUtils.CanReportCurrentPoint allows that point name. How often each one fires is
		// therefore decided there.
		if (CUtils.CanReportCurrentPoint("Firstopen", true))
		{
			GameAnalytics.LogEvent("Firstopen");
		}
	}

	public static void Home_loaded_start()
	{
		// Start of the home screen loading.
		if (CUtils.CanReportCurrentPoint("Home_loaded_start", true))
		{
			GameAnalytics.LogEvent("Home_loaded_start");
		}
	}

	public static void Home_loaded_end()
	{
		// End of the home screen loading.
		if (CUtils.CanReportCurrentPoint("Home_loaded_end", true))
		{
			GameAnalytics.LogEvent("Home_loaded_end");
		}
	}

	public static void Loadlevel1()
	{
		// Checkpoint for loading level 1.
		if (CUtils.CanReportCurrentPoint("Loadlevel1", true))
		{
			GameAnalytics.LogEvent("Loadlevel1");
		}
	}

	public static void Level1_spell1()
	{
		// Checkpoint for the first word spelled in level 1.
		if (CUtils.CanReportCurrentPoint("Level1_spell1", true))
		{
			GameAnalytics.LogEvent("Level1_spell1");
		}
	}

	public static void Level1_spell2()
	{
		// Checkpoint for the second word spelled in level 1.
		if (CUtils.CanReportCurrentPoint("Level1_spell2", true))
		{
			GameAnalytics.LogEvent("Level1_spell2");
		}
	}

	public static void Level1pass_popup()
	{
		// Checkpoint for the level 1 pass popup.
		if (CUtils.CanReportCurrentPoint("Level1pass_popup", true))
		{
			GameAnalytics.LogEvent("Level1pass_popup");
		}
	}

	public static void Hint1_teach()
	{
		// Checkpoint for the first hint tutorial.
		if (CUtils.CanReportCurrentPoint("Hint1_teach", true))
		{
			GameAnalytics.LogEvent("Hint1_teach");
		}
	}

	public static void Hint2_teach_use()
	{
		// Checkpoint for using the second hint tutorial.
		if (CUtils.CanReportCurrentPoint("Hint2_teach_use", true))
		{
			GameAnalytics.LogEvent("Hint2_teach_use");
		}
	}

	public static void Hint2_teach_confirm()
	{
		// Checkpoint for confirming the second hint tutorial.
		if (CUtils.CanReportCurrentPoint("Hint2_teach_confirm", true))
		{
			GameAnalytics.LogEvent("Hint2_teach_confirm");
		}
	}

	public static void Ratepopup_close()
	{
		// The same point gate as the onboarding steps, followed by the same null-tolerant tag
		// lookup as RateDialogOut.
		if (CUtils.CanReportCurrentPoint("Ratepopup_close", true))
		{
			DataManager dataManager = AppFacade.Instance.GetDataManager();

			string TypeValue = string.Empty;

			if (dataManager != null && dataManager.BusinessData != null)
			{
				TypeValue = dataManager.BusinessData.PlayerTag;
			}

			GameAnalytics.LogEventWithParameters("Ratepopup_close", new Dictionary<string, string>()
			{
				{"user_type", TypeValue}
			});
		}
	}

	public static void Removeads_explain()
	{
		// Checkpoint for the remove-ads explanation.
		if (CUtils.CanReportCurrentPoint("Removeads_explain", true))
		{
			GameAnalytics.LogEvent("Removeads_explain");
		}
	}

	public static void Extraword_expain()
	{
		// Checkpoint for the extra-word explanation.
		if (CUtils.CanReportCurrentPoint("Extraword_expain", true))
		{
			GameAnalytics.LogEvent("Extraword_expain");
		}
	}

	public static void Load_level13()
	{
		// Checkpoint for loading level 13.
		if (CUtils.CanReportCurrentPoint("Load_level13", true))
		{
			GameAnalytics.LogEvent("Load_level13");
		}
	}

	public static void PlayerWordGroup(bool Organic, string group)
	{
		// The organic flag picks the event name, and the group string is sent as the only
		// parameter.
		string EventKey = Organic ? "PlayerWordGroup_Organic" : "PlayerWordGroup_NoOrganic";

		GameAnalytics.LogEventWithParameters(EventKey, new Dictionary<string, string>()
			{
				{"group", group}
		});
	}

	public static void PlayerLoadMainURLFailed()
	{
        // Goes through fabridLogEvent like the other load failures.
        GameAnalytics.fabridLogEvent("PlayerLoadMainURLFailed");
	}

	public static void PlayerWordLogin()
	{ 
		// "word_types" combines the default language code and the player's word group as
		// "{lang}_{group}". The word version is turned into a string by concatenation.
		GameAnalytics.LogEventWithParameters("words_type_new", new Dictionary<string, string>()
			{
				{"word_types", string.Format("{0}_{1}", Language.settings.defaultLangCode, AppFacade.Instance.GetDataManager().PlayerData.PlayerWordGroup) },
				{"word_versions", AppFacade.Instance.GetDataManager().WordData.WordInfo.wordVersion + string.Empty }
		});
	}

	public static void PlayerAllotWordLogin()
	{ 
		// Same values as PlayerWordLogin, but the key is "word_type" and the event is
		// "words_group_new".
		GameAnalytics.LogEventWithParameters("words_group_new", new Dictionary<string, string>()
			{
				{"word_type", string.Format("{0}_{1}", Language.settings.defaultLangCode, AppFacade.Instance.GetDataManager().PlayerData.PlayerWordGroup)},
				{"word_versions", AppFacade.Instance.GetDataManager().WordData.WordInfo.wordVersion + string.Empty }
		});
	}

	public static void UseFbSyncData()
	{
        // Parameterless event for using progress synced from Facebook.
        GameAnalytics.LogEvent("Fb_use_progress");
	}

	public static void PlayerGoToSceneWith1Progress(int progress)
	{
		// The progress integer is formatted with string.Format, which gives its plain decimal
		// form.
		GameAnalytics.LogEventWithParameters("PlayerGoToSceneWith1Progress", new Dictionary<string, string>()
			{
				{"Progress", string.Format("{0}",progress)}
		});
	}

	public static void PiggybankObtain()
	{
		// Reads the piggy bank's level as "Round" and its purchase count as "Times", next to the
		// player's tag and unlocked level.
		GameAnalytics.LogEventWithParameters("piggybank_obtain", new Dictionary<string, string>()
			{
				{"abslevel", AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel.ToString() },
				{"Round", AppFacade.Instance.GetDataManager().PiggyBankData.Level.ToString()},
				{"tag", AppFacade.Instance.GetDataManager().BusinessData.PlayerTag},
				{"Times", AppFacade.Instance.GetDataManager().PiggyBankData.PurchaseCount.ToString() }

		});
	}

	public static bool ReportUACChannel(string campaignid)
	{
		// A null or empty campaign id returns false straight away, without logging anything.
		if (string.IsNullOrEmpty(campaignid))
		{
			return false;
		}

		string os = string.Empty;

		// The platform label is fixed to "Android".
		os = "Android";


        // Only campaign ids found in Const.UAC_CampaignID are reported, and only then does the
        // method return true. The caller can use the result to tell whether the id was recognised.
        if (Const.UAC_CampaignID.Contains(campaignid))
		{
			var reportDic = new Dictionary<string, string>();


			reportDic.Add("platform", os);
			reportDic.Add("appVersion",Application.version);
			reportDic.Add("compaignId",campaignid);


			GameAnalytics.LogEventWithParameters("uac_users", reportDic);
			return true;
		}

		return false;
	}


	/// <summary>
	/// 用户点击兑换按钮
	/// </summary>
	public static void MailCodeClaimClick()
	{
        // Parameterless event for the claim button.
        GameAnalytics.LogEvent("MailSubmit");
	}

	/// <summary>
	/// 登记邮箱，兑换邮箱程圆满成功
	/// </summary>
	public static void MailCodeClaimed(int coins,string type)
	{
        // Both values are turned into strings by concatenation with an empty string.
        GameAnalytics.LogEventWithParameters("ReceiveGiftCard", new Dictionary<string, string>()
			{
                {"coins",string.Empty+coins},
				{"giftcardtype", string.Empty+type}
		});
	}

	/// <summary>
	/// mail phone dialog popup
	/// </summary>
	public static void MailCodePanelShow()
	{
        // The unlocked level is turned into a string by concatenation.
        GameAnalytics.LogEventWithParameters("Mail_Popup", new Dictionary<string,string>() {
            {"abslevel", "" + AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel},
        }
        );
	}

	/// <summary>
	/// popup
	/// </summary>
	/// <param name="abslevel"></param>
	/// <param name="tag"></param>
	/// <param name="storeid"></param>
	/// <param name="productId"></param>
	public static void SubscriptionActivityOnClick(string  abslevel ,string tag ,string storeid, string productId)
	{
        // All four fields come from the caller and are sent unchanged.
        GameAnalytics.LogEventWithParameters("Subscription_Activity_Click", new Dictionary<string, string>()    
			{
				{"abslevel", abslevel},
				{"tag", tag},
                {"storeid",storeid},
				{"productId", productId}
		});
	}
	/// <summary>
	/// In Game Shop "Subscription " Element  
	/// </summary>
	/// <param name="abslevel"></param>
	/// <param name="tag"></param>
	/// <param name="storeid"></param>
	/// <param name="productId"></param>
	public static void SubscriptionStoreOnClick(string abslevel ,string tag ,string storeid, string productId)
	{

        // Same fields as the activity click, under the shop-element event name.
        GameAnalytics.LogEventWithParameters("Subscription_Shop_Click", new Dictionary<string, string>()    
			{ 
				{"abslevel", abslevel},
				{"tag", tag},
                {"storeid",storeid},
				{"productId", productId}
		});
	}

	/// <summary>
	/// 当弹出订阅弹框别调用
	/// </summary>
	/// <param name="abslevel"></param>
	/// <param name="tag"></param>
	/// <param name="storeid"></param>
	/// <param name="productId"></param>
	public static void SubscriptionPopup(string abslevel ,string tag ,string storeid, string productId)
	{

        // Same four caller fields, logged when the subscription popup is shown.
        GameAnalytics.LogEventWithParameters("Subscription_Popup", new Dictionary<string, string>()    
			{ 
				{"abslevel", abslevel},
				{"tag", tag},
                {"storeid",storeid},
				{"productId", productId}
		});
	}
	/// <summary>
	///   Your Purchase LogEventWithParameters PURCHEASE SOCCESER 
	/// </summary>
	/// <param name="position"></param>
	/// <param name="abslevel"></param>
	/// <param name="tag"></param>
	/// <param name="storeid"></param>
	/// <param name="productId"></param>
	public static void SubscriptionSuccess(string position,string abslevel ,string tag ,string storeid, string productId)
	{ 
        // Adds the caller's position string to the same four subscription fields.
        GameAnalytics.LogEventWithParameters("Subscription_Success", new Dictionary<string, string>()    
			{
				{"position", position},
				{"abslevel", abslevel},
				{"tag", tag},
                {"storeid",storeid},
				{"productId", productId}
		});
	}


	public static void PiggyBankClaimOnClick(string tag,string times)
	{
		// Both tag and times are the caller's strings. The event name is "pippybank_free".
		var d = new Dictionary<string, string>()
		{
				{"tag", tag},
				{"times", times}
		};

        GameAnalytics.LogEventWithParameters("pippybank_free", d);
	}


	/// <summary>
	/// 玩家点击window
	/// </summary>
	/// <param name="type">方向</param>
	public static void PlayerClickWindow(int type)
	{
		// 0 is labelled "Events_buttun", and every other value, negative ones included, is
		// labelled "Quests_buttun".
		string str = string.Empty;

		if (type == 0)
		{
			str = "Events_buttun";
		}
		else
		{
			str = "Quests_buttun";
		}

        GameAnalytics.LogEventWithParameters("Map_Activity_buttun", new Dictionary<string, string>()
			{
				{"type", str}
		});

	}

	/// <summary>
	/// 玩家点击详情界面GO按钮
	/// </summary>
	/// <param name="type">事件类型</param>
	public static void PlayerClickPlay(int type)
	{
		// Types 0, 1 and 2 map to the Combo, Coin and Levels labels. Any other value sends an
		// empty "type".
		string str = string.Empty;

		if (type == 0)
		{
			str = "Combo_Played";
		}
		else if (type == 1)
		{
			str = "Coin_Played";
		}
		else if (type == 2)
		{
			str = "Levels_Played";
		}

        GameAnalytics.LogEventWithParameters("Activity_gameplay_played", new Dictionary<string, string>()
			{ 
				{"type", str}
		});
	}

	/// <summary>
	/// 玩家点击详情界面GO按钮
	/// </summary>
	public static void PlayerClickDesDialogGo(int type)
	{
		// Same 0, 1 and 2 mapping as PlayerClickPlay, with "_Map_GO" labels. Unknown values send
		// an empty string.
		string str = string.Empty;

		if (type == 0)
		{
			str = "Combo_Map_GO";
		}
		else if (type == 1)
		{
			str = "Coin_Map_GO";
		}
		else if (type == 2)
		{
			str = "Levels_Map_GO";
		}
        GameAnalytics.LogEventWithParameters("Activity_Map_GO", new Dictionary<string, string>()
			{
				{"type", str}
		});
	}

	/// <summary>
	/// 玩家领取日常任务于2017-11-06
	/// </summary>
	/// <param name="item"></param>
	public static void PlayerClaimDailyQuest(QuestItem item)
	{
		// Quests of the Special difficulty are labelled "hard" and all others "easy". The label is
		// followed directly by the item id, so Special item "7" gives "hard7".
		string str = "easy";

		if (item.DifficultDegree == EventQuestItem.DifficultyDegree.Special)
		{
			str = "hard";
		}

		string argment = string.Format("{0}{1}", str, item.itemID);
        GameAnalytics.LogEventWithParameters("PlayerFinishDailyQuests1", new Dictionary<string, string>()
			{
				{"argment", argment }
		});
	}

	/// <summary>
	/// 玩家领取限时任务
	/// </summary>
	/// <param name="item"></param>
	public static void PlayerClaimQuest(QuestItem item)
	{
        // Sends only the quest's item id.
        GameAnalytics.LogEventWithParameters("PlayerFinishQuests", new Dictionary<string, string>()
			{
				{"itemID", item.itemID }
		});
	}

}
