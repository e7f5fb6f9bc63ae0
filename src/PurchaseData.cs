/*
 * Keeps the player's purchase, promotion-popup, limited-sale and subscription state, mirrored to
 * CPlayerPrefs. Initilize loads every backing field from its preference key and must run before
 * any property is read. After that, each property setter updates the field and writes it straight
 * back under the same key, so the in-memory value and the stored one stay in step.
 * PurchaserSucceed counts successful purchases per product ID, stores the whole table as JSON and
 * raises PurchaseRecordChanged. Product IDs from an older half-price and one-dollar offer line are
 * folded into the current counters at load time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine.Purchasing;

public class PurchaseData : IData

{
    /// <summary>
    /// Records where the subscription dialog was opened from; SubDialogOpenStyle holds it for the
    /// current run only.
    /// </summary>
    public enum SubscriptionDialogOpenStype
    {
        e_shop,
        e_activity,
        e_promotion
    }

    /// <summary>
    /// 旧的半价商品 android后没处理过
    /// </summary>
    private string[] m_OldHalfHours = new string[] {
        "com.wordguess.go.wordpuzzle.ios.us.offer50",
        "com.wordguess.go.wordpuzzle.ios.us.offer50.a",
        "com.wordguess.go.wordpuzzle.ios.us.offer50.c"
    };
    /// <summary>
    /// Older product IDs for the one-dollar offer, checked the same way as the half-price list,
    /// only inside Initilize.
    /// </summary>
    private string[] m_OldOneHours = new string[] {
        "com.wordguess.go.wordpuzzle.ios.us.offer100",
        "com.wordguess.go.wordpuzzle.ios.us.offer100.a",
        "com.wordguess.go.wordpuzzle.ios.us.offer100.c"
    };
    /// <summary>
    /// Persisted under "abc_purchase"; Initilize reads it and the StoreId setter writes it back.
    /// </summary>
    private string m_StoreId;
    /// <summary>
    /// These three popup counters load with a default of 0 and are written back by their properties
    /// under the "P_" keys.
    /// </summary>
    private int m_PromotePopupProgress;
    private int m_PromotePopupTimes;
    private int m_PromotePopupTimesPerDay;
    /// <summary>
    /// 上次购买物品的时间
    /// </summary>
    private DateTime m_LimitSaleLastBuyTime;
    /// <summary>
    /// The active flag and its start time are persisted separately, under their own keys.
    /// </summary>
    private bool m_LimitSaleIsActive;
    private DateTime m_LimitSaleActiveTime;

    /// <summary>
    /// Maps product ID to the number of successful purchases. It is filled from the "PurchasedItem"
    /// JSON at load, and the PurchasedItems getter creates an empty table when it is null.
    /// </summary>
    private Dictionary<string, int> m_PurchasedItems;
    /// <summary>
    /// 半价商品记录
    /// </summary>
    public int m_PurchaseHalfHourTimes;
    /// <summary>
    /// 一元商品记录
    /// </summary>
    public int m_PurchaseOneHourTimes;
    /// <summary>
    /// Persisted under "ShowNoAdsSale"; defaults to false when the key is absent.
    /// </summary>
    private bool m_ShowNoAdsSale;
    /// <summary>
    /// Times load through CUtils.ConvertTime, which receives the stored text and the fallback time
    /// used when nothing was saved.
    /// </summary>
    private DateTime m_SubscriptionBeginTime;
    private string m_SubscriptionItems;
    private DateTime m_SubscriptionActivityBegainTime;
    /// <summary>
    /// Persisted under "sub_a_2" together with its start time under "sub_a_1".
    /// </summary>
    private bool m_SubscriptionActivityIsStart;

    /// <summary>
    /// Reads every persisted value into the fields. The old-ID loops then go through the
    /// properties, not the fields, so any raised counter is saved at once.
    /// </summary>
    public void Initilize()
    {
        m_StoreId = CPlayerPrefs.GetString("abc_purchase");
        m_LimitSaleIsActive = CPlayerPrefs.GetBool("LimitSaleIsActive", false);
        m_PromotePopupTimes = CPlayerPrefs.GetInt("P_PopupTimes", 0);
        m_PromotePopupProgress = CPlayerPrefs.GetInt("P_PopupProgress", 0);
        m_PromotePopupTimesPerDay = CPlayerPrefs.GetInt("P_PopupTimesPerDay", 0);
        m_PurchaseHalfHourTimes = CPlayerPrefs.GetInt("HalfHoursHalfHint");
        m_PurchaseOneHourTimes = CPlayerPrefs.GetInt("OneHoursHalfHint");
        m_PurchasedItems = CUtils.GetPlayerDataPlayerPrefs<Dictionary<string, int>>("PurchasedItem");
        // When the key is absent, the default string is the fallback time formatted with the
        // invariant culture, which is the same format the setters write.
        m_LimitSaleActiveTime = CUtils.ConvertTime(CPlayerPrefs.GetString("LimitSaleActiveTime", new DateTime(1970, 1, 1).ToString(CultureInfo.InvariantCulture)), new DateTime(1970, 1, 1));
        m_LimitSaleLastBuyTime = CUtils.ConvertTime(CPlayerPrefs.GetString("LimitSaleBuyTime", new DateTime(1970, 1, 1).ToString(CultureInfo.InvariantCulture)), new DateTime(1970, 1, 1));
        m_SubscriptionBeginTime = CUtils.ConvertTime(CPlayerPrefs.GetString("sub_begin_time", new DateTime(1970, 1, 1).ToString(CultureInfo.InvariantCulture)), new DateTime(1970, 1, 1));
        m_ShowNoAdsSale = CPlayerPrefs.GetBool("ShowNoAdsSale", false);
        m_SubscriptionItems = CPlayerPrefs.GetString("SubscriptionItem");
        m_SubscriptionActivityBegainTime = CUtils.ConvertTime(CPlayerPrefs.GetString("sub_a_1", new DateTime(1970, 1, 1).ToString(CultureInfo.InvariantCulture)), new DateTime(1970, 1, 1));
        m_SubscriptionActivityIsStart = CPlayerPrefs.GetBool("sub_a_2", false);
        // Stops at the first old half-price ID whose flag is set; one match is enough to lift the
        // counter.
        for (int i = 0; i < m_OldHalfHours.Length; i++)
        {
            if (CPlayerPrefs.GetBool(m_OldHalfHours[i], false))
            {
                // Any purchase recorded under an old product ID sets the counter to at least 1 and
                // saves it. This runs on every load, so a counter reset to 0 comes back as 1 while
                // that old flag is still set.
                PurchaseHalfHourTimes = Math.Max(m_PurchaseHalfHourTimes, 1);
                break;
            }
        }

        for (int i = 0; i < m_OldOneHours.Length; i++)
        {
            if (CPlayerPrefs.GetBool(m_OldOneHours[i], false))
            {
                // The one-dollar counter is raised to at least 1 in the same way and saved through
                // its property.
                PurchaseOneHourTimes = Math.Max(m_PurchaseOneHourTimes, 1);
                break;
            }
        }
    }

    /// <summary>
    /// Every setter from here on writes to CPlayerPrefs on each assignment, even when the value has
    /// not changed.
    /// </summary>
    public string StoreId
    {
        get { return m_StoreId; }
        set
        {
            m_StoreId = value;
            CPlayerPrefs.SetString("abc_purchase", value);
        }
    }

    public int PromotePopupProgress
    {
        get { return m_PromotePopupProgress; }
        set
        {
            m_PromotePopupProgress = value;
            CPlayerPrefs.SetInt("P_PopupProgress", value);
        }
    }

    public int PromotePopupTimes
    {
        get { return m_PromotePopupTimes; }
        set
        {
            m_PromotePopupTimes = value;
            CPlayerPrefs.SetInt("P_PopupTimes", value);
        }
    }

    public int PromotePopupTimesPerDay
    {
        get { return m_PromotePopupTimesPerDay; }
        set
        {
            m_PromotePopupTimesPerDay = value;
            CPlayerPrefs.SetInt("P_PopupTimesPerDay", value);
        }
    }

    public DateTime LimitSaleLastBuyTime
    {
        get { return m_LimitSaleLastBuyTime; }
        set
        {
            m_LimitSaleLastBuyTime = value;
            CPlayerPrefs.SetString("LimitSaleBuyTime", value.ToString(CultureInfo.InvariantCulture));
        }
    }

    public bool LimitSaleIsActive
    {
        get { return m_LimitSaleIsActive; }
        set
        {
            m_LimitSaleIsActive = value;
            CPlayerPrefs.SetBool("LimitSaleIsActive", value);
        }
    }

    public DateTime LimitSaleActiveTime
    {
        get { return m_LimitSaleActiveTime; }
        set
        {
            m_LimitSaleActiveTime = value;
            CPlayerPrefs.SetString("LimitSaleActiveTime", value.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// The setter replaces the table in memory only; nothing is saved until the next
    /// PurchaserSucceed.
    /// </summary>
    public Dictionary<string, int> PurchasedItems
    {
        get
        {
            if (m_PurchasedItems == null)
            {
                m_PurchasedItems = new Dictionary<string, int>();
            }

            return m_PurchasedItems;
        }
        set { m_PurchasedItems = value; }
    }

    /// <summary>  
    /// 半价商品数量
    /// </summary>  
    public int PurchaseHalfHourTimes
    {
        get { return m_PurchaseHalfHourTimes; }
        set
        {
            m_PurchaseHalfHourTimes = value;
            CPlayerPrefs.SetInt("HalfHoursHalfHint",m_PurchaseHalfHourTimes);
        }
    }

    /// <summary>  
    /// 1美元商品数量
    /// </summary>  
    public int PurchaseOneHourTimes
    {
        get { return m_PurchaseOneHourTimes; }
        set
        {
            m_PurchaseOneHourTimes = value;
            CPlayerPrefs.SetInt("OneHoursHalfHint",m_PurchaseOneHourTimes);
        }
    }

    /// <summary>
    /// Adds one to the product's count, or starts it at 1 the first time. For example, a second
    /// purchase of the same ID stores 2. The whole table is then serialized to "PurchasedItem"
    /// before listeners hear PurchaseRecordChanged.
    /// </summary>
    public void PurchaserSucceed(string productId)
    {
        if (PurchasedItems.ContainsKey(productId))
        {
            int count = PurchasedItems[productId];
            PurchasedItems[productId] = count + 1;
        }
        else
        {
            PurchasedItems.Add(productId, 1);
        }

        CPlayerPrefs.SetString("PurchasedItem", JsonConvert.SerializeObject(PurchasedItems));
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.PurchaseRecordChanged);
        BetaLog.Log.Info("send event PurchaseRecordChanged");
    }

    /// <summary>
    /// Reports only whether a purchase of this ID has been recorded; the count is not checked.
    /// </summary>
    public bool IsPurchaserSucceed(string productId)
    {
        return m_PurchasedItems.ContainsKey(productId);
    }

    public bool ShowNoAdsSale
    {
        get { return m_ShowNoAdsSale; }
        set
        {
            m_ShowNoAdsSale = value;
            CPlayerPrefs.SetBool("ShowNoAdsSale", m_ShowNoAdsSale);
        }
    }

    public DateTime SubscriptionBeginTime
    {
        get { return m_SubscriptionBeginTime; }
        set
        {
            m_SubscriptionBeginTime = value;
            // Written with the invariant culture, as the limit-sale times, so that ConvertTime
            // reads it back on any device locale.
            CPlayerPrefs.SetString("sub_begin_time", value.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Stored as a single string under "SubscriptionItem", with no parsing here.
    /// </summary>
    public string SubscriptionItems
    {
        get { return m_SubscriptionItems; }
        set
        {
            m_SubscriptionItems = value;
            CPlayerPrefs.SetString("SubscriptionItem", value);
        }
    }

    public DateTime SubscriptionActivityBegainTime
    {
        get { return m_SubscriptionActivityBegainTime; }
        set
        {
            m_SubscriptionActivityBegainTime = value;
            CPlayerPrefs.SetString("sub_a_1", value.ToString(CultureInfo.InvariantCulture));
        }
    }

    public bool SubscriptionActivityIsStart
    {
        get { return m_SubscriptionActivityIsStart; }
        set
        {
            m_SubscriptionActivityIsStart = value;
            CPlayerPrefs.SetBool("sub_a_2", value);
        }
    }

    /// <summary>
    /// Not persisted, so each run starts at the enum's zero value, e_shop, until something assigns
    /// it.
    /// </summary>
    public SubscriptionDialogOpenStype SubDialogOpenStyle
    {
        get; set;
    }
}
