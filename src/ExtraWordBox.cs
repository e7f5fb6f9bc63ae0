/*
 * Shows the bonus-word reward box when the player's extra-word progress reaches its target.
 * GetExtraWordReward takes the target out of the progress, picks the coin reward and the next
 * target from the configured extra-word data, fills the texts and starts RewardFinish.
 * RewardFinish fades in a cover, plays the show animation and particles, flies five coins to the
 * balance, credits the reward and then reveals the close and watch buttons. Line drawing on the
 * board is blocked from early in that sequence until Close or WatchVideo turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class ExtraWordBox : MonoBehaviour
{
    public Animator ani;

    public ParticleSystem ExtraBoxPar;

    public Transform coinsStartTrans;
    public Transform rubyBalance;

    public GameObject rubyFly;
    public Image Cover;
    public Text videoCoinText;
    public Text coinText;
    public Button watchButton;
    public Button closeButton;
    public CanvasGroup totalCanvasGroup;

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    /// <summary>
    /// Example: progress 12 with target 10 leaves progress 2 before the reward is chosen.
    /// </summary>
    public void GetExtraWordReward()
    {
        SetActive(true);

        int target = AppFacade.Instance.GetDataManager().PlayerData.ExtraTarget;
        AppFacade.Instance.GetDataManager().PlayerData.ExtraProgress -= target;


        //自动领取部分
        int autoCoinReward = 0;
        // Without source data the reward is 0 and ExtraTarget stays as it was, though the progress
        // has already been reduced.
        if (AppFacade.Instance.GetDataManager().SourceData != null &&   AppFacade.Instance.GetDataManager().SourceData.extraWordData != null)
        {
            // Targets step first, then second, then third, then normal. Any target that matches
            // neither the first nor the second count moves to the normal target; it pays the third
            // reward at the third count and the normal reward otherwise, as the bonus-word dialog
            // does.
            if (target == AppFacade.Instance.GetDataManager().SourceData.extraWordData.FirstTargetCount)
            {
                autoCoinReward = AppFacade.Instance.GetDataManager().SourceData.extraWordData.FirstReward;
                AppFacade.Instance.GetDataManager().PlayerData.ExtraTarget = AppFacade.Instance.GetDataManager().SourceData.extraWordData.SecondTargetCount;
            }
            else if (target == AppFacade.Instance.GetDataManager().SourceData.extraWordData.SecondTargetCount)
            {
                autoCoinReward = AppFacade.Instance.GetDataManager().SourceData.extraWordData.SecondReward;
                AppFacade.Instance.GetDataManager().PlayerData.ExtraTarget = AppFacade.Instance.GetDataManager().SourceData.extraWordData.ThirdTargetCount;
            }
            else
            {
                autoCoinReward = target == AppFacade.Instance.GetDataManager().SourceData.extraWordData.ThirdTargetCount ? AppFacade.Instance.GetDataManager().SourceData.extraWordData.ThirdReward : AppFacade.Instance.GetDataManager().SourceData.extraWordData.NormalReward;
                AppFacade.Instance.GetDataManager().PlayerData.ExtraTarget = AppFacade.Instance.GetDataManager().SourceData.extraWordData.NormalTargetCount;
            }
        }

        // The coroutine starts after the box is activated, because a coroutine cannot start on an
        // inactive object. coinText shows the amount now, and RewardFinish credits it about 3.3
        // seconds later (0.4 + 0.5 + 2 + 0.4 of waits).
        StartCoroutine(RewardFinish(autoCoinReward));

        coinText.text = autoCoinReward.ToString();
        videoCoinText.text = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.ADsConfig.BonusWordRewardVideoConfig.RewardCoin.ToString();

        ReportDataManager.GetExtraWordReward(target + string.Empty);
        Sound.instance.Play(Sound.Others.ExtraGet);
    }

    IEnumerator RewardFinish(int reward)
    {
        Cover.SetColorAlpha(0f);
        Cover.DOFade(0.558f, 0.8f);
        yield return new WaitForSeconds(0.4f);


        // Line drawing stays blocked until Close or WatchVideo sets this back to true.
        LevelMaster.instance.gamePtr._pan.lineDrawer.canControl = false;
        ani.SetTrigger("Show");
        yield return new WaitForSeconds(0.5f);

        ExtraBoxPar.gameObject.SetActive(true);

        yield return new WaitForSeconds(2f);


        Vector3 middlePoint = XUtils.GetMiddlePoint(coinsStartTrans.position, rubyBalance.position, -0.4f);
        Vector3[] waypoints = { coinsStartTrans.position, middlePoint, rubyBalance.position };
        // Coins leave 0.06 to 0.10 seconds apart, 0.4 seconds in all. Each flies for 1 second,
        // shrinks from 0.5 to 0.2 over its first 0.3 seconds and destroys itself on arrival.
        for (int i = 0; i < 5; i++)
        {
            GameObject gameObj = Instantiate(rubyFly);
            gameObj.transform.position = waypoints[0];
            gameObj.transform.localScale = 0.5f * Vector3.one;

            Sound.instance.Play(Sound.Others.GetCoin);
            gameObj.transform.DOPath(waypoints, 1f, PathType.Linear, PathMode.Full3D, 10).SetEase(AdsOnSaleIconCtrl.instance.CoinAnimCurve).OnComplete(delegate()
            {
                Destroy(gameObj);
            });

            gameObj.transform.DOScale(0.2f, 0.3f);

            yield return new WaitForSeconds(0.06f + 0.01f * i);
        }

        // The balance is credited right after the last launch, while the coins are still in
        // flight.
        AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(reward);

        yield return new WaitForSeconds(0.2f);
        closeButton.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        if (AppFacade.Instance.GetAdManager().BonusWordVideoIsAvailable())
        {
            // A video watched from an earlier box left the button off.
            watchButton.interactable = true;
            watchButton.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        }
        else
        {
            // With no video available, the watch button is not faded in and a load is requested
            // instead.
            AppFacade.Instance.GetAdManager().LoadRewardVideo();
        }

    }

    public void Close()
    {
        // Controls come back only after the 0.8-second fade, so the board stays blocked while the
        // box disappears.
        totalCanvasGroup.DOFade(0, 0.8f).OnComplete(delegate ()
       {

           LevelMaster.instance.gamePtr._pan.lineDrawer.canControl = true;
           SetActive(false);
       });
    }

    /// <summary>
    /// Hides the box at once, without the fade. The video is shown only if it is still available
    /// when pressed, but the box closes either way.
    /// </summary>
    public void WatchVideo()
    {
        LevelMaster.instance.gamePtr._pan.lineDrawer.canControl = true;
        watchButton.interactable = false;
        Sound.instance.PlayButton();
        if (AppFacade.Instance.GetAdManager().BonusWordVideoIsAvailable())
        {
            AppFacade.Instance.GetAdManager().ShowBonusWordRewardVideo();
        }
        SetActive(false);
    }
}
