/*
 * Subscription product card that also sends a success report after the base purchase handling. The
 * report includes the dialog open style that the opener stored in ShopData.SubDialogOpenStyle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopSubscriptionItem : ShopSaleItem
{
    protected override void OnPurchaseSucceed(IapItem item)
    {
        base.OnPurchaseSucceed(item);
        int level = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel;
        string playerTag = AppFacade.Instance.GetDataManager().BusinessData.PlayerTag;
        string shopid = AppFacade.Instance.GetDataManager().ShopData.StoreId;
        string subOpenStyle = AppFacade.Instance.GetDataManager().ShopData.SubDialogOpenStyle.ToString();
        ReportDataManager.SubscriptionSuccess(subOpenStyle, level.ToString(), playerTag, shopid,
            iapItem.productId);
    }
}
