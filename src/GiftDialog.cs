/*
 * Gift dialog offering dialogData.coin coins, which must be claimed before it can close. Claim
 * hides the button, flies five coins to the balance, credits the coins once, and then closes.
 * RefreshData has to run for giftCoins and the description to be set.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GiftDialog : Dialog {

    public GameObject coinsFly;
    public Transform coinsStartTrans;
    public Text description;
    public GameObject claimButton;
    public GameObject rubyFly;

    private int giftCoins;
    private bool haveClaim;

    // Use this for initialization
    protected override void Start () {
        base.Start ();
    }

    public override void RefreshData () {
        base.RefreshData ();
        giftCoins = dialogData.coin;
        description.text = string.Format (Language.Get ("Gift_Dialog_Des"), giftCoins);
    }

    /// <summary>
    /// Before Claim, this does nothing, so Escape and any close button are ignored.
    /// </summary>
    public override void Close () {
        if (haveClaim) {
            base.Close ();
        }
    }

    public void Claim () {
        claimButton.SetActive (false);
        haveClaim = true;

        AdsOnSaleIconCtrl.instance.TriggerRubyAni ();

        StartCoroutine (ClaimCoroutine ());
    }

    IEnumerator ClaimCoroutine () {
        Transform rubyBalance = AdsOnSaleIconCtrl.instance.coinTransform;
        Vector3 middlePoint = XUtils.GetMiddlePoint (coinsStartTrans.position, rubyBalance.position, -0.4f);
        Vector3[] waypoints = new Vector3[3] {
            coinsStartTrans.position,
            middlePoint,
            rubyBalance.position
        };

        // Five coins go out with delays of 0.06 to 0.10 seconds, about 0.4 s in total. Each coin
        // is destroyed when its path completes.
        for (int i = 0; i < 5; i++) {
            GameObject gameObj = GameObject.Instantiate<GameObject> (rubyFly);
            gameObj.transform.position = waypoints[0];
            gameObj.transform.localScale = 0.5f * Vector3.one;
            Sound.instance.Play (Sound.Others.GetCoin);

            gameObj.transform.DOPath (waypoints, 1f, PathType.Linear, PathMode.Sidescroller2D, 10).SetEase (AdsOnSaleIconCtrl.instance.CoinAnimCurve).OnComplete (() => {
                GameObject.Destroy (gameObj);
            });
            gameObj.transform.DOScale (0.2f, 0.3f);
            yield return new WaitForSeconds (0.06f + 0.01f * i);
        }
        // Credited once, after the loop. The coins are still in flight when it runs.
        AppFacade.Instance.GetDataManager ().CurrencyData.CreditBalance (giftCoins);
        Close ();
    }
}
