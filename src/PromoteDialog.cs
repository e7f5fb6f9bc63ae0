using System;

/// <summary>
/// Base of the promotion dialogs (normal, no-ads, half-hint and free-hint offers, subscription,
/// limited sale): one promotionItem row sells the offer that dialogData.iapitem names.
/// </summary>
public class PromoteDialog : ShopBaseDialog
{
    public ShopBaseItem promotionItem;

    protected override void Init()
    {
        promotionItem.iapItem = dialogData.iapitem;
        // A nonzero isNoAds means the offer removes ads; isRemoveAds is true when there is nothing
        // more to remove.
        promotionItem.isRemoveAds = AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd || !Convert.ToBoolean(Convert.ToInt32(dialogData.iapitem.isNoAds));
        promotionItem.dialog = this;
    }
}
