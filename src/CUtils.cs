/*
 * Static helpers shared across the game, most of which read or write through AppFacade's
 * DataManager or CPlayerPrefs. They cover the startup progress signal, the user id and daily login
 * bookkeeping, values attached to analytics reports, once-only report points, daily challenge
 * stars, activity rewards, and conversions for colors, times and JSON saves. SetPlayerOnToday and
 * SetDailyStars keep running totals in CPlayerPrefs, so each depends on its own stored previous
 * value rather than on any state held in this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏工具：启动进度、玩家身份与每日登录、上报用的玩家信息、每日挑战星星、格式换算
/// </summary>
public static class CUtils
{
    /// <summary>
    /// 旧版：进入关卡前选中的小关名和世界名
    /// </summary>
    public static string SubWorldItemName;
    public static string WorldName;

    /// <summary>
    /// 设置启动进度条（百分比），等一帧让界面刷新
    /// </summary>
    public static IEnumerator SetLoadText(int percent)
    {
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.StartAppLoading, percent);
        yield return null;
    }

    /// <summary>
    /// 服务器主配置，即 DataManager.SourceData
    /// </summary>
    public static IronSourceData IronSrcData
    {
        // Reads and writes go straight to DataManager, so no copy is kept here.
        get { return AppFacade.Instance.GetDataManager().SourceData; }
        set { AppFacade.Instance.GetDataManager().SourceData = value; }
    }

    #region 玩家身份与登录

    public static string GetUserID()
    {
        return CPlayerPrefs.GetString("UserID");
    }

    public static void SetUserID(string userId)
    {
        CPlayerPrefs.SetString("UserID", userId);
    }

    /// <summary>
    /// 记下今天玩过：新的一天时玩过的天数加一，连续登录天数接着昨天加一或从一重来，并记下这天开始时解锁到的关卡
    /// </summary>
    public static void SetPlayerOnToday()
    {
        // Day numbers count local days since 1970, truncated by the cast, so the day changes at
        // local midnight.
        int today = (int)GetCurrentTimeInDays();
        // -1 marks a first run; it can never equal today - 1, so the streak starts at 1.
        int lastDay = CPlayerPrefs.GetInt("player_today", -1);
        if (today == lastDay)
        {
            return;
        }
        CPlayerPrefs.SetInt("player_today", today);
        CPlayerPrefs.SetInt("player_days", GetDays() + 1);
        // If the last recorded day was 100 and today is 101, the stored streak goes up by one; a
        // gap, such as 98 to 101, resets it to 1.
        int continueDays = lastDay == today - 1 ? PlayerInfoUtils.GetLoginContinueDay() + 1 : 1;
        CPlayerPrefs.SetInt("login_continue_day", continueDays);
        // The maximum is written only when the new streak exceeds
        // PlayerInfoUtils.keeplogingamedays_max.
        if (continueDays > PlayerInfoUtils.keeplogingamedays_max)
        {
            CPlayerPrefs.SetInt("login_continue_day_max", continueDays);
        }
        // Recorded once per day, on the first call, because later calls that day return early.
        CPlayerPrefs.SetInt("day_start_unlock_level", AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel);
    }

    /// <summary>
    /// 玩过的天数
    /// </summary>
    public static int GetDays()
    {
        return CPlayerPrefs.GetInt("player_days");
    }

    /// <summary>
    /// Facebook 登录奖励面板每天最多弹一次，登录过就不弹
    /// </summary>
    public static bool GetFacebookPanelCanShow()
    {
        return AppFacade.Instance.GetDataManager().FireBaseData.FacebookPanelShowTimes < 1 && !GetPlayerFBLogined();
    }

    public static bool GetPlayerFBLogined()
    {
        return AppFacade.Instance.GetDataManager().PlayerData.FbLogined;
    }

    public static void SetPlayerFBLogined(bool logined)
    {
        AppFacade.Instance.GetDataManager().PlayerData.FbLogined = logined;
    }

    #endregion

    #region 设备与状态

    /// <summary>
    /// 刘海屏 iPhone；安卓版总是 false
    /// </summary>
    public static bool IsIphoneX()
    {
        return false;
    }

    public static bool IsIpad()
    {
        return false;
    }

    public static bool IsAdsRemoved()
    {
        return AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd;
    }

    public static bool IsGameRated()
    {
        return AppFacade.Instance.GetDataManager().PlayerData.RateGame;
    }

    #endregion

    #region 上报

    /// <summary>
    /// 埋点是否可以上报；once 为 true 时每个点只报一次
    /// </summary>
    public static bool CanReportCurrentPoint(string point, bool once)
    {
        // Repeatable points always pass and leave no mark in the save.
        if (!once)
        {
            return true;
        }
        string key = "report_point_" + point;
        if (CPlayerPrefs.GetBool(key))
        {
            return false;
        }
        // The flag is set at the moment of checking, so the point counts as reported even if the
        // caller never sends it.
        CPlayerPrefs.SetBool(key, true);
        return true;
    }

    /// <summary>
    /// 分到的商店组
    /// </summary>
    public static string GetShopType()
    {
        return AppFacade.Instance.GetDataManager().ShopData.StoreId;
    }

    public static string GetUserType()
    {
        return AppFacade.Instance.GetDataManager().PlayerData.IsBuy ? "pay" : "free";
    }

    /// <summary>
    /// 玩家所用商业化配置（广告和商店设置）的名字
    /// </summary>
    public static string GetPlayerADGroup()
    {
        UserLevelConfigData.UserConfig config = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.GetCurrentUserConfig();
        // Returns an empty string when GetCurrentUserConfig returns null.
        return config == null ? string.Empty : config.ConfigName;
    }

    /// <summary>
    /// 词库组和版本，如 "A_3"
    /// </summary>
    public static string GetWordVersionInfo()
    {
        DataManager dataManager = AppFacade.Instance.GetDataManager();
        return string.Format("{0}_{1}", dataManager.PlayerData.PlayerWordGroup, dataManager.WordData.WordInfo.wordVersion);
    }

    /// <summary>
    /// 旧版：语言和词库组，如 "EN_A"
    /// </summary>
    public static string GetWordType()
    {
        return string.Format("{0}_{1}", Language.settings.defaultLangCode, AppFacade.Instance.GetDataManager().PlayerData.PlayerWordGroup);
    }

    /// <summary>
    /// 商店的货币代码
    /// </summary>
    public static string GetCountryCode()
    {
        return AppFacade.Instance.GetDataManager().BusinessData.CountryCode;
    }

    /// <summary>
    /// 旧版：开始玩的时间（安装时间）
    /// </summary>
    public static string GetActiveTime()
    {
        return PlayerInfoUtils.GetInstallTime();
    }

    public static float GetPrice(string productId)
    {
        return AppFacade.Instance.GetDataManager().BusinessData.GetPrice(productId);
    }

    #endregion

    #region 换算

    public static Vector3 GetMiddlePoint(Vector3 begin, Vector3 end, float curve = 0.3f)
    {
        return XUtils.GetMiddlePoint(begin, end, curve);
    }

    public static List<T> BuildListFromString<T>(string value, char separator)
    {
        return XUtils.BuildListFromString<T>(value, separator);
    }

    /// <summary>
    /// "#RRGGBB" 或 "#RRGGBBAA" 转颜色
    /// </summary>
    public static Color ConvertColor(string hex)
    {
        // Needs at least six hex digits after the leading '#' characters. For example, "#FF8000"
        // gives r 1, g 128/255 (about 0.50), b 0 and alpha 1, because no seventh and eighth digits
        // follow.
        hex = hex.TrimStart('#');
        float r = Convert.ToInt32(hex.Substring(0, 2), 16) / 255f;
        float g = Convert.ToInt32(hex.Substring(2, 2), 16) / 255f;
        float b = Convert.ToInt32(hex.Substring(4, 2), 16) / 255f;
        float a = hex.Length >= 8 ? Convert.ToInt32(hex.Substring(6, 2), 16) / 255f : 1f;
        return new Color(r, g, b, a);
    }

    /// <summary>
    /// 倒计时文字 时:分:秒，超过一天时小时继续累加，如 26:05:09
    /// </summary>
    public static string GetFormatTime(TimeSpan span)
    {
        // Hours come from TotalHours, so they keep counting past 24, while Minutes and Seconds are
        // the 0 to 59 parts; a span of 90 seconds shows 00:01:30.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
    }

    /// <summary>
    /// 读出以不变区域格式保存的时间，读不出时用 fallback
    /// </summary>
    public static DateTime ConvertTime(string value, DateTime fallback)
    {
        DateTime time;
        // Returns fallback for null, empty or unparsable text, such as a key that was never saved.
        if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
        {
            return time;
        }
        return fallback;
    }

    /// <summary>
    /// 当前 Unix 秒
    /// </summary>
    public static long GetTimeStamp()
    {
        // The cast drops any fractional seconds.
        return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    /// <summary>
    /// 本地日期距 1970-01-01 的天数
    /// </summary>
    public static double GetCurrentTimeInDays()
    {
        // Includes the time of day as a fraction; SetPlayerOnToday casts the result to whole days.
        return (DateTime.Now - new DateTime(1970, 1, 1)).TotalDays;
    }

    /// <summary>
    /// 排行榜本周分数：调用方已减去本周基线，原样返回
    /// </summary>
    public static int GetCurrentWeekScore(int score)
    {
        return score;
    }

    /// <summary>
    /// 从 CPlayerPrefs 读 JSON，没有时为 default(T)
    /// </summary>
    public static T GetPlayerDataPlayerPrefs<T>(string key)
    {
        string json = CPlayerPrefs.GetString(key);
        // A missing or empty key gives default(T), which is null for reference types, without
        // calling Json.NET.
        if (string.IsNullOrEmpty(json))
        {
            return default(T);
        }
        return JsonConvert.DeserializeObject<T>(json);
    }

    #endregion

    #region 每日挑战

    /// <summary>
    /// 每日挑战累计的星星
    /// </summary>
    public static int DailyChallengeStarts
    {
        get { return CPlayerPrefs.GetInt("DailyChallengeStarts"); }
        set { CPlayerPrefs.SetInt("DailyChallengeStarts", value); }
    }

    private static string DailyStarsKey(int year, int month, int day)
    {
        // Month and day go into the key unpadded, so callers must pass the same numbers to read
        // back what they stored.
        return string.Format("daily_stars_{0}_{1}_{2}", year, month, day);
    }

    public static int GetDailyStars(int year, int month, int day)
    {
        return CPlayerPrefs.GetInt(DailyStarsKey(year, month, day));
    }

    /// <summary>
    /// 记下这天挑战得到的星星（保留最好的一次），多得的星星加进累计
    /// </summary>
    public static void SetDailyStars(int year, int month, int day, int stars)
    {
        // A day with no record reads as 0.
        int old = GetDailyStars(year, month, day);
        if (stars > old)
        {
            // Only the improvement is added to the total: an old record of 1 and a new score of 3
            // add 2 and store 3; a later score of 2 adds nothing and keeps 3.
            DailyChallengeStarts += stars - old;
        }
        CPlayerPrefs.SetInt(DailyStarsKey(year, month, day), Math.Max(old, stars));
    }

    /// <summary>
    /// 这天的挑战已经玩过（有星星记录）时为 true
    /// </summary>
    public static bool IsDailyPlayed(int year, int month, int day)
    {
        // The key's presence is what counts, so a play recorded with 0 stars still counts as
        // played.
        return CPlayerPrefs.HasKey(DailyStarsKey(year, month, day));
    }

    /// <summary>
    /// 第一次开始每日挑战，只上报一次
    /// </summary>
    public static void PlayerFirstPlayDaily()
    {
        // Logged at most once, because the once flag stays in CPlayerPrefs.
        if (CanReportCurrentPoint("Daily_first_play", true))
        {
            GameAnalytics.LogEvent("Daily_first_play");
        }
    }

    #endregion

    /// <summary>
    /// 发放活动奖励。类型：1 金币，2 普通提示，3 指定提示，4 多个提示
    /// </summary>
    public static void ActivitysRewardGifts(int type, int num)
    {
        DataManager dataManager = AppFacade.Instance.GetDataManager();
        // Types outside 1 to 4 fall through without granting anything.
        switch (type)
        {
            case 1:
                dataManager.CurrencyData.CreditBalance(num);
                break;
            case 2:
                dataManager.SkillData.AddNormalHintCount(num);
                break;
            case 3:
                dataManager.SkillData.AddSpecificHintCount(num);
                break;
            case 4:
                dataManager.SkillData.AddMultiHintCount(num);
                break;
        }
    }

    /// <summary>
    /// 好友按分数从低到高
    /// </summary>
    public static List<FBFriendItem> GetOrderedFriends()
    {
        return FacebookController.GetFriendList();
    }

    /// <summary>
    /// 旧版按编号载入场景
    /// </summary>
    public static void LoadScene(int buildIndex, bool skippAni)
    {
        SceneManager.LoadScene(buildIndex);
    }
}
