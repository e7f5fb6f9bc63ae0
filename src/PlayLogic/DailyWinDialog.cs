/*
 * Drives the daily win panel. Start reads stars, caught butterflies and the level score from the
 * progress bar and PlayerScore, adds the level score to the total and stores today's stars for the
 * calendar. It then runs coroutines that fade sections in, reveal stars one by one and count the
 * total up. NextButton flies five coin sprites to the balance, credits 25 coins, matching the
 * "x25" label, closes the panel and loads the Map scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace PlayLogic
{
    public class DailyWinDialog : MonoBehaviour
    {
        public MultiLanguage[] multiLanguage;
        public Animator anim;
        public AnimationClip hidingAnimation;
        public DialogType dialogType;
        /// <summary>
        /// Set in BaseStart and cleared by Close, so a second Close during the hide animation
        /// returns at once.
        /// </summary>
        private bool isShowing;
        private AnimatorStateInfo info;

        public Sprite yellow_star;
        public Sprite white_star;
        public Image[] stars;
        public Text GetFlowersText;
        public Text GetCoinsText;
        public winFriendComp _winFriendComp;
        public GameAniComp _gameAniComp;
        /// <summary>
        /// Stars earned, read from the progress bar; DoWinStar activates this many star images.
        /// </summary>
        private int num;

        public Text LevelText;
        public Text TotalText;
        public Animator ani;
        public Animator nextButtonAni;
        public ParticleSystem winFlowerPar;
        public Button rubyButton;

        [Header("通关次序出现UI引用")]
        public Text dailyDateData;
        public CanvasGroup dailyScore;
        public CanvasGroup dailyCoreArea;
        public CanvasGroup dailyNextButton;
        public CanvasGroup dailyFBRegionPart;

        private DailyProgressBar dailyProgressBar;
        private int endscore;

        /// <summary>
        /// oldScore is also the value the count-up tween writes to, so it ends equal to newScore.
        /// </summary>
        private int startScore;
        private int oldScore;
        private int newScore;

        private string[] monthName = { string.Empty, "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

        [Space]
        public Transform coinsStartTrans;
        public Transform rubyBalance;
        public GameObject rubyFly;

        /// <summary>
        /// The progress bar is looked up before WinScoreCalculate, which reads it.
        /// WinScoreCalculate must run before the friend strip and the coroutines, because it sets
        /// oldScore, newScore and num.
        /// </summary>
        private void Start()
        {
            anim.SetTrigger("show");
            dailyProgressBar = FindObjectOfType<DailyProgressBar>();
            BaseStart();
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.ComboStateShow,false,0);
        
            WinScoreCalculate();
            DoFriendsAnimator(_winFriendComp, oldScore, newScore);
            UpdateFBData();
            StartCoroutine(AppearProgress());
            StartCoroutine(DoProgressBarIncrease());
            Sound.instance.Play(Sound.Others.PanelShow,1);

            AppFacade.Instance.GetDataSyncManager().OnCompleteLevel();
        }

        private void BaseStart()
        {
            GetComponent<Canvas>().worldCamera = Camera.main;
            for (int i = 0; i < multiLanguage.Length; i++)
            {
                multiLanguage[i]._Text.text = Language.Get(multiLanguage[i].key);
            }
            isShowing = true;
        }

        /// <summary>
        /// With a hide animation, the panel waits that clip's length before deactivating; otherwise
        /// it deactivates at once.
        /// </summary>
        public void Close()
        {
            if (!isShowing)
            {
                return;
            }
            isShowing = false;

            if (anim != null && hidingAnimation != null)
            {
                anim.SetTrigger("hide");
                Timer.Schedule(this, hidingAnimation.length, DoClose);
            }
            else
            {
                DoClose();
            }
        }
    
        private void DoClose()
        {
            isShowing = false;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Reports idle when there is no animator.
        /// </summary>
        public bool IsIdle()
        {
            if (anim != null)
            {
                info = anim.GetCurrentAnimatorStateInfo(0);
                return info.IsName("Idle");
            }
            return true;
        }
        #region 挑战成功面板设置
        //获取分享触发的数据
        /// <summary>
        /// Uploads the player's progress for their friends and puts the player in the friend list
        /// with it; the classic win dialog does the same.
        /// </summary>
        internal static void UpdateFBData()
        {
            if (Facebook.Unity.FB.IsLoggedIn && AppFacade.Instance.GetDataManager().FireBaseData.FBUserID.Length>2)
            {
                AppFacade.Instance.GetFireBaseManager().UploadMyData(null);
                FaceBookManager.RemoveFriendItem(AppFacade.Instance.GetDataManager().FireBaseData.FBUserID);
                AppFacade.Instance.GetFireBaseManager().AddMyItem2FriendList();
            }
        }

        //奖励星星展示 设置
        private void WinScoreCalculate()
        {
            // The total is read before the level score is added. For example, a total of 1000 and
            // a level score of 150 give oldScore 1000 and newScore 1150. Stars are saved before
            // dailyProgressBar.Win is called.
            oldScore = PlayerScore.All_PlayerScore;
            num = dailyProgressBar.GetCurrentStars();
            endscore = PlayerScore.Playerscore;
            GetFlowersText.text = "x" + dailyProgressBar.GetCatchedCount();
            GetCoinsText.text = "x" + 25;
            AppFacade.Instance.GetDataManager().ProcessData.dailyGetStar = num;
            ReportDataManager.PlayerDailywin(num);
            SaveTodayData();
            dailyProgressBar.Win();
            PlayerScore.All_PlayerScore += endscore;
            newScore = PlayerScore.All_PlayerScore;
            TotalText.text = PlayerScore.All_PlayerScore.ToString();
            LevelText.text = monthName[DateTime.Now.Month] + " " + DateTime.Now.Day;
        }

        //保存每日挑战界面 显示日历用的星星数
        private void SaveTodayData()
        {
            DateTime time = DateTime.Now;
            CUtils.SetDailyStars(time.Year, time.Month, time.Day,dailyProgressBar.GetCurrentStars());
        }

        //顶部日期以下部分 顺序渐入
        private IEnumerator AppearProgress()
        {
            // Timeline from start: sections fade in 0.1 s apart, particles play at 1.0 s, the
            // shake and stars start at 1.92 s, and the next button becomes usable at about 4.02 s.
            dailyScore.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
            yield return new WaitForSeconds(0.1f);
            dailyDateData.DOFade(1f, 0.2f);
            yield return new WaitForSeconds(0.1f);
            dailyScore.DOFade(1f, 0.2f);
            yield return new WaitForSeconds(0.1f);
            dailyCoreArea.DOFade(1f, 0.2f);
            yield return new WaitForSeconds(0.1f);
            DoFriendsAnimator(_winFriendComp, oldScore, newScore);
            dailyFBRegionPart.DOFade(1f, 0.2f);
            yield return new WaitForSeconds(0.6f);
            winFlowerPar.Play();
            dailyScore.transform.DOScale(1.4f, 0.2f);
            yield return new WaitForSeconds(0.92f);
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
        /// Starts the friend strip on the friends passed from oldScore to newScore; the classic win
        /// dialog starts its own strip here too.
        /// </summary>
        internal static void DoFriendsAnimator(winFriendComp _winFriendComp, int oldScore, int newScore)
        {
            // Returns early only when the player is both not logged in and friend data has not
            // finished downloading. The player's own entry is excluded. Ranks are 1-based counts
            // of friends strictly above each score: with friends at 900, 1100 and 1200, old 1000
            // gives rank 3 and new 1150 gives rank 2. Any exception hides the strip.
            try
            {
                if (!AppFacade.Instance.GetFireBaseManager().isLogIn && 
                    !AppFacade.Instance.GetDataManager().FireBaseData.FireBaseFriendDownLoadFinished)
                {
                    return;
                }
                List<FBFriendItem> all = CUtils.GetOrderedFriends();
                List<FBFriendItem> allFriends = new List<FBFriendItem>();
                foreach (var item in all)
                {
                    if (item.id != AppFacade.Instance.GetDataManager().FireBaseData.FBUserID)
                    {
                        allFriends.Add(item);
                    }
                }
                List<FBFriendItem> aboveOld = allFriends.FindAll(x => x.GetScore() > oldScore);
                List<FBFriendItem> aboveNew = allFriends.FindAll(x => x.GetScore() > newScore);
                // Sorted ascending by score; with fewer than two friends, the strip starts at rank
                // 1 with no list.
                List<FBFriendItem> ordered = allFriends.OrderBy(x => x.GetScore()).ToList();
                if (ordered.Count > 1)
                {
                    _winFriendComp.StartFunc(aboveOld.Count + 1, aboveNew.Count + 1, ordered);
                }
                else
                {
                    _winFriendComp.StartFunc(1, 1, null);
                }
            }
            catch (Exception e)
            {
                _winFriendComp.gameObject.SetActive(false);
                Debug.LogError(e.StackTrace);
            }
        }

        //星星进度条增长数字
        private IEnumerator DoProgressBarIncrease()
        {
            // After 2.1 s, tweens oldScore up to newScore over 0.8 s, showing it in green while
            // counting and plain once done.
            TotalText.text = $"{oldScore}";
            yield return new WaitForSeconds(2.1f);
            Sound.instance.Play(Sound.Others.WinAddScore, 1);
            DOTween.To(() =>
            {
                return oldScore;
            }, x =>
            {
                oldScore = x;
            }, newScore, 0.8f).OnUpdate(() =>
            {
                TotalText.text = "<color=#72FF03>" + oldScore + "</color>";
            }).OnComplete(() =>
            {
                TotalText.text = $"{oldScore}" + string.Empty;
                TotalText.transform.DOScale(0.77f, 0.2f);
            }).OnStart(() =>
            {
                TotalText.transform.DOScale(1.1f, 0.2f);
                TotalText.text = "<color=#72FF03>" + oldScore + "</color>";
            });
        }

        //界面爆炸特效
        private IEnumerator DoWinStar()
        {
            // Reveals one star every 0.5 s; stars must hold at least num images.
            for (int i = 0; i < num; i++)
            {
                yield return new WaitForSeconds(0.5f);
                stars[i].gameObject.SetActive(true);
            }
        }

        #endregion
        #region 领取奖励按钮设置
        public void NextButton()
        {
            // Disabling the button first blocks a second claim while the coroutine runs.
            dailyNextButton.interactable = false;
            _gameAniComp.RubyBalanceSlideAtOnce(true);
            StartCoroutine(ClaimCoroutine());
            Sound.instance.PlayButton(Sound.Button.Default);
        
            StaticUI.Instance.isWinDialogShowing = false;
        }
    
        private IEnumerator ClaimCoroutine()
        {
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.RubyBalanceSet, true, true);
            rubyButton.enabled = false;
            // This local hides the field of the same name; the coins fly to the coin transform of
            // AdsOnSaleIconCtrl.
            var rubyBalance = AdsOnSaleIconCtrl.instance.coinTransform;
            var middlePoint = XUtils.GetMiddlePoint(coinsStartTrans.position, rubyBalance.position, -0.4f);
            var waypoints = new Vector3[] {coinsStartTrans.position, middlePoint, rubyBalance.position};

            // Five coins start 0.1 s apart along a path bent through a midpoint from
            // XUtils.GetMiddlePoint with -0.4, moving at a fixed speed of 30.
            for (var i = 0; i < 5; i++)
            {
                var gameObj = Instantiate(rubyFly);
                gameObj.transform.position = waypoints[0];
                gameObj.transform.localScale = 0.5f * Vector3.one;
                Sound.instance.Play(Sound.Others.GetCoin, 1);
                gameObj.transform.DOScale(0.2f, 0.3f);
                gameObj.transform.DOPath(waypoints, 30, PathType.Linear).SetSpeedBased();
                yield return new WaitForSeconds(0.1f);
            }

            // The 25 coins are credited about 0.5 s after the first coin spawns, without waiting
            // for the coins to arrive, and before the panel closes and the map loads.
            AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(25);
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.RubyBalanceSet, false, false);
            Close();

            AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("Map");
        }
        #endregion
    }
}
