using UnityEngine.UI;

/// <summary>
/// A shop row that sells a subscription: its button opens the subscription dialog, where the
/// purchase is made, instead of buying at once.
/// </summary>
public class ShopSubscriptionOpenDialog : ShopBaseItem
{
    protected override void Start()
    {
        Initialize();
        GetComponentInChildren<Button>().onClick.AddListener(ShowDialog);
    }

    protected override void OnDestroy()
    {
        GetComponentInChildren<Button>().onClick.RemoveListener(ShowDialog);
    }

    /// <summary>
    /// Reports the click and opens the subscription dialog, attributing a later subscription to the
    /// shop. productCoins must parse as an int.
    /// </summary>
    protected virtual void ShowDialog()
    {
        int level = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel;
        string playerTag = AppFacade.Instance.GetDataManager().BusinessData.PlayerTag;
        string storeid = AppFacade.Instance.GetDataManager().ShopData.StoreId;
        ReportDataManager.SubscriptionStoreOnClick(level.ToString(), playerTag, storeid, iapItem.productId);
        AppFacade.Instance.GetDataManager().ShopData.SubDialogOpenStyle = PurchaseData.SubscriptionDialogOpenStype.e_shop;
        DialogController.instance.ShowDialog(DialogType.SubscriptionDialog, DialogShow.REPLACE_CURRENT, new DialogData(int.Parse(iapItem.productCoins), iapItem));
    }
}
