/// <summary>
/// 商品类型；配置里的 iapType 是这些值的数字字符串
/// </summary>
public enum IapType
{
    e_Normal = 0,
    e_NoAds = 1,
    e_Promotion = 2,
    e_Promotion_NoAds = 3,
    e_Promotion_HalfHint = 4,
    e_Promotion_FreeHint = 5,
    /// <summary>
    /// Once the player is subscribed, subscription rows are skipped by the sale count and by the
    /// promote lookups.
    /// </summary>
    e_Subscription = 6,
    e_LimitSale = 7,
    e_PiggyBank = 8,
}
