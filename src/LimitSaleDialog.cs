/*
 * Limited-time offer built on PromoteDialog. Init picks the IAP item to show and marks whether the
 * offer counts as removing ads. A LimitSaleEnd event closes the dialog.
 */
using System;
using BaseFramework;
using UnityEngine;
using UnityEngine.UI;

public class LimitSaleDialog : PromoteDialog {

    public ShopClockText clockText;

    // Use this for initialization
    protected override void Start () {
        base.Start ();

        // Added in Start and removed in OnDestroy, so a destroyed dialog no longer reacts to the
        // event.
        EventUtil.EventDispatcher.AddEventListener (GlobalEvents.LimitSaleEnd, OnLimitSaleEnd);
    }

    protected override void OnDestroy () {
        base.OnDestroy ();
        EventUtil.EventDispatcher.RemoveEventListener (GlobalEvents.LimitSaleEnd, OnLimitSaleEnd);
    }

    protected override void Init () {
        bool isRemoveAd = AppFacade.Instance.GetDataManager ().PlayerData.IsRemoveAd;
        string storeId = AppFacade.Instance.GetDataManager ().ShopData.StoreId;
        IapStore iapStore = AppFacade.Instance.GetDataManager ().BusinessData.ConfigData.IapStore;

        // A player who has bought before gets the offer that contains their highest-priced
        // purchase, or the default offer if none does. Other players get the default offer.
        if (AppFacade.Instance.GetDataManager ().PlayerData.IsBuy) {
            IapItem iapItem = AppFacade.Instance.GetDataManager ().GetMaxPriceIapItem ();
            if (iapItem == null) {
                // Returning here leaves promotionItem unchanged.
                return;
            }

            IapItem limitedOfferItem = iapStore.GetIapItemContainsPurchasedItem (storeId, iapItem.productId);
            if (limitedOfferItem == null) {
                promotionItem.iapItem = iapStore.GetDefaultLimitedOfferIapItem (storeId);
            } else {
                promotionItem.iapItem = limitedOfferItem;
            }
        } else {
            promotionItem.iapItem = iapStore.GetDefaultLimitedOfferIapItem (storeId);
        }

        // True when the player already removed ads or the chosen item is not a no-ads item.
        int adTag = Convert.ToInt32 (promotionItem.iapItem.isNoAds);
        promotionItem.isRemoveAds = isRemoveAd || !(Convert.ToBoolean (adTag));
        promotionItem.dialog = this;
    }

    void OnLimitSaleEnd () {
        Close ();
    }
}
