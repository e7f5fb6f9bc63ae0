/*
 * Runs the daily-level win screen. Start fixes the scores and star count first, because the two
 * coroutines it then launches read them. AppearProgress fades the panels in one after another,
 * shows friend rankings and stars, and finally enables the next button, while
 * DoProgressBarIncrease counts the total up. Pressing next flies coin sprites to the balance icon,
 * credits 25 coins, returns to the daily canvas and closes the dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Linq;
using System.Collections.Generic;
using EventUtil;
using Facebook.Unity;

public class DailyWinDialog : Dialog
{

    public Sprite yellow_star,white_star;
    public Image[] stars;
    public Text GetFlowersText;
    public Text GetCoinsText;
    public winFriendComp _winFriendComp;
    /// <summary>
    /// Stars earned this level; DoWinStar reveals this many entries of stars, so it must not exceed
    /// stars.Length.
    /// </summary>
    private int num;
    public Text LevelText;
    public Text TotalText;
    public Animator ani;
    public Animator nextButtonAni;
    public ParticleSystem winFlowerPar;

    [Header("通关次序出现UI引用")]
    public Text dailyDateData;
    public CanvasGroup dailyScore;
    public CanvasGroup dailyCoreArea;
    public CanvasGroup dailyNextButton;
    public CanvasGroup dailyFBRegionPart;

    private int endscore;
    private int startScore;

    /// <summary>
    /// Total before this level's score is added. DoProgressBarIncrease tweens this field itself, so
    /// after its count it equals newScore.
    /// </summary>
    private int oldScore;
    private int newScore;

    [Space]
    public Transform coinsStartTrans;
    public GameObject rubyFly;

    /// <summary>
    /// Index 0 is empty so DateTime.Month (1 to 12) indexes directly, e.g. month 3, day 5 gives
    /// "March 5".
    /// </summary>
    string[] monthName = new string[]{"","January","February","March","April","May","June","July","August","September","October","November","December"};
    protected override void Start()
    {
        base.Start();
        EventDispatcher.TriggerEvent<bool,int>(GlobalEvents.ComboStateShow,false,0);
        _winFriendComp.ReActive();

        // Must run before both coroutines start, since they read oldScore, newScore and num.
        WinScoreCalculate();

        WinDataCollect();

        UpdateFBData();

        StartCoroutine(AppearProgress());
        // Its first step runs at once and replaces the total text set above with the old score.
        StartCoroutine(DoProgressBarIncrease());
    }

    private void UpdateFBData()
    {
        if (FB.IsLoggedIn)
        {
            FireBaseController.Instance.UploadMyData();

            FacebookController.RemoveFriendItem(FacebookController.FBUserID);
            FireBaseController.Instance.AddMyItem2FriendList();
        }
    }

    private void WinDataCollect()
    {
        GameController.Instance.SendNotification_Daily();
    }

    private void WinScoreCalculate()
    {
        // The old total is captured before this level's score is added.
        oldScore = PlayerScore.All_PlayerScore;


        // Stars and caught flowers are read before DailyProgressBar.Win is called.
        num = DailyProgressBar.instance.GetCurrentStars();
        endscore = PlayerScore.Playerscore;
        GetFlowersText.text ="x" + DailyProgressBar.instance.GetCatchedCount();
        // The 25 shown here matches the amount credited in ClaimCoroutine.
        GetCoinsText.text = "x" + 25;

        MainController.instance.HandleShouldHide(true);
        DailySelectController.instance.PlayerWinThisLevel();
        DailyProgressBar.instance.Win();
        PlayerScore.All_PlayerScore += endscore;
        newScore = PlayerScore.All_PlayerScore;
        TotalText.text = PlayerScore.All_PlayerScore.ToString();
        LevelText.text = monthName[DateTime.Now.Month] + " " + DateTime.Now.Day;
    }

    IEnumerator AppearProgress()
    {
        dailyScore.transform.localScale = new Vector3(1.3f, 1.3f, 1f);

        // Panels fade in 0.1 s apart: date, score, core area, then the friends region at 0.4 s.
        // Particles and the score pulse follow at 1.0 s, the shake and stars at 1.22 s, and the
        // next button at 3.32 s.
        yield return new WaitForSeconds(0.1f);
        dailyDateData.DOFade(1f, 0.2f);

        yield return new WaitForSeconds(0.1f);
        dailyScore.DOFade(1f, 0.2f);

        yield return new WaitForSeconds(0.1f);
        dailyCoreArea.DOFade(1f, 0.2f);


        yield return new WaitForSeconds(0.1f);
        DoFriendsAnimator();

        dailyFBRegionPart.DOFade(1f, 0.2f);

        yield return new WaitForSeconds(0.6f);

        winFlowerPar.Play();
        dailyScore.transform.DOScale(1.4f,0.2f);
        yield return new WaitForSeconds(0.22f);
        ani.enabled = true;
        ani.SetTrigger("Shake");
        _winFriendComp.StartOverAnimation();
        StartCoroutine(DoWinStar());

        yield return new WaitForSeconds(2.1f);
        dailyNextButton.DOFade(1f, 0.5f);
        nextButtonAni.enabled = true;
        dailyNextButton.interactable = true;
    }
    /// <summary>
    /// Runs at 0.4 s, before DoProgressBarIncrease starts changing oldScore at 2.1 s, so the friend
    /// counts use the real old total.
    /// </summary>
    private void DoFriendsAnimator()
    {
        try
        {
            if (!FireBaseController.Instance.isLogIn)
                return;

            var list = FacebookController.GetFriendList();
            // Counts come from the full friend list, which may include the player's own entry. The
            // new count plus one is passed alongside the old count.
            var oldWinList = list.FindAll(x => x.GetScore() > oldScore);//之前比我多的
            var newWinList = list.FindAll(x => x.GetScore() > newScore);//现在比我多的

            //对list进行排序,Score越大位置越靠后
            var myList = new List<FBFriendItem>();
            foreach (FBFriendItem item in list)
            {
                if (item.id != FacebookController.FBUserID)
                {
                    myList.Add(item);
                }
            }

            // The player's own id is excluded, and friends are sorted by ascending score.
            List<FBFriendItem> showList = myList.OrderBy(x => x.GetScore()).ToList();

            if (showList.Count > 1)
            {
                _winFriendComp.StartFunc(oldWinList.Count, newWinList.Count + 1, showList);
            }
            else
            {
                // With fewer than two other friends, fixed positions and no list are passed.
                _winFriendComp.StartFunc(1, 1, null);
            }
        }
        catch (Exception e) 
        {
           
            // Any failure is only logged, so AppearProgress carries on with the rest of the
            // sequence.
            Debug.LogError(e.StackTrace);
        }
    }

    IEnumerator DoProgressBarIncrease()
    {
        TotalText.text = string.Format("{0}",oldScore);
        yield return new WaitForSeconds(2.1f);
        Sound.instance.Play(Sound.Others.Win);
        // Counts from the old total to the new one over 0.8 s, shown in green while counting and
        // plain once done.
        DOTween.To(() => oldScore, (x) => oldScore = x, newScore, 0.8f).OnUpdate(() =>
        {
            TotalText.text = "<color=#72FF03>" + oldScore + "</color>";
        }).OnComplete(() =>
        {
            TotalText.text = oldScore + "";
            TotalText.transform.DOScale(0.77f, 0.2f);
        }).OnStart(() =>
        {
            TotalText.transform.DOScale(1.1f, 0.2f);
            TotalText.text = "<color=#72FF03>" + oldScore + "</color>";
        });
    }

    IEnumerator DoWinStar()
    {
        // Stars appear one at a time, 0.5 s apart, and the result is reported after the last one.
        for (int i = 0; i < num; i++)
        {
			yield return new WaitForSeconds(0.5f);
            stars[i].gameObject.SetActive(true);
            
        }
        UnityReportData.PlayerDailywin(num);
    }
        
    public void NextButton()
    {
        // The button is disabled first so repeat presses cannot start the claim twice.
        dailyNextButton.interactable = false;
        Sound.instance.PlayButton();
        StartCoroutine(ClaimCoroutine());
    }
    
    IEnumerator ClaimCoroutine()
    {
        var rubyBalance = AdsOnSaleIconCtrl.instance.coinTransform;

        // Coins follow a linear path from the start point through a midpoint offset by -0.4 to the
        // balance icon.
        var middlePoint = CUtils.GetMiddlePoint(coinsStartTrans.position, rubyBalance.position, -0.4f);
        var waypoints = new Vector3[] { coinsStartTrans.position, middlePoint, rubyBalance.position };

        for (int i = 0; i < 5; i++)
        {
            var gameObj = Instantiate(rubyFly);
            gameObj.transform.position = waypoints[0];
            gameObj.transform.localScale = 1.5f * Vector3.one;
            Sound.instance.Play(Sound.Others.GetCoin);
            gameObj.transform.DOPath(waypoints, 1f, PathType.Linear).SetEase(AdsOnSaleIconCtrl.instance.CoinAnimCurve).OnComplete(() => Destroy(gameObj));
            gameObj.transform.DOScale(0.7f, 0.3f);
            // The gaps grow from 0.06 s to 0.10 s, so all five coins are launched within 0.4 s.
            yield return new WaitForSeconds(0.06f + 0.01f * i);
        }

        // Credit happens right after the last launch, before the 1 s flights finish.
        CurrencyController.CreditBalance(25);
        MyCanvasController.instance.ShowCanvas(MyCanvasType.Daily);
        DailySelectController.instance.DoGetStarEffect(num);
        Close();
    }
}
