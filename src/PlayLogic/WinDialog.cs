using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PlayLogic
{
    /// <summary>
    /// 经典模式过关面板：显示刚过的关卡和得分，下一关或回地图
    /// <para>Opened by SetActive(true) after ClassicGame has unlocked the next level, so the
    /// current level is already the next one. The statics are set by ClassicGame before it
    /// advances. On the newest level the level score joins the total; finishing the newest
    /// sub-world pays 25 coins and returns to the map. As on the daily win dialog, the friend
    /// strip shows the friends the new total passes and the progress goes up for the friends.</para>
    /// </summary>
    public class WinDialog : MonoBehaviour
    {
        public static bool isSubWorldLastLevel;
        public static bool isLastLevel;

        public Text levelText;
        public Text TotalText;
        public GameObject coins;
        public GameObject rubyFly;
        public CanvasGroup winNextButton;
        public Animator ani;
        public ParticleSystem winFlowerPar;
        public GameAniComp _gameAniComp;
        public winFriendComp _winFriendComp;

        private int oldScore;
        private int newScore;

        private void Start()
        {
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.ComboStateShow, false, 0);
            WinScoreCalculate();
            DailyWinDialog.DoFriendsAnimator(_winFriendComp, oldScore, newScore);
            DailyWinDialog.UpdateFBData();
            coins.SetActive(SubWorldFinished);
            winNextButton.interactable = false;
            StartCoroutine(AppearProgress());
            Sound.instance.Play(Sound.Others.PanelShow);
        }

        private bool SubWorldFinished
        {
            get { return isSubWorldLastLevel && isLastLevel; }
        }

        private void WinScoreCalculate()
        {
            // The current level has moved on by one, so one is taken off to name the level won.
            levelText.text = "LEVEL " + (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel - 1);
            oldScore = PlayerScore.All_PlayerScore;
            if (isLastLevel)
            {
                PlayerScore.All_PlayerScore += PlayerScore.Playerscore;
            }
            newScore = PlayerScore.All_PlayerScore;
            TotalText.text = oldScore.ToString();
        }

        /// <summary>
        /// The total counts up to the new total, then the Next button becomes usable.
        /// </summary>
        private IEnumerator AppearProgress()
        {
            yield return new WaitForSeconds(0.5f);
            winFlowerPar.Play();
            _winFriendComp.StartOverAnimation();
            if (newScore > oldScore)
            {
                ani.SetTrigger("Shake");
                Sound.instance.Play(Sound.Others.WinAddScore, 1);
                DOTween.To(() => oldScore, x => oldScore = x, newScore, 0.8f).OnUpdate(() =>
                {
                    TotalText.text = oldScore.ToString();
                });
                yield return new WaitForSeconds(0.8f);
            }
            TotalText.text = newScore.ToString();
            winNextButton.DOFade(1f, 0.5f);
            winNextButton.interactable = true;
        }

        public void NextClick()
        {
            if (!winNextButton.interactable)
            {
                return;
            }
            // Disabled at once so a second tap cannot pay or load twice.
            winNextButton.interactable = false;
            Sound.instance.PlayButton();
            MonoSingleton<StaticUI>.Instance.isWinDialogShowing = false;
            AppFacade.Instance.GetAdManager().ShowInterstitial("complete");
            if (SubWorldFinished)
            {
                StartCoroutine(CoinsFly());
                return;
            }
            if (AppFacade.Instance.GetDataManager().LevelData.HasPassAllLevel())
            {
                AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("Map");
                return;
            }
            AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("PlayScene");
        }

        /// <summary>
        /// A finished sub-world pays 25 coins, then the map shows the new sub-world.
        /// </summary>
        private IEnumerator CoinsFly()
        {
            _gameAniComp.RubyBalanceSlideAtOnce(true);
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.RubyBalanceSet, true, true);
            Transform rubyBalance = AdsOnSaleIconCtrl.instance.coinTransform;
            Vector3 middlePoint = XUtils.GetMiddlePoint(coins.transform.position, rubyBalance.position, -0.4f);
            Vector3[] waypoints = { coins.transform.position, middlePoint, rubyBalance.position };
            for (int i = 0; i < 5; i++)
            {
                GameObject gameObj = Instantiate(rubyFly);
                gameObj.transform.position = waypoints[0];
                gameObj.transform.localScale = 0.5f * Vector3.one;
                Sound.instance.Play(Sound.Others.GetCoin);
                gameObj.transform.DOPath(waypoints, 0.5f, PathType.Linear).OnComplete(() => Destroy(gameObj));
                yield return new WaitForSeconds(0.1f);
            }
            AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(25);
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.RubyBalanceSet, false, false);
            AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("Map");
        }
    }
}
