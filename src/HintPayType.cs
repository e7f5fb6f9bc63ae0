/// <summary>
/// 提示的支付方式（用于上报）：金币、半价、免费次数、原价
/// </summary>
public enum HintPayType
{
    COSTCOINS,
    SALE,
    FREE,
    NORMAL
}
