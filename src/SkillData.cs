/*
 * Keeps the three hints' prices, free-use counts and half-price end times in CPlayerPrefs, each
 * under its own key, and reads or writes straight through to that key on every access. The class
 * holds no other state, which is why Initilize has nothing to do. Each price getter reads the
 * stored price, or a built-in default, and halves it while the matching end time lies after
 * DateTime.Now. End times are stored as DateTime ticks, and NoTime stands for unset. The Extend
 * and Clear helpers move those end times.
 */
using System;
using EventUtil;

/// <summary>
/// 提示技能数据：三种提示的价格、免费次数和半价时间
/// <para>A price reads half while its half-price time runs. Adding free uses or half-price time
/// raises the matching event, so the hint buttons refresh.</para>
/// </summary>
public class SkillData : IData
{
    /// <summary>
    /// Read back when a time key was never written, and written by the Clear methods; any real
    /// clock is far past it, so a cleared key reads as no half-price time running.
    /// </summary>
    private static readonly DateTime NoTime = new DateTime(1970, 1, 1);

    /// <summary>
    /// The multi hint unlocks once this absolute level is reached.
    /// </summary>
    private const int MultiHintUnlockLevel = 10;

    public void Initilize()
    {
    }

    #region 价格

    public int NormalHintCost
    {
        // The normal hint is halved by HintHalfTime, while the other two hints have their own
        // times. With nothing stored, it reads 50, or 25 at half price.
        get { return Price("normal_hint_cost", 50, IsHintHalfTime()); }
        // Stores the full price, and the getter halves it again during half price, so writing back
        // a value read during half price would store the halved price.
        set { CPlayerPrefs.SetInt("normal_hint_cost", value); }
    }

    public int MultiHintCost
    {
        get { return Price("multi_hint_cost", 100, IsMultiHintHalfTime()); }
        set { CPlayerPrefs.SetInt("multi_hint_cost", value); }
    }

    public int SpecificHintCost
    {
        get { return Price("specific_hint_cost", 80, IsSpecificHintHalfTime()); }
        set { CPlayerPrefs.SetInt("specific_hint_cost", value); }
    }

    private static int Price(string key, int fullPrice, bool isHalf)
    {
        int cost = CPlayerPrefs.GetInt(key, fullPrice);
        // Integer division rounds down: a stored 85 reads 42 at half price, and the defaults 100
        // and 80 read 50 and 40.
        return isHalf ? cost / 2 : cost;
    }

    #endregion

    #region 免费次数

    public int NormalHintRemainCount
    {
        get { return CPlayerPrefs.GetInt("normal_hint_count", 0); }
        set { CPlayerPrefs.SetInt("normal_hint_count", value); }
    }

    public int MultiHintRemainCount
    {
        get { return CPlayerPrefs.GetInt("multi_hint_count", 0); }
        set { CPlayerPrefs.SetInt("multi_hint_count", value); }
    }

    public int SpecificHintRemainCount
    {
        get { return CPlayerPrefs.GetInt("specific_hint_count", 0); }
        set { CPlayerPrefs.SetInt("specific_hint_count", value); }
    }

    public void AddNormalHintCount(int count)
    {
        // The event is raised after the new count is written, so listeners that read
        // NormalHintRemainCount see the updated value.
        NormalHintRemainCount += count;
        EventDispatcher.TriggerEvent(GlobalEvents.AddNormalHintCount);
    }

    public void AddMultiHintCount(int count)
    {
        MultiHintRemainCount += count;
        EventDispatcher.TriggerEvent(GlobalEvents.AddMultiHintCount);
    }

    public void AddSpecificHintCount(int count)
    {
        SpecificHintRemainCount += count;
        EventDispatcher.TriggerEvent(GlobalEvents.AddSpecificHintCount);
    }

    public void RemoveMultiHintCount(int count)
    {
        // Unlike the Add methods, raises no event.
        MultiHintRemainCount -= count;
    }

    /// <summary>
    /// Stays unlocked once set; reaching the unlock level sets it.
    /// </summary>
    public bool MultiHintUnlock
    {
        get
        {
            // Writes the flag only the first time the level check passes; after that the level is
            // not read again.
            if (!CPlayerPrefs.GetBool("multi_hint_unlock", false)
                && AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel >= MultiHintUnlockLevel)
            {
                CPlayerPrefs.SetBool("multi_hint_unlock", true);
            }
            return CPlayerPrefs.GetBool("multi_hint_unlock", false);
        }
        set { CPlayerPrefs.SetBool("multi_hint_unlock", value); }
    }

    /// <summary>
    /// The subscription's free multi hint: 1 once granted for the period.
    /// </summary>
    public int SubscriptionMultiHintCount
    {
        get { return CPlayerPrefs.GetInt("sub_multi_hint_count", 0); }
        set
        {
            CPlayerPrefs.SetInt("sub_multi_hint_count", value);
            // Only a positive count restamps the begin time with the local clock; setting 0 leaves
            // the previous begin time stored.
            if (value > 0)
            {
                SubscriptionMultiHintBeginTime = DateTime.Now;
            }
        }
    }

    public DateTime SubscriptionMultiHintBeginTime
    {
        get { return GetTime("sub_multi_hint_time"); }
        set { SetTime("sub_multi_hint_time", value); }
    }

    #endregion

    #region 半价时间

    public DateTime HintHalfTime
    {
        get { return GetTime("hint_half_time"); }
        set { SetTime("hint_half_time", value); }
    }

    public DateTime MultiHintHalfTime
    {
        get { return GetTime("multi_hint_half_time"); }
        set { SetTime("multi_hint_half_time", value); }
    }

    public DateTime SpecificHintHalfTime
    {
        get { return GetTime("specific_hint_half_time"); }
        set { SetTime("specific_hint_half_time", value); }
    }

    /// <summary>
    /// When a half-price offer was last bought.
    /// </summary>
    public DateTime PurchaseHintHalfTime
    {
        get { return GetTime("purchase_hint_half_time"); }
        set { SetTime("purchase_hint_half_time", value); }
    }

    public bool IsHintHalfTime()
    {
        // Strictly later: an end time equal to now already counts as over.
        return HintHalfTime > DateTime.Now;
    }

    public bool IsMultiHintHalfTime()
    {
        return MultiHintHalfTime > DateTime.Now;
    }

    public bool IsSpecificHintHalfTime()
    {
        return SpecificHintHalfTime > DateTime.Now;
    }

    public void ClearHintHalfTime()
    {
        HintHalfTime = NoTime;
    }

    public void ClearMultiHintHalfTime()
    {
        MultiHintHalfTime = NoTime;
    }

    public void ClearSpecificHintHalfTime()
    {
        SpecificHintHalfTime = NoTime;
    }

    /// <summary>
    /// Extends a running half-price time, or starts one from now.
    /// </summary>
    public void AddHintHalfTime(int hours, int minutes = 0)
    {
        HintHalfTime = Extend(HintHalfTime, hours, minutes);
        EventDispatcher.TriggerEvent(GlobalEvents.AddHintHalfTime);
    }

    public void AddMultiHintHalfTime(int hours, int minutes = 0)
    {
        MultiHintHalfTime = Extend(MultiHintHalfTime, hours, minutes);
        EventDispatcher.TriggerEvent(GlobalEvents.AddMultiHintHalfTime);
    }

    public void AddSpecificHintHalfTime(int hours, int minutes = 0)
    {
        SpecificHintHalfTime = Extend(SpecificHintHalfTime, hours, minutes);
        EventDispatcher.TriggerEvent(GlobalEvents.AddSpecificHintHalfTime);
    }

    private static DateTime Extend(DateTime end, int hours, int minutes)
    {
        // Example: with an end at 14:00 and now 12:00, adding 2 hours gives 16:00; with a past end
        // at 10:00, the time counts from now and gives 14:00.
        DateTime start = end > DateTime.Now ? end : DateTime.Now;
        return start.Add(new TimeSpan(hours, minutes, 0));
    }

    #endregion

    private static DateTime GetTime(string key)
    {
        // Only ticks are kept, so the DateTime's Kind is not restored; comparisons against
        // DateTime.Now still hold because DateTime compares ticks alone.
        return new DateTime(CPlayerPrefs.GetLong(key, NoTime.Ticks));
    }

    private static void SetTime(string key, DateTime time)
    {
        CPlayerPrefs.SetLong(key, time.Ticks);
    }
}
