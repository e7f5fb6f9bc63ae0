/*
 * Sets up a sale or promotion product card with its coin and percent texts, its hint markers and
 * its remove-ads markers. A successful purchase also advances the promotion popup progress when
 * the bought product is the next promoted item. Click reports are sent only for cards whose
 * isShopItem flag is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopSaleItem : ShopBaseItem
{
    public Text textCoins;
    public Text textPercentMore;
    public GameObject[] freeHintObjects;
    public GameObject[] removeAdsObjects;

    public bool isShopItem = false;

    protected override void Initialize()
    {
        base.Initialize();
        // Either text may be left unassigned; only the ones that are assigned get filled.
        if (textCoins != null)
        {
            textCoins.text = iapItem.productCoins;
        }

        if (textPercentMore != null)
        {
            textPercentMore.text = iapItem.percentMore;
        }

        // iapType holds a numeric string; int.Parse throws on anything else.
        IapType iapType = (IapType)int.Parse(iapItem.iapType);
        if (iapType == IapType.e_Promotion_FreeHint || iapType == IapType.e_Promotion_HalfHint)
        {
            SetHintObjectActive(true);
        }
        else
        {
            SetHintObjectActive(false);
        }

        // The remove-ads markers are shown only when isRemoveAds is false.
        SetRemoveAdsObjectActive(!isRemoveAds);
    }


    void SetHintObjectActive(bool active)
    {
        for (int i = 0; i < freeHintObjects.Length; i++)
        {
            freeHintObjects[i].SetActive(active);
        }
    }

    void SetRemoveAdsObjectActive(bool active)
    {
        for (int i = 0; i < removeAdsObjects.Length; i++)
        {
            removeAdsObjects[i].SetActive(active);
        }
    }
    protected override void OnPurchaseSucceed(IapItem item)
    {
        base.OnPurchaseSucceed(item);
        var shopconfig = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
        var nextItem = PromoteController.Instance.GetNextPromoteItemType(shopconfig);
        // Matching is by product id, and nothing happens when there is no next promoted item.
        if (nextItem != null && item.productId.Equals(nextItem.productId))
        {
            PromoteController.Instance.AddPopupProgress();
        }
    }

    protected override void ReportData()
    {
        if (isShopItem) return;
        string configName = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.GetCurrentUserConfig().ConfigName;
        ReportDataManager.PromotionShopItemButtonClick(configName,
            AppFacade.Instance.GetDataManager().ShopData.StoreId, iapItem);


    }
}
