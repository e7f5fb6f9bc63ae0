/*
 * Daily gift dialog that chooses a coin reward, shows it, and on Claim flies coin sprites to the
 * balance icon, credits the balance and closes. The reward depends on the "playinfo" pref: "A"
 * rolls a weighted random amount from the remote config, "B" uses the dialog data, and anything
 * else keeps the default of 10. Claim acts only on its first call. After closing, if GetGiftDay
 * equals 7, it spawns the lucky wheel and destroys the seven-days awards controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
public class DailyRewardCoinDialog : Dialog
{

    public Text CoinText1;
    public Text CoinText2;
    public Transform coins;
    public GameObject rubyFly;
    public Transform coinsStartTrans;

    public CanvasGroup CgCanvasGroup;
    public SkeletonGraphic SkeletonGraphic;

    /// <summary>
    /// Set on the first Claim so that later taps neither credit the reward again nor start another
    /// animation.
    /// </summary>
    private bool geted = false;

    private int reward_value = 10;

    protected override void Start()
    {
        base.Start();
        try
        {
            // The animation name is built from DailyGiftButton.index; any exception here is
            // swallowed so the rest of Start still runs.
            SkeletonGraphic.AnimationState.SetAnimation(1, "get" + DailyGiftButton.index, false);
        }
        catch (Exception)
        {

        }
        string monetizationType = PlayerPrefs.GetString("playinfo");
        if (!string.IsNullOrEmpty(monetizationType))
        {
            if (monetizationType.Equals("A"))
            {
                reward_value = CalculateTheCoin();
            }
            else if (monetizationType.Equals("B"))
            {
                reward_value = dialogData.coin;
            }
        }


        // Both labels are filled after the reward is chosen, so they show exactly the amount that
        // ClaimCoroutine later credits.
        CoinText1.text = reward_value.ToString();
        CoinText2.text = "You earned " + reward_value.ToString() + " coins!";

        StartCoroutine(DoFadeIn());
    }

    IEnumerator DoFadeIn()
    {
        yield return new WaitForSeconds(0.0f);
        CgCanvasGroup.DOFade(1f, 0.3f);
    }
    public void Claim()
    {

        if (!geted)
        {
            geted = true;
        }
        else
        {
            return;
        }

        // Each step sits in its own try block, so a failure in one still lets the following ones
        // run.
        try
        {
            AdsOnSaleIconCtrl.instance.TriggerRubyAni();
        }
        catch
        {

        }
        try
        {
            StartCoroutine(ClaimCoroutine());
        }
        catch
        {

        }

        try
        {
            PlayButton();
        }
        catch
        {

        }

        try
        {
            UnityReportData.DailyGiftGetSuccess(true);
        }
        catch
        {

        }

    }

    IEnumerator ClaimCoroutine()
    {
        Transform rubyBalance = AdsOnSaleIconCtrl.instance.coinTransform;
        // The path runs through three points: the start transform, a computed midpoint and the
        // balance icon.
        Vector3 middlePoint = CUtils.GetMiddlePoint(coinsStartTrans.position, rubyBalance.position, -0.4f);
        Vector3[] waypoints = new Vector3[] { coinsStartTrans.position, middlePoint, rubyBalance.position };

        // Five coins are spawned 0.1 s apart, so the balance is credited after about 0.5 s,
        // whether or not the coins have reached the icon.
        for (int i = 0; i < 5; i++)
        {
            GameObject gameObj = Instantiate(rubyFly);
            gameObj.transform.position = waypoints[0];
            gameObj.transform.localScale = Vector3.one * 0.5f;
            Sound.instance.Play(Sound.Others.GetCoin);
            iTween.MoveTo(gameObj, iTween.Hash("path", waypoints, "speed", 30, "oncomplete", "OnMoveComplete"));
            iTween.ScaleTo(gameObj, iTween.Hash("scale", Vector3.one * 0.7f, "time", 0.3f));
            yield return new WaitForSeconds(0.1f);
        }

        CurrencyController.CreditBalance(reward_value);

        // Closing happens after the credit, so the reward is applied even though the dialog goes
        // away.
        base.Close();

        if (PlayerPrefs.GetInt("GetGiftDay") == 7)
        {
            Instantiate(MyCanvasController.instance.LuckyWheelprefab);
            Destroy(SevenDaysAwardsController.Instance.gameObject);
        }
    }

    private int CalculateTheCoin()
    {
        int coin = 10;
        int coin1 = int.Parse(CUtils.IronSrcData.dailyRewardData.Coin1_value);
        int coin2 = int.Parse(CUtils.IronSrcData.dailyRewardData.Coin2_value);
        int coin3 = int.Parse(CUtils.IronSrcData.dailyRewardData.Coin3_value);

        // Range gives 0–99: 0–49 picks Coin1 (50%), 50–84 picks Coin2 (35%), 85–99 picks Coin3
        // (15%); int.Parse throws if a config value is not numeric.
        int index = UnityEngine.Random.Range(0, 100);
        if (index < 50)
        {
            coin = coin1;
        }
        else if (index < 85)
        {
            coin = coin2;
        }
        else
        {
            coin = coin3;
        }
        return coin;
    }
}
