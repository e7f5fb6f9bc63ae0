/*
 * Keeps the player's counters, flags, dates and strings in private fields. Initilize fills every
 * field from CPlayerPrefs. Each field's setter updates the field and writes the same key back at
 * once, so getters answer from memory without touching storage. Initilize must run before any
 * getter is used, or the fields keep their C# defaults. Dates are saved as invariant-culture text
 * through SetDate and read back through CUtils.ConvertTime with a fallback date. Extra words per
 * level skip the fields and go straight to prefs, while IsBuy and the hint half-time members
 * forward to ShopData and SkillData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 玩家数据：登录与每日计数、广告次数、付费状态、额外单词进度等。字段在 Initilize 时从 CPlayerPrefs
/// 读出，属性赋值时写回
/// </summary>
public class PlayerData : IData
{
    /// <summary>
    /// Cached copies of stored values. Each one is loaded only in Initilize and afterwards changed
    /// only through its property setter.
    /// </summary>
    private DateTime m_InstallAppTime;
    private DateTime m_NearLoginTime;
    private int m_LoginDays;
    private int m_CompleteLevelPerDay;
    private bool m_IsPopupSpecialOffer;
    private int m_PlaerOpenGameTimes;
    private int m_VideoShowTimes;
    private DateTime m_ResetVideoTime;
    private int m_OpenShopTimes;
    private int m_LackCoinsClose;
    private bool m_IsRemoveAd;
    private bool m_IsSubscription;
    private bool m_FbLogined;
    private bool m_RateGame;
    private bool m_MapDailyGuidIsShowed;
    private string m_PlayerWordGroup;
    private string m_SuperNetUrl;
    private string m_IapNetUrl;
    private DateTime m_LastDailySignClaimDate;
    private int m_DailySignClaimCount;
    private int m_ExtraProgress;
    private int m_ExtraTarget;
    private int m_LifeCount;
    private DateTime m_LatestLifeTime;

    public void Initilize()
    {
        // This is the fallback for NearLoginTime, ResetVideoTime and LastDailySignClaimDate when
        // nothing is stored, so on a first run those dates look long past rather than current.
        DateTime start = new DateTime(1970, 1, 1);
        // The install time is written only when the key is absent, so later launches keep the
        // first value. It is then read back from prefs like any other date, so memory and storage
        // hold the same text-derived value.
        if (!CPlayerPrefs.HasKey("InstallAppTime"))
        {
            SetDate("InstallAppTime", DateTime.Now);
        }
        m_InstallAppTime = CUtils.ConvertTime(CPlayerPrefs.GetString("InstallAppTime"), DateTime.Now);
        // A first launch reads 1970 here, so it counts as a new day more than 24 hours on.
        m_NearLoginTime = CUtils.ConvertTime(CPlayerPrefs.GetString("NearLoginTime"), start);
        // Each key string here is repeated in its property's setter. The two must stay identical,
        // or a value saved in one session is not found on the next launch.
        m_LoginDays = CPlayerPrefs.GetInt("LoginDays");
        m_CompleteLevelPerDay = CPlayerPrefs.GetInt("CompleteLevelPerDay");
        m_IsPopupSpecialOffer = CPlayerPrefs.GetBool("IsPopupSpecialOffer");
        m_PlaerOpenGameTimes = CPlayerPrefs.GetInt("PlaerOpenGameTimes");
        m_VideoShowTimes = CPlayerPrefs.GetInt("VideoShowTimes");
        m_ResetVideoTime = CUtils.ConvertTime(CPlayerPrefs.GetString("ResetVideoTime"), start);
        m_OpenShopTimes = CPlayerPrefs.GetInt("OpenShopTimes");
        m_LackCoinsClose = CPlayerPrefs.GetInt("LackCoinsClose");
        m_IsRemoveAd = CPlayerPrefs.GetBool("IsRemoveAd");
        m_IsSubscription = CPlayerPrefs.GetBool("IsSubscription");
        m_FbLogined = CPlayerPrefs.GetBool("FbLogined");
        m_RateGame = CPlayerPrefs.GetBool("RateGame");
        m_MapDailyGuidIsShowed = CPlayerPrefs.GetBool("MapDailyGuidIsShowed");
        m_PlayerWordGroup = CPlayerPrefs.GetString("PlayerWordGroup");
        m_SuperNetUrl = CPlayerPrefs.GetString("SuperNetUrl");
        m_IapNetUrl = CPlayerPrefs.GetString("IapNetUrl");
        m_LastDailySignClaimDate = CUtils.ConvertTime(CPlayerPrefs.GetString("LastDailySignClaimDate"), start);
        m_DailySignClaimCount = CPlayerPrefs.GetInt("DailySignClaimCount");
        m_ExtraProgress = CPlayerPrefs.GetInt("extra_progress");
        m_ExtraTarget = CPlayerPrefs.GetInt("extra_target");
        // 5 is passed as the default, so a player with no stored count starts with five lives.
        m_LifeCount = CPlayerPrefs.GetInt("LifeCount", 5);
        // With no stored time, the life clock starts at this launch rather than at the 1970
        // fallback.
        m_LatestLifeTime = CUtils.ConvertTime(CPlayerPrefs.GetString("LatestLifeTime"), DateTime.Now);
    }

    /// <summary>
    /// All DateTime properties persist through this helper, so every stored date uses the same text
    /// format that ConvertTime reads back.
    /// </summary>
    private static void SetDate(string key, DateTime value)
    {
        // Invariant culture keeps the stored text independent of the device's regional settings,
        // so a date saved under one locale reads back the same under another.
        CPlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// 第一次启动的时间
    /// </summary>
    public DateTime InstallAppTime
    {
        get { return m_InstallAppTime; }
    }

    /// <summary>
    /// 安装至今的天数
    /// </summary>
    public int GetDaysGapInstallApp()
    {
        // TimeSpan.Days truncates toward zero: an install 47 hours ago gives 1. If the clock is
        // set earlier than the install time, the result is negative.
        return (DateTime.Now - m_InstallAppTime).Days;
    }

    /// <summary>
    /// 上次登录时间
    /// </summary>
    public DateTime NearLoginTime
    {
        get { return m_NearLoginTime; }
        // The setter updates the cached field and persists at once. The getter never rereads
        // prefs, so anything written to this key by other code is not seen until the next
        // Initilize.
        set
        {
            m_NearLoginTime = value;
            SetDate("NearLoginTime", value);
        }
    }

    /// <summary>
    /// 累计登录天数
    /// </summary>
    public int LoginDays
    {
        get { return m_LoginDays; }
        set
        {
            m_LoginDays = value;
            CPlayerPrefs.SetInt("LoginDays", value);
        }
    }

    /// <summary>
    /// 当天完成的关卡数
    /// </summary>
    public int CompleteLevelPerDay
    {
        get { return m_CompleteLevelPerDay; }
        set
        {
            m_CompleteLevelPerDay = value;
            CPlayerPrefs.SetInt("CompleteLevelPerDay", value);
        }
    }

    /// <summary>
    /// 按登录天数弹过促销，每天重置
    /// </summary>
    public bool IsPopupSpecialOffer
    {
        get { return m_IsPopupSpecialOffer; }
        set
        {
            m_IsPopupSpecialOffer = value;
            CPlayerPrefs.SetBool("IsPopupSpecialOffer", value);
        }
    }

    /// <summary>
    /// 打开游戏的次数
    /// </summary>
    public int PlaerOpenGameTimes
    {
        get { return m_PlaerOpenGameTimes; }
        set
        {
            m_PlaerOpenGameTimes = value;
            CPlayerPrefs.SetInt("PlaerOpenGameTimes", value);
        }
    }

    /// <summary>
    /// 本周期看过的激励视频数
    /// </summary>
    public int VideoShowTimes
    {
        get { return m_VideoShowTimes; }
        set
        {
            m_VideoShowTimes = value;
            CPlayerPrefs.SetInt("VideoShowTimes", value);
        }
    }

    /// <summary>
    /// 视频次数上次清零的时间
    /// </summary>
    public DateTime ResetVideoTime
    {
        get { return m_ResetVideoTime; }
        set
        {
            m_ResetVideoTime = value;
            SetDate("ResetVideoTime", value);
        }
    }

    public int OpenShopTimes
    {
        get { return m_OpenShopTimes; }
        set
        {
            m_OpenShopTimes = value;
            CPlayerPrefs.SetInt("OpenShopTimes", value);
        }
    }

    /// <summary>
    /// 缺金币时关掉视频提示的次数
    /// </summary>
    public int LackCoinsClose
    {
        get { return m_LackCoinsClose; }
        set
        {
            m_LackCoinsClose = value;
            CPlayerPrefs.SetInt("LackCoinsClose", value);
        }
    }

    /// <summary>
    /// 本局答错的次数（不保存）
    /// </summary>
    public int WordWrongTimes { get; set; }

    /// <summary>
    /// 买过任何商品
    /// </summary>
    public bool IsBuy
    {
        // Not stored here. This is recomputed on every read from ShopData, and is true as soon as
        // at least one purchased item is listed.
        get { return AppFacade.Instance.GetDataManager().ShopData.PurchasedItems.Count > 0; }
    }

    /// <summary>
    /// 已去广告（买过非消耗品）
    /// </summary>
    public bool IsRemoveAd
    {
        get { return m_IsRemoveAd; }
        set
        {
            m_IsRemoveAd = value;
            CPlayerPrefs.SetBool("IsRemoveAd", value);
        }
    }

    public bool IsSubscription
    {
        get { return m_IsSubscription; }
        set
        {
            m_IsSubscription = value;
            CPlayerPrefs.SetBool("IsSubscription", value);
        }
    }

    /// <summary>
    /// 登录过 Facebook
    /// </summary>
    public bool FbLogined
    {
        get { return m_FbLogined; }
        set
        {
            m_FbLogined = value;
            CPlayerPrefs.SetBool("FbLogined", value);
        }
    }

    /// <summary>
    /// 去商店评价过
    /// </summary>
    public bool RateGame
    {
        get { return m_RateGame; }
        set
        {
            m_RateGame = value;
            CPlayerPrefs.SetBool("RateGame", value);
        }
    }

    public bool MapDailyGuidIsShowed
    {
        get { return m_MapDailyGuidIsShowed; }
        set
        {
            m_MapDailyGuidIsShowed = value;
            CPlayerPrefs.SetBool("MapDailyGuidIsShowed", value);
        }
    }

    /// <summary>
    /// 分到的词库组（A、B、C）
    /// </summary>
    public string PlayerWordGroup
    {
        get { return m_PlayerWordGroup; }
        set
        {
            m_PlayerWordGroup = value;
            CPlayerPrefs.SetString("PlayerWordGroup", value);
        }
    }

    /// <summary>
    /// 上次的在线商业化配置地址（缓存文件按它找）
    /// </summary>
    public string SuperNetUrl
    {
        get { return m_SuperNetUrl; }
        set
        {
            m_SuperNetUrl = value;
            CPlayerPrefs.SetString("SuperNetUrl", value);
        }
    }

    /// <summary>
    /// 上次的在线iap加密配置地址
    /// </summary>
    public string IapNetUrl
    {
        get { return m_IapNetUrl; }
        set
        {
            m_IapNetUrl = value;
            CPlayerPrefs.SetString("IapNetUrl", value);
        }
    }

    /// <summary>
    /// 每日签到：上次领取日期和已领次数
    /// </summary>
    public DateTime LastDailySignClaimDate
    {
        get { return m_LastDailySignClaimDate; }
        set
        {
            m_LastDailySignClaimDate = value;
            SetDate("LastDailySignClaimDate", value);
        }
    }

    public int DailySignClaimCount
    {
        get { return m_DailySignClaimCount; }
        set
        {
            m_DailySignClaimCount = value;
            CPlayerPrefs.SetInt("DailySignClaimCount", value);
        }
    }

    /// <summary>
    /// 额外单词进度和当前目标
    /// </summary>
    public int ExtraProgress
    {
        get { return m_ExtraProgress; }
        set
        {
            m_ExtraProgress = value;
            CPlayerPrefs.SetInt("extra_progress", value);
        }
    }

    public int ExtraTarget
    {
        get { return m_ExtraTarget; }
        set
        {
            m_ExtraTarget = value;
            CPlayerPrefs.SetInt("extra_target", value);
        }
    }

    /// <summary>
    /// 这一关找到的额外单词，保存在 "extra_words_{world}_{subWorld}_{level}"，逗号分隔
    /// </summary>
    public List<string> GetExtraWords(int world, int subWorld, int level)
    {
        // One key per level, for example world 1, sub-world 2, level 7 gives extra_words_1_2_7. A
        // stored value of "cat,dog" comes back as the list [cat, dog].
        string words = CPlayerPrefs.GetString(string.Format("extra_words_{0}_{1}_{2}", world, subWorld, level));
        List<string> list = new List<string>();
        // Without this check, an empty stored string would split into one empty entry instead of
        // an empty list.
        if (words.Length > 0)
        {
            list.AddRange(words.Split(','));
        }
        return list;
    }

    public void AddExtraWord(int world, int subWorld, int level, string word)
    {
        // This is a read-modify-write of the whole list. Duplicates are not checked, so adding
        // "cat" twice stores "cat,cat", and a word containing a comma would read back as two
        // entries.
        List<string> list = GetExtraWords(world, subWorld, level);
        list.Add(word);
        CPlayerPrefs.SetString(string.Format("extra_words_{0}_{1}_{2}", world, subWorld, level), string.Join(",", list.ToArray()));
    }

    /// <summary>
    /// 旧版体力：数量和上次恢复的时间
    /// </summary>
    public int LifeCount
    {
        get { return m_LifeCount; }
        set
        {
            m_LifeCount = value;
            CPlayerPrefs.SetInt("LifeCount", value);
        }
    }

    public DateTime LatestLifeTime
    {
        get { return m_LatestLifeTime; }
        set
        {
            m_LatestLifeTime = value;
            SetDate("LatestLifeTime", value);
        }
    }

    /// <summary>
    /// 旧版半价提示，现在在 SkillData
    /// </summary>
    public DateTime HintHalfTime
    {
        // These three members hold no state of their own; they pass straight through to SkillData,
        // which keeps the half-price time.
        get { return AppFacade.Instance.GetDataManager().SkillData.HintHalfTime; }
    }

    public void AddHintHalfTime(int hours, int minutes)
    {
        AppFacade.Instance.GetDataManager().SkillData.AddHintHalfTime(hours, minutes);
    }

    public void ClearHintHalfTime()
    {
        AppFacade.Instance.GetDataManager().SkillData.ClearHintHalfTime();
    }
}
