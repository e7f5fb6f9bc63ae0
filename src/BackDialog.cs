/*
 * Grants a free coin gift. Claim hides the button, calls TriggerRubyAni on AdsOnSaleIconCtrl and
 * starts a coroutine that flies icons to that control's coin transform, credits 100 coins and
 * closes.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BackDialog : Dialog
{
    public GameObject coinsFly;
    public Transform coinsStartTrans;
    public Text description;
    public GameObject claimButton;
    public GameObject rubyFly;

    private int giftCoins;

    protected override void Start()
    {
        base.Start();
        description.text = "Congratulations! You got " + 100 + " free coins.";
    }

    public void Claim()
    {
        PlayButton();
        claimButton.SetActive(false);
        AdsOnSaleIconCtrl.instance.TriggerRubyAni();
        StartCoroutine(ClaimCoroutine());
    }

    /// <summary>
    /// Spawns five icons on a curved three-point path, waiting 0.06 + 0.01*i seconds after each, so
    /// 0.06 to 0.10 s and 0.40 s in all. The balance is credited right after the last spawn, before
    /// the one-second flights end.
    /// </summary>
    IEnumerator ClaimCoroutine()
    {
        Transform rubyBalance = AdsOnSaleIconCtrl.instance.coinTransform;
        Vector3 middlePoint = XUtils.GetMiddlePoint(coinsStartTrans.position, rubyBalance.position, -0.4f);
        Vector3[] waypoints = { coinsStartTrans.position, middlePoint, rubyBalance.position };

        for(int i = 0; i < 5; i++)
        {
            GameObject gameObj = GameObject.Instantiate(rubyFly);
            gameObj.transform.position = waypoints[0];
            gameObj.transform.localScale = 1.5f * Vector3.one;
            Sound.instance.Play(Sound.Others.GetCoin);
            gameObj.transform.DOPath(waypoints, 1, PathType.Linear, PathMode.Full3D, 10).SetEase(AdsOnSaleIconCtrl.instance.CoinAnimCurve).OnComplete(
               () =>
               {
                   Destroy(gameObj);
               });
            gameObj.transform.DOScale(0.7f, 0.3f);
            yield return new WaitForSeconds(0.06f + 0.01f * i);
        }
        AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(100);
        Close();
    }
}
