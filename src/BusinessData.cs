/*
 * Holds the monetization state: the live config, the player's segment tag, the hint multiplier,
 * the store country code and the last payment details. Initilize must run before use; it creates
 * an empty UserConfigData and loads every other value from CPlayerPrefs, and each setter writes
 * its new value straight back under the same key. The tag is derived from spend:
 * PlayerCostAllMoneyNums adds up ShopData's purchase counts times the configured dollar prices,
 * and TaggingPlayer or ReTaggingPlayerOwingtoPay turn any positive total into user_pay. A change
 * of PlayerTag fans out to PlayerTagChangedEvent listeners, the global PlayTagChange event and the
 * report manager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 商业化数据：当前配置、玩家分层标签、付费记录
/// </summary>
public class BusinessData : IData
{
    /// <summary>
    /// 玩家标签改变时通知（参数是新标签）
    /// </summary>
    public static event Action<string> PlayerTagChangedEvent;

    private string m_PlayerTag;
    private string m_FirstTag;
    private int m_HintDouble;
    private int m_PlayerClickItemTimes;
    private int m_VersionId;
    private string m_CountryCode;
    private string m_TheLastPayProductID;
    private DateTime m_PreviousPayMoneyTime;

    public void Initilize()
    {
        // A fresh UserConfigData replaces any earlier one each time Initilize runs.
        ConfigData = new UserConfigData();
        // A player with no saved tag starts as user_free; FirstTag and the other strings below
        // fall back to an empty string.
        m_PlayerTag = CPlayerPrefs.GetString("PlayerTag", PlayerTagEnum.user_free.ToString());
        m_FirstTag = CPlayerPrefs.GetString("FirstTag");
        // HintDouble defaults to 1, while the click counter and VersionId default to 0.
        m_HintDouble = CPlayerPrefs.GetInt("HintDouble", 1);
        m_PlayerClickItemTimes = CPlayerPrefs.GetInt("PlayerClickItemTimes");
        m_VersionId = CPlayerPrefs.GetInt("BusinessVersionId");
        m_CountryCode = CPlayerPrefs.GetString("CountryCode");
        m_TheLastPayProductID = CPlayerPrefs.GetString("LastPayProductID");
        // Until a first reset the promotion rotation counts days from this launch.
        m_PreviousPayMoneyTime = CUtils.ConvertTime(CPlayerPrefs.GetString("PreviousPayMoneyTime"), DateTime.Now);
    }

    /// <summary>
    /// 商业化配置，启动时由 BusinessConfigManager 填入
    /// </summary>
    public UserConfigData ConfigData { get; private set; }

    /// <summary>
    /// 玩家分层标签（PlayerTagEnum 的名字）。改变时保存，并通知广告、促销和上报
    /// </summary>
    public string PlayerTag
    {
        get { return m_PlayerTag; }
        set
        {
            // Assigning the current tag again returns early, so nothing is saved, raised or
            // reported twice.
            if (m_PlayerTag == value)
            {
                return;
            }
            m_PlayerTag = value;
            // The field and the save are updated before any notification, so listeners that read
            // PlayerTag or the stored value already see the new name.
            CPlayerPrefs.SetString("PlayerTag", value);
            if (PlayerTagChangedEvent != null)
            {
                PlayerTagChangedEvent(value);
            }
            // The global event and the report run on every change, whether or not anything
            // subscribed to PlayerTagChangedEvent.
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.PlayTagChange);
            ReportDataManager.TaggingPlayerPerTagChange();
        }
    }

    /// <summary>
    /// 第一次拿到归因数据时的标签
    /// </summary>
    public string FirstTag
    {
        get { return m_FirstTag; }
        set
        {
            m_FirstTag = value;
            CPlayerPrefs.SetString("FirstTag", value);
        }
    }

    /// <summary>
    /// 按付费情况给玩家打标签
    /// </summary>
    public void TaggingPlayer()
    {
        // Overwrites whatever tag is set, including one synced from elsewhere: a total of 0.01
        // gives user_pay and a total of 0 gives user_free.
        PlayerTag = PlayerCostAllMoneyNums > 0 ? PlayerTagEnum.user_pay.ToString() : PlayerTagEnum.user_free.ToString();
    }

    /// <summary>
    /// 同步下来的标签之后，付过费的玩家仍标为付费
    /// </summary>
    public void ReTaggingPlayerOwingtoPay()
    {
        // Unlike TaggingPlayer, a player with no spend keeps the current tag.
        if (PlayerCostAllMoneyNums > 0)
        {
            PlayerTag = PlayerTagEnum.user_pay.ToString();
        }
    }

    /// <summary>
    /// 提示价格倍率（渠道 "doubleN"）
    /// </summary>
    public int HintDouble
    {
        get { return m_HintDouble; }
        set
        {
            m_HintDouble = value;
            CPlayerPrefs.SetInt("HintDouble", value);
        }
    }

    public int PlayerClickItemTimes
    {
        get { return m_PlayerClickItemTimes; }
        set
        {
            m_PlayerClickItemTimes = value;
            CPlayerPrefs.SetInt("PlayerClickItemTimes", value);
        }
    }

    /// <summary>
    /// 已缓存在线配置对应的包版本，包更新后清掉缓存
    /// </summary>
    public int VersionId
    {
        get { return m_VersionId; }
        set
        {
            m_VersionId = value;
            CPlayerPrefs.SetInt("BusinessVersionId", value);
        }
    }

    /// <summary>
    /// 商店的货币代码
    /// </summary>
    public string CountryCode
    {
        get { return m_CountryCode; }
        set
        {
            m_CountryCode = value;
            CPlayerPrefs.SetString("CountryCode", value);
        }
    }

    public string theLastPayProductID
    {
        get { return m_TheLastPayProductID; }
        set
        {
            m_TheLastPayProductID = value;
            CPlayerPrefs.SetString("LastPayProductID", value);
        }
    }

    /// <summary>
    /// 促销轮换计时的起点（上次付费或上次重置）
    /// </summary>
    public DateTime PreviousPayMoneyTime
    {
        get { return m_PreviousPayMoneyTime; }
        set
        {
            m_PreviousPayMoneyTime = value;
            // Written with the invariant culture because ConvertTime parses with the same culture,
            // so the value reads back the same whatever the device locale.
            CPlayerPrefs.SetString("PreviousPayMoneyTime", value.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// 最近两次付费相隔的天数；这个版本不记录，为 0
    /// </summary>
    public int PlayerDistanceInTwoPay { get; set; }

    /// <summary>
    /// 累计付费（美元）：购买记录乘配置价格
    /// </summary>
    public float PlayerCostAllMoneyNums
    {
        get
        {
            float money = 0;
            // Recomputed on every read from ShopData's product id to count map; for example, 3
            // purchases of a product priced 1.99 plus 1 purchase of an id missing from the config
            // give 5.97.
            foreach (KeyValuePair<string, int> purchased in AppFacade.Instance.GetDataManager().ShopData.PurchasedItems)
            {
                money += GetPrice(purchased.Key) * purchased.Value;
            }
            return money;
        }
    }

    /// <summary>
    /// 商品的美元价格，配置里没有时为 0
    /// </summary>
    public float GetPrice(string productId)
    {
        float price = 0;
        List<IapItem> items;
        // Only the first IapItem listed for the id is read.
        if (ConfigData.GetAllIapItems().TryGetValue(productId, out items))
        {
            // An unparsable price string leaves price at 0, since TryParse sets its output to 0 on
            // failure; the invariant culture makes "4.99" parse the same on every device locale.
            float.TryParse(items[0].productDollarPrice, NumberStyles.Float, CultureInfo.InvariantCulture, out price);
        }
        return price;
    }
}
