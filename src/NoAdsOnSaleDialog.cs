/*
 * No-ads sale dialog that shows a loading overlay during a purchase. The overlay is cleared by a
 * purchase success, a purchase failure or a 15 second timeout. A success event flies five coins to
 * the balance. It then replaces this dialog with the shop success dialog and reports the purchase
 * when the item value is nonzero. An item index of -1 closes the dialog at once.
 */
using System.Collections;
using System.Collections.Generic;
using BaseFramework;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class NoAdsOnSaleDialog : Dialog {
    public int iapIndex;
    public Text textPrice;
    public GameObject loading;
    public GameObject rubyFly;
    public Transform coinsStartTrans;
    // Use this for initialization
    protected override void Start () {
        base.Start ();
        // The success event is subscribed by the literal name "OnPurchaseSuccessful". OnDestroy
        // must remove each listener with the same name and handler.
        EventUtil.EventDispatcher.AddEventListener<EventInfo> ("OnPurchaseSuccessful", OnPurchaseSuccessful);
        EventUtil.EventDispatcher.AddEventListener<EventInfo> (GlobalEvents.PurchaseFailed, OnPurchaseFailed);
    }

    private void OnDestroy () {
        EventUtil.EventDispatcher.RemoveEventListener<EventInfo> ("OnPurchaseSuccessful", OnPurchaseSuccessful);
        EventUtil.EventDispatcher.RemoveEventListener<EventInfo> (GlobalEvents.PurchaseFailed, OnPurchaseFailed);
    }

    public void OnBuyProduct () {
        Sound.instance.PlayButton (Sound.Button.Default);

        loading.SetActive (true);

        // The timeout is not cancelled on success or failure. Hiding the overlay again has no
        // further effect.
        StartCoroutine (ClearLoading ());
    }

    IEnumerator ClearLoading () {
        yield return new WaitForSeconds (15);
        DeleteLoading ();
    }

    private void OnPurchaseSuccessful (EventInfo info) {
        // Expects "itemIndex" and "itemValue" keys in the event's integer table.
        int index = info.eventInteger["itemIndex"];
        int itemValue = info.eventInteger["itemValue"];

        if (index == -1) {
            DeleteLoading ();
            this.Close ();
        }
        // Starts for every success event, including index -1.
        StartCoroutine (ShopGetCoinAni (coinsStartTrans, 1, itemValue));
    }

    IEnumerator ShopGetCoinAni (Transform coinsStartTrans, int index, int itemValue) {
        Transform rubyBalance = AdsOnSaleIconCtrl.instance.coinTransform;
        Vector3 middlePoint = XUtils.GetMiddlePoint (coinsStartTrans.position, rubyBalance.position, -0.4f);
        Vector3[] waypoints = new Vector3[3] {
            coinsStartTrans.position,
            middlePoint,
            rubyBalance.position
        };

        for (int i = 0; i < 5; i++) {
            GameObject gameObj = GameObject.Instantiate<GameObject> (rubyFly);
            gameObj.transform.position = waypoints[0];
            gameObj.transform.localScale = 0.5f * Vector3.one;
            Sound.instance.Play (Sound.Others.GetCoin);
            // SetSpeedBased turns 30 into a speed rather than a duration, so the travel time
            // depends on the distance.
            gameObj.transform.DOPath (waypoints, 30f, PathType.Linear, PathMode.Sidescroller2D, 10).SetSpeedBased ();
            gameObj.transform.DOScale (0.7f, 0.3f);
            // Five coins go out 0.1 seconds apart, so the overlay is cleared about 0.5 seconds
            // after the event.
            yield return new WaitForSeconds (0.1f);
        }

        DeleteLoading ();
        // An item value of 0 skips the success dialog and the report.
        if (itemValue != 0) {
            DialogController.instance.ShowDialog (DialogType.ShopSuccessDialog, DialogShow.REPLACE_CURRENT, new DialogData (itemValue));
            ReportDataManager.IAPSuccessPopup (AppFacade.Instance.GetDataManager ().BusinessData.theLastPayProductID);
        }
    }

    private void OnPurchaseFailed (EventInfo info) {
        DeleteLoading ();
    }

    private void DeleteLoading () {
        loading.SetActive (false);
    }
}
