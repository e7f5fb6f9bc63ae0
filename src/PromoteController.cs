/*
 * Decides when to pop up paid promotion and limited-time sale dialogs, and keeps the rotation
 * through them. A configured comma-separated popup order is walked from a stored progress index.
 * Each shown dialog counts toward moving that index on, and so do day gaps and sale expiry; all of
 * this state lives in the data manager's shop, player and business data. The Login scene resumes
 * the sale clock and the subscription hint timer once, and each PlayScene load tries a promotion
 * and may unlock the piggy bank. A per-second coroutine counts down an active limited sale and
 * then ends it.
 */
using BetaLog;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EventUtil;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PromoteController : MonoBehaviour {
    /// <summary>
    /// The first instance to wake becomes Instance; later ones leave it unchanged.
    /// </summary>
    public static PromoteController Instance = null;
    
    /// <summary>
    /// Called once a second with the sale's remaining seconds while the countdown runs.
    /// </summary>
    public Action<int> onClockProgress;
    public int limitSaleRemainingTime = 0;

    /// <summary>
    /// Makes the Login-scene setup run only once for this component, however often that scene loads
    /// again.
    /// </summary>
    private bool isShow = false;

    private void Awake() {
        if (Instance == null) {
            Instance = this;
        }
    }

    private void OnEnable() {
        EventDispatcher.AddEventListener(GlobalEvents.PlayTagChange, OnPlayerTagChanged);
        EventDispatcher.AddEventListener(GlobalEvents.SubscriptionBeginTimer, OnSubscriptionTimerBegin);
    }

    private void OnDisable() {
        EventDispatcher.RemoveEventListener(GlobalEvents.PlayTagChange, OnPlayerTagChanged);
        EventDispatcher.RemoveEventListener(GlobalEvents.SubscriptionBeginTimer, OnSubscriptionTimerBegin);
    }

    public void OnLevelFinishedLoading(Scene scene, LoadSceneMode loadSceneMode) {
        if (!isShow && scene.name.Equals("Login")) {
            isShow = true;
            OnPurchaseInitSuccessful();
            BeginSubscriptionTimer();
        }
        if (scene.name.Equals("PlayScene")) {
            ShowPromoteDialog();
            int currentLevel = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel;
            // The piggy bank opens only once. From absolute level 13, while its level is still 0,
            // IsActive is set before the dialog is stacked, so later PlayScene loads skip this
            // block.
            if (!AppFacade.Instance.GetDataManager().PiggyBankData.IsActive
                && currentLevel >= 13 && AppFacade.Instance.GetDataManager().PiggyBankData.Level == 0) {
                AppFacade.Instance.GetDataManager().PiggyBankData.IsActive = true;
                DialogController.instance.ShowDialog(DialogType.ShopPiggyBankDialog, DialogShow.STACK, null);
            }
        }
    }

    void OnPlayerTagChanged() {
        StartCoroutine(PlayerTagChanged());
    }

    void OnSubscriptionTimerBegin() {
        // Six hours (21600 s) after the subscription timer begins, one multi-hint is granted. The
        // count of 1 is what BeginSubscriptionTimer checks so it does not grant again.
        TimersManager.SetTimer((object)this, 21600f, delegate {
            AppFacade.Instance.GetDataManager().SkillData.AddMultiHintCount(1);
            AppFacade.Instance.GetDataManager().SkillData.SubscriptionMultiHintCount = 1;
        });
    }

    IEnumerator PlayerTagChanged() {
        yield return new WaitForFixedUpdate();
        AppFacade.Instance.GetDataManager().ShopData.PromotePopupTimes = 0;
        AppFacade.Instance.GetDataManager().ShopData.PromotePopupProgress = 0;
        AppFacade.Instance.GetDataManager().ShopData.LimitSaleIsActive = false;
        // A 1970 activation time makes the elapsed hours far exceed the exist plus gap time.
        // LimitSaleIsTimeOut is then true, so the sale slot is eligible again right away.
        AppFacade.Instance.GetDataManager().ShopData.LimitSaleActiveTime = new DateTime(1970, 1, 1);
        // Restarts the day count that OnPurchaseInitSuccessful uses to move the rotation on.
        AppFacade.Instance.GetDataManager().BusinessData.PreviousPayMoneyTime = DateTime.Now;
        EventDispatcher.TriggerEvent(GlobalEvents.LimitSaleTagChange);
    }

    void OnPurchaseInitSuccessful() {
        if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData == null) {
            return;
        }
        if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData.GetCurrentUserConfig() == null) {
            return;
        }
        var iapStore = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
        // Counts whole days, truncated. For example, 2 days 23 hours gives 2, so with
        // SpecialOfferChangeAfterDays of 3 the rotation waits another day.
        int previousTime = (DateTime.Now - AppFacade.Instance.GetDataManager().BusinessData.PreviousPayMoneyTime).Days;
        if (iapStore != null && iapStore.SpecialOfferChangeAfterDays != null) {
            // A sale still active from an earlier session resumes its countdown instead of
            // advancing the rotation.
            if (AppFacade.Instance.GetDataManager().ShopData.LimitSaleIsActive) {
                StartUpdateLimitSaleClock();
            } else if (previousTime >= Convert.ToInt32(iapStore.SpecialOfferChangeAfterDays)) {
                AddPopupProgress();
                AppFacade.Instance.GetDataManager().BusinessData.PreviousPayMoneyTime = DateTime.Now;
            }
            // Raised whenever the store config and its change-after-days setting exist, whichever
            // branch above ran.
            EventDispatcher.TriggerEvent(GlobalEvents.ShowPromoteDialog);
        }
    }

    /// <summary>
    /// Returns true when a promotion or limited-sale case is taken; the limited-sale case returns
    /// true even when no dialog shows. Normal, NoAds, unknown types, missing config and any thrown
    /// exception (which is logged) give false.
    /// </summary>
    public bool ShowPromoteDialog() {
        try {
            if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData == null) {
                return false;
            }
            if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData.GetCurrentUserConfig() == null) {
                return false;
            }
            var iapStore = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
            if (iapStore == null) {
                return false;
            }
            if (!IsPopupPromote(iapStore)) {
                return false;
            }
            //获取下一个要弹出的促销包类型
            var item = GetNextPromoteItemType(iapStore);
            if (item == null) {
                return false;
            }
            var iapType = int.Parse(item.iapType);
            switch ((IapType)iapType) {
                case IapType.e_Normal: {
                        break;
                    }
                case IapType.e_NoAds: {
                        break;
                    }
                case IapType.e_Promotion: {
                        ShowPromoteDialog(DialogType.PromotionNormal, item);
                        return true;
                    }
                case IapType.e_Promotion_NoAds: {
                        ShowPromoteDialog(DialogType.PromotionNoAds, item);
                        return true;
                    }
                case IapType.e_Promotion_HalfHint: {
                        ShowPromoteDialog(DialogType.PromotionHalfHint, item);
                        return true;
                    }
                case IapType.e_Promotion_FreeHint: {
                        ShowPromoteDialog(DialogType.PromotionFreeHint, item);
                        return true;
                    }
                case IapType.e_Subscription: {
                        AppFacade.Instance.GetDataManager().ShopData.SubDialogOpenStyle = PurchaseData.SubscriptionDialogOpenStype.e_promotion;
                        ShowPromoteDialog(DialogType.SubscriptionDialog, item);
                        return true;
                    }
                case IapType.e_LimitSale: {
                        var spawnTime = (DateTime.Now - AppFacade.Instance.GetDataManager().ShopData.LimitSaleActiveTime);
                        if (AppFacade.Instance.GetDataManager().ShopData.LimitSaleIsActive) {
                            // An active sale past its existence time is closed here and the
                            // rotation is moved on, with no dialog this time.
                            if (spawnTime.TotalHours > Convert.ToInt32(iapStore.LimitedOfferExistTime)) {
                                AppFacade.Instance.GetDataManager().ShopData.LimitSaleIsActive = false;
                                AddPopupProgress();
                            } else {
                                ShowLimitSaleDialog(item);
                            }
                        } else {
                            // An inactive sale shows again only once the gap after expiry has
                            // passed. For example, exist 24 and gap 48 hours with activation 80
                            // hours ago gives 80 - 24 = 56 > 48, so it shows.
                            if (spawnTime.TotalHours - Convert.ToInt32(iapStore.LimitedOfferExistTime) > Convert.ToInt32(iapStore.LimitedOfferGapTime)) {
                                ShowLimitSaleDialog(item);
                            }
                        }
                        return true;
                    }
                default: {
                        break;
                    }
            }
        }catch (Exception ex) {
            Log.Exception(ex);
        }
        return false;
    }

    /// <summary>
    /// Offers the gift dialog at least one whole day after PurchaseHintHalfTime, and only when the
    /// one-hour or half-hour purchase count is above zero.
    /// </summary>
    public void ShowClaimFreeHintDialog() {
        if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData == null) {
            return;
        }
        if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData.GetCurrentUserConfig() == null) {
            return;
        }
        UserConfigData userConfigData = AppFacade.Instance.GetDataManager().BusinessData.ConfigData;
        if (userConfigData == null) {
            return;
        }
        if (userConfigData.IapStore == null) {
            return;
        }
        // Truncated to whole days, so 23 hours gives 0 and nothing shows.
        int timeSpan = (int)(DateTime.Now.Subtract(AppFacade.Instance.GetDataManager().SkillData.PurchaseHintHalfTime)).TotalDays;
        if (timeSpan >= 1) {
            if (AppFacade.Instance.GetDataManager().ShopData.PurchaseOneHourTimes > 0 || AppFacade.Instance.GetDataManager().ShopData.PurchaseHalfHourTimes > 0) {
                DialogController.instance.ShowDialog(DialogType.SpecialOfferGift);
            }
        }
    }

    private void ShowPromoteDialog(DialogType dialogType, IapItem item) {
        var iapStore = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
        DialogController.instance.ShowDialog(dialogType, DialogShow.STACK, new DialogData(int.Parse(item.productCoins), item));
        // PromotePopupTimes counts shows of the current rotation entry and is reset by
        // AddPopupProgress. PromotePopupTimesPerDay feeds the daily cap in IsPopupPromote.
        AppFacade.Instance.GetDataManager().ShopData.PromotePopupTimes++;
        AppFacade.Instance.GetDataManager().ShopData.PromotePopupTimesPerDay++;
        // For example, with SpecialOfferChangePopupTimes of 3, the third show of this entry
        // advances the rotation and zeroes the count.
        if (AppFacade.Instance.GetDataManager().ShopData.PromotePopupTimes >= Convert.ToInt32(iapStore.SpecialOfferChangePopupTimes)) {
            AddPopupProgress();
        }
        ReportDataManager.Specialofferpopup(iapStore.iapCampaign, AppFacade.Instance.GetDataManager().ShopData.StoreId, item);
    }

    /// <summary>
    /// Counts toward the same daily cap but never advances the rotation by show count. The rotation
    /// moves on when the sale expires, either in the countdown or in ShowPromoteDialog.
    /// </summary>
    private void ShowLimitSaleDialog(IapItem item) {
        var iapStore = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
        DialogController.instance.ShowDialog(DialogType.LimitSale, DialogShow.REPLACE_CURRENT);
        AppFacade.Instance.GetDataManager().ShopData.PromotePopupTimes++;
        AppFacade.Instance.GetDataManager().ShopData.PromotePopupTimesPerDay++;
        // Only the first show of a sale stamps its start time and starts the countdown; repeat
        // shows keep the original time.
        if (!AppFacade.Instance.GetDataManager().ShopData.LimitSaleIsActive) {
            AppFacade.Instance.GetDataManager().ShopData.LimitSaleIsActive = true;
            AppFacade.Instance.GetDataManager().ShopData.LimitSaleActiveTime = DateTime.Now;
            StartUpdateLimitSaleClock();
            EventDispatcher.TriggerEvent(GlobalEvents.LimitSaleStart);
        }
        ReportDataManager.Specialofferpopup(iapStore.iapCampaign, AppFacade.Instance.GetDataManager().ShopData.StoreId, item);
    }

    /// <summary>
    /// Zeroes the per-entry show count and steps the rotation index by one. The index is not
    /// bounded here, because GetNextPromoteItemType wraps it by modulo.
    /// </summary>
    public void AddPopupProgress() {
        AppFacade.Instance.GetDataManager().ShopData.PromotePopupTimes = 0;
        AppFacade.Instance.GetDataManager().ShopData.PromotePopupProgress += 1;
        if (ConsoleManager._instacne.UseTestURL) {
            Toast.instance.ShowMessage("弹版进度+1.", 1.5f, ToastPositionEnum.low);
        }
    }

    /**
    * 是否弹出促销礼包
    **/
    private bool IsPopupPromote(IapStore iapStore) {
        // The checks run in order and the first match decides. Being below the begin level or at
        // the daily cap means no popup, even when a later trigger would match.
        if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel < Convert.ToInt32(iapStore.SpecialOfferPopupBeginLevel)) {
            return false;
        }
        if (AppFacade.Instance.GetDataManager().ShopData.PromotePopupTimesPerDay >= Convert.ToInt32(iapStore.SpecialOfferPopupMaxTime)) {
            return false;
        }
        if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel == Convert.ToInt32(iapStore.SpecialOfferPopupBeginLevel)) {
            return true;
        }
        if (AppFacade.Instance.GetDataManager().PlayerData.CompleteLevelPerDay == Convert.ToInt32(iapStore.SpecialOfferPopupDailyLevel)) {
            return true;
        }
        // A SpecialOfferPopupCompleteLevel of 0 throws DivideByZeroException here.
        // ShowPromoteDialog's catch logs it and returns false.
        if (AppFacade.Instance.GetDataManager().PlayerData.CompleteLevelPerDay != 0 && AppFacade.Instance.GetDataManager().PlayerData.CompleteLevelPerDay % Convert.ToInt32(iapStore.SpecialOfferPopupCompleteLevel) == 0) {
            return true;
        }
        if (AppFacade.Instance.GetDataManager().PlayerData.WordWrongTimes == Convert.ToInt32(iapStore.SpecialOfferPopupWrongTime)) {
            return true;
        }
        // The login-day trigger fires once, because IsPopupSpecialOffer is set when it does.
        if (!AppFacade.Instance.GetDataManager().PlayerData.IsPopupSpecialOffer && AppFacade.Instance.GetDataManager().PlayerData.LoginDays != 0 && AppFacade.Instance.GetDataManager().PlayerData.LoginDays % Convert.ToInt32(iapStore.SpecialOfferPopupGapDay) == 0) {
            AppFacade.Instance.GetDataManager().PlayerData.IsPopupSpecialOffer = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans the order list once, starting at the stored progress and wrapping, and returns the
    /// first entry that yields an item. Returns null when no entry does, or when the list is empty
    /// and the loop never runs. For example, order "3,-1,5" with progress 4 visits indexes 1, 2, 0.
    /// </summary>
    public IapItem GetNextPromoteItemType(IapStore iapStore) {
        bool IsUserSubscription = AppFacade.Instance.GetDataManager().PlayerData.IsSubscription;
        string storeID = AppFacade.Instance.GetDataManager().ShopData.StoreId;
        var iapSortSetting = iapStore.iapPopupOrder;
        int lastPopupPos = AppFacade.Instance.GetDataManager().ShopData.PromotePopupProgress;
        List<int> iapSortSettingList = XUtils.BuildListFromString<int>(iapSortSetting,',');
        for (int i = lastPopupPos; i < iapSortSettingList.Count + lastPopupPos; i++) {
            var index = i % iapSortSettingList.Count;
            int iapPopupNumber = iapSortSettingList[index];
            // -1 marks the limited-sale slot. It is skipped while no sale is active and the gap
            // since the last sale has not passed.
            if (iapPopupNumber == -1) {
                if (!AppFacade.Instance.GetDataManager().ShopData.LimitSaleIsActive && !LimitSaleIsTimeOut()) {
                    continue;
                }
                //等级限购配合新手送礼包显示,如果没购买过新手送礼包,则显示送礼包
                if (AppFacade.Instance.GetDataManager().PlayerData.IsBuy) {
                    // For a buyer, the limited offer is looked up from the item GetMaxPriceIapItem
                    // returns. If that item is null, the whole method returns null without trying
                    // later entries. If no offer matches, it falls through to the default below.
                    IapItem maxPriceIapItem = AppFacade.Instance.GetDataManager().GetMaxPriceIapItem();//强制弹出低价礼包 用最高价的商品算
                    if (maxPriceIapItem == null) {
                        return null;
                    }
                    IapItem limitedOfferItem = iapStore.GetIapItemContainsPurchasedItem(storeID, maxPriceIapItem.productId);
                    if (limitedOfferItem != null) {
                        return limitedOfferItem;
                    }
                }
                IapItem defaultItem = iapStore.GetDefaultLimitedOfferIapItem(storeID);
                return defaultItem;
            }else {
                //根据广告有无获得item
                IapItem promoteItem = null;
                if (AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd) {
                    promoteItem = iapStore.GetPromoteItemsById(storeID, iapPopupNumber.ToString(), IsUserSubscription);
                } else {
                    promoteItem = iapStore.GetPromoteNoAttatchItemsById(storeID, iapPopupNumber.ToString(), IsUserSubscription);
                }
                if (promoteItem != null) {
                    // Adding index minus start sets the stored progress to exactly index. Start 4
                    // found at index 2 stores 2; start 0 found at index 1 stores 1 and shows the
                    // test toast. A return from the limit-sale slot leaves progress untouched.
                    int progress = index - lastPopupPos;
                    AppFacade.Instance.GetDataManager().ShopData.PromotePopupProgress += progress;
                    if (progress > 0 && ConsoleManager._instacne.UseTestURL) {
                        Toast.instance.ShowMessage("弹版进度+" + progress, 1.5f, ToastPositionEnum.low);
                    }
                    return promoteItem;
                }
            }
        }
        return null;
    }

    private void StartUpdateLimitSaleClock() {
        // Stops every coroutine on this component, not only an older clock, including a
        // PlayerTagChanged still waiting for its physics step.
        StopAllCoroutines();
        StartCoroutine(UpdateLimitSaleClock());
    }

    private IEnumerator UpdateLimitSaleClock() {
        var iapStore = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
        // The remaining time is computed once from the stamp, then counted down by one per second
        // of waiting. For example, exist 24 hours with activation 23 hours ago gives 3600 seconds.
        // If the result is already zero or less, the loop is skipped and the sale ends at once.
        TimeSpan buySpan = (DateTime.Now - AppFacade.Instance.GetDataManager().ShopData.LimitSaleActiveTime);
        TimeSpan existSpan = TimeSpan.FromHours(Convert.ToInt32(iapStore.LimitedOfferExistTime));
        TimeSpan remainSpan = existSpan - buySpan;

        int remainingTime = (int)remainSpan.TotalSeconds;
        while (remainingTime > 0) {
            onClockProgress?.Invoke(remainingTime);
            limitSaleRemainingTime = remainingTime;
            yield return new WaitForSeconds(1.0f);
            remainingTime--;
        }
        // A sale ended meanwhile (a tag change, or its expiry seen elsewhere) has already moved the
        // rotation on.
        if (!AppFacade.Instance.GetDataManager().ShopData.LimitSaleIsActive) {
            yield break;
        }
        // Advances the rotation before clearing the flag and raising LimitSaleEnd, so listeners of
        // that event see the new progress.
        AddPopupProgress();
        AppFacade.Instance.GetDataManager().ShopData.LimitSaleIsActive = false;
        EventDispatcher.TriggerEvent(GlobalEvents.LimitSaleEnd);
    }

    /// <summary>
    /// Same test as the inactive branch of ShowPromoteDialog: true once the elapsed hours minus the
    /// exist time exceed the gap time.
    /// </summary>
    private bool LimitSaleIsTimeOut() {
        var iapStore = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
        var spawnTime = (DateTime.Now - AppFacade.Instance.GetDataManager().ShopData.LimitSaleActiveTime);
        if (spawnTime.TotalHours - Convert.ToInt32(iapStore.LimitedOfferExistTime) > Convert.ToInt32(iapStore.LimitedOfferGapTime)) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// For a subscriber with no pending multi-hint, grants one now if more than six hours have
    /// passed since SubscriptionMultiHintBeginTime. Otherwise it sets a timer for the rest; two
    /// hours passed gives a 14400-second timer.
    /// </summary>
    public void BeginSubscriptionTimer() {
        if (AppFacade.Instance.GetDataManager().PlayerData.IsSubscription && AppFacade.Instance.GetDataManager().SkillData.SubscriptionMultiHintCount == 0) {
            TimeSpan freetime = DateTime.Now - AppFacade.Instance.GetDataManager().SkillData.SubscriptionMultiHintBeginTime;
            if ((int)freetime.TotalSeconds > 21600) {
                AppFacade.Instance.GetDataManager().SkillData.AddMultiHintCount(1);
                AppFacade.Instance.GetDataManager().SkillData.SubscriptionMultiHintCount = 1;
            } else {
                TimersManager.SetTimer((object)this, (float)(21600d - freetime.TotalSeconds), delegate {
                    AppFacade.Instance.GetDataManager().SkillData.AddMultiHintCount(1);
                    AppFacade.Instance.GetDataManager().SkillData.SubscriptionMultiHintCount = 1;
                });
            }
        }
    }
}
