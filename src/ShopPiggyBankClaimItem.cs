/*
 * Runs the piggy bank's free-claim button and its cooldown countdown. Initialize picks the state
 * from the number of past free claims and the bank balance. After the first claim it asks the
 * server for the current time and compares it with the stored claim time. Claim moves the bank
 * balance into the player's currency, then fetches the server time again so that OnClaimTime can
 * record the new claim time and restart the cooldown. Fly-in coin objects are kept in coinList so
 * that OnDestroy can remove any that remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using EventUtil;
using Newtonsoft.Json;

/// <summary>
/// piggyBank免费领取
/// </summary>
public class ShopPiggyBankClaimItem : ShopBaseItem
{
    [SerializeField]
    public Text textClock;

    public GameObject claimObject;

    public Image imageSlider;

    public Button claimButton;

    /// <summary>
    /// Remaining cooldown. It is set by OnGetTimeSuccess and counted down one second per
    /// OnClockText call.
    /// </summary>
    private TimeSpan span;

    private DateTime serverTime;

    /// <summary>
    /// Counts the countdown ticks since the last cooldown start; it is reset to zero whenever a new
    /// countdown begins.
    /// </summary>
    long seconds = 0;

    #region mono life time

    protected override void Start()
    {
        // Keeps the button unclickable until Initialize or the server-time callback has decided
        // whether a claim is allowed.
        claimButton.interactable = false;
        Initialize();
    }

    protected override void Initialize()
    {
        int free = AppFacade.Instance.GetDataManager().PiggyBankData.FreeClaimTimes;
        // With no free claims made yet there is no cooldown, so only the fill state matters: the
        // button is enabled only once the bank holds at least the limit amount.
        if (free == 0 && !CoinIsFull())
        {
            claimObject.SetActive(true);
            claimButton.interactable = false;
            textClock.gameObject.SetActive(false);
            return;
        }
        else if (free == 0 && CoinIsFull())
        {
            claimObject.SetActive(true);
            claimButton.interactable = true;
            textClock.gameObject.SetActive(false);
            return;
        }
        else
        {
            //获取当前的服务器时间
            textClock.gameObject.SetActive(false);
            // Both the claim button and the clock stay hidden until the server time arrives; on
            // error nothing is shown.
            claimObject.SetActive(false);
            AppFacade.Instance.GetDownloadManager().GetStringWithTimeOut("http://game.online.example/api/wordMania/checkCurTime", OnGetTimeSuccess, OnError, 3f);
        }
    }

    void OnError(string error)
    {
        BetaLog.Log.Error(error);
    }

    void OnGetTimeSuccess(string text, Dictionary<string, string> responseHeaders)
    {

        DateTime claimTime = AppFacade.Instance.GetDataManager().PiggyBankData.ClaimTime;
        ServerTimeData timedata = JsonConvert.DeserializeObject<ServerTimeData>(text);
        if (timedata == null || timedata.data == null || timedata.data.time == null)
        {
            BetaLog.Log.Error("server time error");
            return;
        }
        int free = AppFacade.Instance.GetDataManager().PiggyBankData.FreeClaimTimes;

        // Clamps the claim count to the last cooldown entry, so later claims reuse it: with 3
        // entries and 5 claims, index 2 is used.
        if (free >= iapItem.piggybankfreecd.Length)
        {
            free = iapItem.piggybankfreecd.Length - 1;
        }

        long.TryParse(timedata.data.time, out long serverTimeT);
        serverTime = XUtils.GetDateTime(serverTimeT);
        // Cooldown in seconds for this claim count; both values below are TimeSpans, so they
        // compare exactly.
        long timeT = Convert.ToInt64(iapItem.piggybankfreecd[free]);

        // This local span is the time elapsed since the last claim, not the remaining time held in
        // the field.
        TimeSpan span = serverTime.Subtract(claimTime);
        TimeSpan coinTime = TimeSpan.FromSeconds(timeT);
        // Example: cooldown 3600 s and elapsed 1000 s fails this test, leaving 2600 s to count
        // down, which the clock shows as 00:43:20.
        if (span > coinTime)
        {
            claimObject.SetActive(true);
            textClock.gameObject.SetActive(false);
            if (CoinIsFull())
            {
                claimButton.interactable = true;
            }
            else
            {
                claimButton.interactable = false;
            }
        }
        else
        {
            seconds = 0;
            this.span = coinTime - span;
            // OnClockText is driven by this loopable timer, which is registered with this object
            // as its owner.
            TimersManager.SetLoopableTimer(this, 1, new UnityAction(() => { OnClockText(); }));
            claimObject.SetActive(false);
            textClock.gameObject.SetActive(true);
        }
    }

    protected override void OnDestroy()
    {
        // Count is read once up front, because each Pop shrinks the stack and would cut the loop
        // short.
        int length = coinList.Count;
        for (int i = 0; i < length; i++)
        {
            GameObject coin = coinList.Pop();
            if (coin != null)
            {
                UnityEngine.Object.Destroy(coin);
            }
        }
    }


    #endregion mono life time

    public void Claim()
    {
        claimButton.interactable = false;
        // The balance is read before it is zeroed below; reversing the order would credit nothing.
        int rubyBalance = AppFacade.Instance.GetDataManager().PiggyBankData.CurrencyBalance;
        AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(rubyBalance);
        AppFacade.Instance.GetDataManager().PiggyBankData.CurrencyBalance = 0;
        // Stores the claimed amount in the bank's CreditBalance field.
        AppFacade.Instance.GetDataManager().PiggyBankData.CreditBalance = rubyBalance;
        // Incrementing here selects the next cooldown entry and is the count that the report below
        // sends.
        AppFacade.Instance.GetDataManager().PiggyBankData.FreeClaimTimes++;

        imageSlider.DOFillAmount(0, 0.2f);

        EventDispatcher.TriggerEvent(GlobalEvents.PiggyBankClaim);

        AppFacade.Instance.GetDownloadManager().GetStringWithTimeOut("http://game.online.example/api/wordMania/checkCurTime", OnClaimTime, OnError, 3f);
        StartCoroutine(PlayCoinAnimation(coinStart.transform, rubyBalance));
        string playerTag = AppFacade.Instance.GetDataManager().BusinessData.PlayerTag;
        int freeClaimTimes = AppFacade.Instance.GetDataManager().PiggyBankData.FreeClaimTimes;
        ReportDataManager.PiggyBankClaimOnClick(playerTag, freeClaimTimes.ToString());
    }

    void OnClaimTime(string text, Dictionary<string, string> responseHeaders)
    {
        ServerTimeData timedata = JsonConvert.DeserializeObject<ServerTimeData>(text);
        if (timedata == null || timedata.data == null || timedata.data.time == null)
        {
            BetaLog.Log.Error("server time error");
            return;
        }
        long.TryParse(timedata.data.time, out long serverTimeT);
        AppFacade.Instance.GetDataManager().PiggyBankData.ClaimTime = XUtils.GetDateTime(serverTimeT);
        // Runs the usual check with the claim time just stored, so the elapsed time is about zero
        // and the countdown restarts for the new cooldown entry.
        OnGetTimeSuccess(text, responseHeaders);
    }

    IEnumerator PlayCoinAnimation(Transform coinsStartTrans, int coins)
    {
        Transform rubyBalance = AdsOnSaleIconCtrl.instance.ShopCoinTransform;
        // Flight time is the distance divided by 5, so coins starting farther from the target take
        // longer to arrive.
        float time = Vector2.Distance(coinsStartTrans.position, rubyBalance.position) / 5;
        for (int i = 0; i < 5; i++)
        {
            GameObject gameObj = GameObject.Instantiate(rubyFly);
            gameObj.GetComponent<RubyFly>().DelayDestroy(time);
            coinList.Push(gameObj);
            gameObj.transform.localScale = 0.35f * Vector3.one;
            gameObj.transform.position = coinsStartTrans.position;
            gameObj.transform.DOScale(0.2f * Vector3.one, time);
            int index = i;
            gameObj.transform.DOMove(rubyBalance.position, time).OnComplete(() =>
            {
                // Only the first coin's arrival spawns the particle effect; it is pushed onto
                // coinList so that OnDestroy cleans it up too.
                if (index == 0)
                {
                    GameObject go = GameObject.Instantiate(MonoUtils.instance.rubypar_shop, rubyBalance.parent.position, Quaternion.identity);
                    coinList.Push(go);
                }
            });

            Sound.instance.Play(Sound.Others.GetCoin);
            // The launch gaps grow from 0.06 s for the first coin to 0.10 s for the fifth.
            yield return new WaitForSeconds(0.06f + 0.01f * i);
        }
        yield return new WaitForSeconds(0.3f + time);
    }

    protected void ShowSuccessDialog(int coins)
    {
        DialogController.instance.ShowDialog(DialogType.ShopSuccessDialog, DialogShow.OVER_CURRENT, new DialogData(coins), null);
    }

    void OnApplicationFocus(bool focus)
    {
    }

    void OnClockText()
    {
        seconds++;
        span = span.Subtract(new TimeSpan(0, 0, 1));
        // After reaching zero the claim is shown, but the timer keeps ticking and the span goes
        // negative.
        if (span.TotalSeconds <= 0)
        {
            claimObject.SetActive(true);
            textClock.gameObject.SetActive(false);
            claimButton.interactable = CoinIsFull();
        }
        // Hours use TotalHours, so spans over a day show as, for example, 25:00:00 rather than
        // wrapping.
        string timeText = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
        CExtension.SetText(textClock, timeText);
    }
    private bool CoinIsFull()
    {
        int rubyBalance = AppFacade.Instance.GetDataManager().PiggyBankData.CurrencyBalance;
        // The bank counts as full once its balance reaches the configured limit amount, with
        // equality included.
        int count = Convert.ToInt32(iapItem.piggybanklimitcoins);
        return rubyBalance >= count;

    }
}
