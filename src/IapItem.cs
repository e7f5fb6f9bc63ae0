using UnityEngine.Purchasing;

/// <summary>
/// 一个商品：商业化配置里的一行，加上商店初始化后的运行时状态。数字以字符串保存，piggybankfreecd 除外
/// </summary>
public class IapItem
{
    public string productId;

    /// <summary>
    /// Unity IAP 的 ProductType：0 消耗品，1 非消耗品，2 订阅
    /// </summary>
    public string productType;

    /// <summary>
    /// IapType 的值
    /// </summary>
    public string iapType;

    public string productCoins;

    /// <summary>
    /// 美元价格，商店没给本地价格时显示
    /// </summary>
    public string productDollarPrice;

    public string percentMore;

    /// <summary>
    /// 非 0 表示购买后去广告
    /// </summary>
    public string isNoAds = "0";
    public string isBestIap = "0";
    public string isPopularIap = "0";
    public string isFestivalSale = "0";

    /// <summary>
    /// 促销弹板序号，对应 IapStore.iapPopupOrder 里的数字
    /// </summary>
    public string popupNumber;

    /// <summary>
    /// 限时促销：买过这些商品（逗号分隔）的玩家看到这一项；空的是默认项
    /// </summary>
    public string purchasedItems;

    /// <summary>
    /// 订阅行的时间窗口
    /// </summary>
    public string startTime;
    public string endTime;

    /// <summary>
    /// 订阅：首次赠送的提示数和周期（天）
    /// </summary>
    public string productSpecificHint;
    public string productMultiHint;
    public string SubscriptionPeriod;

    /// <summary>
    /// 小猪罐：购买倍数，显示"更多"的最低存款，存满的金币数，每次免费领取的冷却秒数
    /// </summary>
    public string piggybankmultiple;
    public string piggybankadjustcoins;
    public string piggybanklimitcoins;
    public long[] piggybankfreecd;

    /// <summary>
    /// 商店给的本地价格，商店初始化前为 null
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public string productPrice;

    [Newtonsoft.Json.JsonIgnore]
    public Product product;

    [Newtonsoft.Json.JsonIgnore]
    public bool isPurchaserSucceed;
}
