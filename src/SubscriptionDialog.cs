/*
 * Fills a subscription offer from the dialog data's IAP item, using the text already in each field
 * as a format template for the period and price. It then reports the popup with the current level,
 * player tag, store id and product id.
 */
using UnityEngine;
using UnityEngine.UI;


public class SubscriptionDialog : PromoteDialog
{
    public Text TextDescription;
    public Text TextPrivilege;
    public Text TextSpecificHint;
    public Text TextMutiHint;

    public GameObject[] HideObjects;
    protected override void Init()
    {
        base.Init();
        // The store's price string is preferred; when it is null the dollar price gets a $ prefix,
        // so 4.99 shows as $4.99.
        string iapPriceString = dialogData.iapitem.productPrice == null ? string.Format("${0}", dialogData.iapitem.productDollarPrice) : dialogData.iapitem.productPrice;
        // The field's own text serves as the format template and is overwritten by the result.
        TextPrivilege.text = string.Format(TextPrivilege.text, dialogData.iapitem.SubscriptionPeriod);
        TextSpecificHint.text = dialogData.iapitem.productSpecificHint;
        TextMutiHint.text = dialogData.iapitem.productMultiHint;
        TextDescription.text = string.Format(TextDescription.text, iapPriceString);

        // After a successful purchase, every listed object is hidden.
        if (dialogData.iapitem.isPurchaserSucceed)
        {
            for (int i = 0; i< HideObjects.Length; i++)
            {
                HideObjects[i].SetActive(false);
            }
        }

        int levelNum = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel ;
        string playerTag = AppFacade.Instance.GetDataManager().BusinessData.PlayerTag;

        string storeId = AppFacade.Instance.GetDataManager().ShopData.StoreId;

        ReportDataManager.SubscriptionPopup(levelNum.ToString(), playerTag, storeId, dialogData.iapitem.productId);
    }

    public void ShowSubscriptionPrivilegeDialog()
    {
        DialogController.instance.ShowDialog(DialogType.SubscriptionPrivilegeDialog, DialogShow.STACK);
    }
}
