/*
 * Gathers player statistics for reporting, reading counters from CPlayerPrefs and from the
 * DataManager's PlayerData, LevelData and BusinessData. Some counters are kept here: login gap,
 * pass-level counts, completed videos and hints used. Each is raised by reading the stored value
 * and writing it back plus one. login_continue_day, login_continue_day_max and
 * day_start_unlock_level are only read. The login time uses its own key, near_login_time, separate
 * from PlayerData's NearLoginTime.
 */
using System;
using System.Globalization;

/// <summary>
/// 上报用的玩家统计：登录间隔和连续天数、过关数、看视频数、用提示数
/// </summary>
public static class PlayerInfoUtils
{
    /// <summary>
    /// 记下这次登录，算出距上次登录的天数
    /// </summary>
    public static void SetNearLoginTime()
    {
        // The previous time is read before it is overwritten below. With no stored time the
        // fallback is now, so a first login records a gap of 0.
        DateTime last = CUtils.ConvertTime(CPlayerPrefs.GetString("near_login_time"), DateTime.Now);
        // Days truncates: logins 30 hours apart store 1.
        CPlayerPrefs.SetInt("login_distance_days", (DateTime.Now - last).Days);
        CPlayerPrefs.SetString("near_login_time", DateTime.Now.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// 最近两次登录相隔的天数
    /// </summary>
    public static int GetLoginDistanceTime()
    {
        return CPlayerPrefs.GetInt("login_distance_days");
    }

    /// <summary>
    /// 连续登录天数（CUtils.SetPlayerOnToday 记录）
    /// </summary>
    public static int GetLoginContinueDay()
    {
        return CPlayerPrefs.GetInt("login_continue_day");
    }

    public static int keeplogingamedays
    {
        get { return GetLoginContinueDay(); }
    }

    public static int keeplogingamedays_max
    {
        get { return CPlayerPrefs.GetInt("login_continue_day_max"); }
    }

    /// <summary>
    /// 今天开始以来解锁的关卡数
    /// </summary>
    public static int GetNearLoginUnlockLevels()
    {
        // For example, unlocked level 40 with 35 stored at day start gives 5.
        return AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel - CPlayerPrefs.GetInt("day_start_unlock_level");
    }

    public static int GetLoginDays()
    {
        return AppFacade.Instance.GetDataManager().PlayerData.LoginDays;
    }

    public static int opengametimes
    {
        get { return AppFacade.Instance.GetDataManager().PlayerData.PlaerOpenGameTimes; }
    }

    /// <summary>
    /// 累计过关数
    /// </summary>
    public static int GetPassLevelDay()
    {
        return CPlayerPrefs.GetInt("passlevel_day_average");
    }

    public static void SetPassLevelDay()
    {
        // Each call adds one, so the key holds a running count. usehint_avg divides by this count.
        CPlayerPrefs.SetInt("passlevel_day_average", GetPassLevelDay() + 1);
    }

    /// <summary>
    /// 安装后第 day 天（从1起）的过关数
    /// </summary>
    public static int Get1stWeekPassLevel(int day)
    {
        return CPlayerPrefs.GetInt("passlevel_day" + day);
    }

    public static void Set1stWeekPassLevel(int day)
    {
        // Day 3 reads and raises the key passlevel_day3. A day never set reads as the stored
        // default.
        CPlayerPrefs.SetInt("passlevel_day" + day, Get1stWeekPassLevel(day) + 1);
    }

    /// <summary>
    /// 看完的激励视频数
    /// </summary>
    public static int Get_ad_video_completedTimes()
    {
        return CPlayerPrefs.GetInt("ad_video_completed");
    }

    public static void Setad_video_completed()
    {
        CPlayerPrefs.SetInt("ad_video_completed", Get_ad_video_completedTimes() + 1);
    }

    /// <summary>
    /// 用过的提示数
    /// </summary>
    public static int usehint_All
    {
        get { return CPlayerPrefs.GetInt("usehint_all"); }
        set { CPlayerPrefs.SetInt("usehint_all", value); }
    }

    /// <summary>
    /// 每过一关平均用的提示数
    /// </summary>
    public static float usehint_avg
    {
        // The cast happens before dividing, so there is no integer truncation. Max guards against
        // zero: 7 hints with 0 levels gives 7, and 7 hints with 2 levels gives 3.5.
        get { return (float)usehint_All / Math.Max(1, GetPassLevelDay()); }
    }

    /// <summary>
    /// 每过一关平均重试次数；这个版本不记录重试，为 0
    /// </summary>
    public static float retry_timers_aug;

    public static int GetTwoBuyDistanceTime()
    {
        return AppFacade.Instance.GetDataManager().BusinessData.PlayerDistanceInTwoPay;
    }

    public static int PlayerClickShopItem()
    {
        return AppFacade.Instance.GetDataManager().BusinessData.PlayerClickItemTimes;
    }

    public static bool GetIsFreeUser()
    {
        return !AppFacade.Instance.GetDataManager().PlayerData.IsBuy;
    }

    public static string GetInstallTime()
    {
        // Hour precision only; minutes and seconds are dropped from the reported value.
        return AppFacade.Instance.GetDataManager().PlayerData.InstallAppTime.ToString("yyyy-MM-dd-HH");
    }
}
