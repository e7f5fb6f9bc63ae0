/*
 * Runs the in-game level screen. When the screen becomes active, ReActive shows the word region
 * and starts the desk and side-panel animations. loadData then reads the current position from the
 * word library and sets up the pan, word region, labels, music and tutorials. Side panels slide in
 * groups, paced by the shared slideSliceNum counts in SlideOpt coroutines started by
 * HandleShouldHide. OnComplete is guarded by isGameComplete, which DataReset clears on the next
 * load, and it shows the win dialog after a delay. The reward-video button follows ad
 * availability, and logged exceptions are forwarded to reporting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EventUtil;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using Spine.Unity;

public class MainController : BaseController
{
    /// <summary>
    /// Indexed by world after loadData clamps it to the last world index, so it needs one entry per
    /// world in the word library.
    /// </summary>
    public Music.Type[] musicByWorld;
    public Music.Type dailyMusic;

    /// <summary>
    /// Assigned in Awake. Other code, including OnComplete, reaches the screen through this static
    /// field.
    /// </summary>
    public static MainController instance;
    public Button backButton;
    public ScorePack scorePack;
    public SkeletonGraphic deskSpine;
    public Image desk;
    /// <summary>
    /// Holds the running desk fade so ResetDeskAni can kill it before the next show.
    /// </summary>
    public Tweener deskTweener;
    public DeskAniType deskAniType;
    public Text levelNameText;
    public Text AbslevelText;
    public LineDrawer lineDrawer;

    [Header("wordregion & pan canvasgroup")]
    public CanvasGroup wordRegionCanvasGroup;
    public CanvasGroup panCanvasGroup;

    [Header("temp Ani Time for total delay")]
    public float delay1;
    public float delay2;
    public float delay3;
    [Header("Animator List Need Opt")]
    public Transform[] slideAniList;
    /// <summary>
    /// Group sizes for the slide coroutines. ResetSlideSlice writes indices 0 to 2, so the array
    /// needs at least three entries.
    /// </summary>
    public int[] slideSliceNum;

    private int world;
    private int subWorld;
    private int level;

    //防止重复调用OnComplete
    private bool isGameComplete;

    GameLevel gameLevel;
    GameInfo gameInfo;

    public bool needDeskAni = true;

    public GameObject rewardVideoButton;
    public GameObject desk_circle;
    public GameObject desk_square;

    public string Channelkey = string.Empty;
    /// <summary>
    /// Indexed directly by DateTime.Month (1 to 12), so slot 0 is an unused placeholder.
    /// </summary>
    private string[] monthName = new string[] { string.Empty, "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

    int worldcount;

    /// <summary>
    /// Score value currently shown. PlayerScoreChanged tweens it toward the new score, and loadData
    /// resyncs it.
    /// </summary>
    int OldScore;

    public RuntimeAnimatorController showReward;

    private Application.LogCallback logCallback;

    protected override void Awake()
    {
        base.Awake();
        deskAniType = DeskAniType.HasAni;
        instance = this;
        EventDispatcher.AddEventListener(GlobalEvents.PlayerScoreChanged, PlayerScoreChanged);
    }

    /// <summary>
    /// Clears the label when the score is zero on a normal, non-last level. Otherwise it counts
    /// OldScore to the new score over 0.5 s, showing yellow markup while the tween runs. For
    /// example, moving from 10 to 30 shows the intermediate values in yellow, and the final text is
    /// plain "30".
    /// </summary>
    public void PlayerScoreChanged()
    {
        if (levelNameText != null)
        {
            if (PlayerScore.Playerscore == 0 && !DataManager.Instance.LevelData.IsLastLevel()&& !WordRegion.instance.isDailyLevel)//不是最后一关，不是每日挑战
            {
                levelNameText.text = string.Empty;
            }
            else
            {
                DG.Tweening.DOTween.To(() =>
                {
                    return OldScore;
                }, x =>
                {
                    OldScore = x;
                }, PlayerScore.Playerscore, 0.5f).OnUpdate(() =>
                {
                    levelNameText.text = "<size=50><color=#fbdb30>" + OldScore + "</color></size>";
                }).OnComplete(() =>
                {
                    levelNameText.text = OldScore + string.Empty;
                }).OnStart(() =>
                {
                    levelNameText.text = "<size=43><color=#fbdb30>" + OldScore + "</color></size>";
                });
            }
        }
    }

    /// <summary>
    /// Clears the completion guard so OnComplete can run once for the newly loaded level.
    /// </summary>
    void DataReset()
    {
        isGameComplete = false;
        if (scorePack != null)
        {
            scorePack.ResetPack();
        }
    }

    /// <summary>
    /// Puts the desk spine back to idle on track 1, stops any running fade and hides the desk
    /// image, so the next ReActive starts from an invisible desk.
    /// </summary>
    public void ResetDeskAni()
    {
        deskSpine.AnimationState.SetAnimation(1, "idle_0", false);
        if (deskTweener != null)
        {
            deskTweener.Kill();
            deskTweener = null;
        }
        if (desk != null)
        {
            desk.SetColorAlpha(0);
        }
    }

    public DeskAniType GetDeskAniType()
    {
        return deskAniType;
    }

    public void SetDeskAniType(DeskAniType type)
    {
        deskAniType = type;
    }

    /// <param name="isShow">true为显示,false为隐藏</param>
    /// <param name="atOnce">时候立刻出现</param>
    public void DeskTween(bool isShow, bool atOnce = false)
    {
        // Only the faded show path fades the pan in, and it does so after the 0.3 s desk fade
        // completes. The instant paths leave the pan alone and do not store a tweener.
        if (isShow)
        {
            if (atOnce)
            {
                desk.SetColorAlpha(1);
            }
            else
            {
                deskTweener = desk.DOFade(1f, 0.3f).OnComplete(delegate { ShowPanCanvasGroup(true); });
            }
        }
        else
        {
            if (atOnce)
            {
                desk.SetColorAlpha(0);
            }
            else
            {
                deskTweener = desk.DOFade(0, 0.3f);
            }
        }
    }

    /// <summary>
    /// Picks the circular or square desk from a remote string flag that must equal "true" exactly.
    /// Reassigning desk makes later DeskTween calls fade the chosen image. The spine is shown only
    /// with the square desk.
    /// </summary>
    void ChangePanImage()
    {
        if (CUtils.IronSrcData.DeskImageCircle.Equals("true"))
        {
            desk_circle.SetActive(true);
            desk_square.SetActive(false);
            desk = desk_circle.GetComponent<Image>();
            deskSpine.gameObject.SetActive(false);
        }
        else
        {
            desk_circle.SetActive(false);
            desk_square.SetActive(true);
            desk = desk_square.GetComponent<Image>();
            deskSpine.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// With HasAni, the desk appears 0.7 s later and its fade-in then shows the pan. With None, the
    /// pan is shown at once. Other types show neither. ChangePanImage runs last but before the 0.7
    /// s timer fires, so the timer fades whichever desk it picked.
    /// </summary>
    public override void ReActive()
    {
        //游戏界面显示WordRegion
        ShowWordRegionCanvasGroup(true);
        //不同情况下的ani播放
        switch (deskAniType)
        {
            case DeskAniType.None:
                HandleShouldHide(true, delay2);
                ShowPanCanvasGroup(true);
                break;
            case DeskAniType.HasAni:
                // HandleShouldHide adds a further 0.5 s to this delay before the panels slide in.
                HandleShouldHide(true, delay3);
                Timer.Schedule(this, 0.7f, delegate
                {
                    deskSpine.AnimationState.SetAnimation(1, "appear", false);
                    DeskTween(true);
                });
                break;
            default:
                HandleShouldHide(true, delay2);
                break;
        }

        loadData();
        UnityReportData.Loading_level();
        TextPreview.instance.SetText(string.Empty);

        ChangePanImage();
    }

    //关闭窗口需要调整的内容
    public override void CloseNeedDo()
    {
        //不管什么情况下开启该窗口都需要复议有AniType重置
        ResetDeskAni();
        // Makes the next visit play the desk appear animation unless SetDeskAniType changes it
        // before ReActive.
        SetDeskAniType(DeskAniType.HasAni);
        EventDispatcher.TriggerEvent(GlobalEvents.LineDrawerShow, false);
        EventDispatcher.TriggerEvent(GlobalEvents.LeaveGameCanvas);
    }

    /// <summary>
    /// Showing is instant, while hiding fades out over 0.2 s.
    /// </summary>
    public void ShowWordRegionCanvasGroup(bool show)
    {
        if (show)
        {
            wordRegionCanvasGroup.alpha = 1;
        }
        else
        {
            wordRegionCanvasGroup.DOFade(0f, 0.2f);
        }
    }

    public void ShowPanCanvasGroup(bool show)
    {
        if (show)
        {
            panCanvasGroup.DOFade(1, 0.2f);
        }
        else
        {
            panCanvasGroup.DOFade(0f, 0.2f);
        }
    }

    /// <summary>
    /// If DataManager is missing, world, subWorld and level keep the values from the previous load.
    /// </summary>
    void loadData()
    {
        DataReset();
        if (DataManager.Instance)
        {
            world = DataManager.Instance.LevelData.CurrentWorld;
            subWorld = DataManager.Instance.LevelData.CurrentSubWorld;
            level = DataManager.Instance.LevelData.CurrentLevel;
        }
        else
        {
            UnityReportData.PostUseExceptoin_new("loadData", "loadData DataManager.Instance is null");
        }

        // Builds a one-based background key. The first subworld of world 0 is keyed per level:
        // world 0, sub 0, level 4 gives "1_1_5". Elsewhere it is keyed per subworld: world 2, sub
        // 1 gives "3_2".
        if (world == 0 && subWorld == 0)
        {
            EventDispatcher.TriggerEvent<string, System.Action>(GlobalEvents.BackgroundChanged, string.Format("{0}_{1}_{2}", world + 1, subWorld + 1, level + 1), null);
        }
        else
        {
            EventDispatcher.TriggerEvent<string, System.Action>(GlobalEvents.BackgroundChanged, string.Format("{0}_{1}", world + 1, subWorld + 1), null);
        }

        if (GlobalGameValue.instance != null && GlobalGameValue.instance.isDailyLevel)//防止遍历的时候出现问题
        {
            try
            {
                // The daily puzzle is chosen by day of year modulo 120. Day 5 picks subworld 5,
                // day 125 picks subworld 5 again, and day 366 picks subworld 6.
                int todayOfYear = DateTime.Today.DayOfYear;
                int todayworld = todayOfYear % 120;
                
                if (GameLib.Instance.GetDailyWordLib())
                {
                    gameLevel = GameLib.Instance.GetDailyWordLib().worldlist[0].subworldlist[todayworld].gamelevellist[0];
                }
                else {
                    UnityReportData.PostUseExceptoin_new("loadData", "loadData GameLib.Instance.GetDailyWordLib() is null" + todayworld + Language.settings.defaultLangCode);
                }
            }
            catch (Exception)
            {
                // If the daily lookup throws, a random subworld from 0 to 119 is used instead.
                gameLevel = GameLib.Instance.GetDailyWordLib().worldlist[0].subworldlist[UnityEngine.Random.Range(0, 120)].gamelevellist[0];
            }
        }
        else
        {
            if (GameLib.Instance.GetWordLib())
            {
                // worldcount is the last valid world index. Clamping makes play beyond the last
                // world reuse the last world.
                worldcount = GameLib.Instance.GetWordLib().worldlist.Count - 1;
            }
            else {
                UnityReportData.PostUseExceptoin_new("loadData", "loadData GameLib.Instance.GetWordLib() is null" + Language.settings.defaultLangCode);
            }

            if (world > worldcount)
            {
                world = worldcount;
            }

            gameLevel = GameLib.Instance.GetWordLib().worldlist[world].subworldlist[subWorld].gamelevellist[level];
        }

        // This runs for daily levels too, so gameInfo, and with it the level name, always comes
        // from the regular library at the stored world and subworld.
        worldcount = GameLib.Instance.GetWordLib().worldlist.Count - 1;
        if (world > worldcount)
        {
            world = worldcount;
        }

        gameInfo = GameLib.Instance.GetWordLib().worldlist[world].subworldlist[subWorld].gameinfo;

        // With no level, a toast is shown and loading stops before the pan, word region, labels
        // and music are touched.
        if (gameLevel == null)
        {
            Toast.instance.ShowMessage("Oh! Awesome, new level is coming soon!", 10);
            return;
        }

        //加载游戏面板
        if (Pan.instance)
        {
            Pan.instance.Load(gameLevel.word);
        }
        else
        {
            UnityReportData.PostUseExceptoin_new("loadData", "loadData Pan.instance is null");
        }
        try {
            //加载游戏答案区域
           if(!WordRegion.instance)
            {
                UnityReportData.PostUseExceptoin_new("loadData", "loadData WordRegion.instance is null");
            }
            // Any failure while loading the word region sends the player to the home canvas and
            // skips the rest of setup.
            WordRegion.instance.Load(gameLevel);

        } catch (Exception) {
            //初始化错误，回到首页
            GoHomeCanvas();
            return;
        }
       

        // The no-ads sale icon is triggered at most once. The first load at a positive multiple of
        // 10 sets the persisted flag, so reaching 20 after 10 shows nothing.
        int absUnlockLevel = DataManager.Instance.LevelData.CurrentAbsUnlockLevel;
        if (absUnlockLevel > 0 && absUnlockLevel % 10 == 0 && !CPlayerPrefs.GetBool("ShowNoAdsSale", false))
        {
            CPlayerPrefs.SetBool("ShowNoAdsSale", true);
            if (AdsOnSaleIconCtrl.instance != null)
            {
                AdsOnSaleIconCtrl.instance.ShowSaleIcon();
            }
        }

        //当是第一关时开启引导
        if (DataManager.Instance.LevelData.CurrentWorld == 0 
            && DataManager.Instance.LevelData.CurrentSubWorld == 0 
            && DataManager.Instance.LevelData.CurrentLevel == 0 
            && !Prefs.hasPassGuide(0))
        {
            // The first-level guide waits 2.5 s so the word region is already loaded when it asks
            // for the first unshown word.
            Timer.Schedule(this, 2.5f, delegate
            {
                UserGuid.instance.AnswerWord = WordRegion.instance.GetFirstNoShowedWord(); // 让引导知道第一个字母是哪个
                UserGuid.instance.StartGuide();
            });
        }
        CUtils.SubWorldItemName = gameInfo.levelName;

        if (WordRegion.instance.isDailyLevel)
        {
            try
            {
                // Daily levels show the date instead of a level number, for example "March 5".
                AbslevelText.text = monthName[DateTime.Now.Month] + " " + DateTime.Now.Day;
            }
            catch (Exception)
            {
                if (AbslevelText)
                {
                    AbslevelText.text = "Daily Puzzle";
                }
            }
        }
        else
        {
            if (AbslevelText)
            {
                AbslevelText.text = " LEVEL " + DataManager.Instance.LevelData.CurrentAbsLevel;
            }
        }

        // The score label's parent is hidden when the score is zero on a normal, non-last level.
        // Otherwise OldScore is synced so the next PlayerScoreChanged tween starts from the value
        // shown.
        if (PlayerScore.Playerscore == 0 && !DataManager.Instance.LevelData.IsLastLevel() && !WordRegion.instance.isDailyLevel)//不是最后一关，不是每日挑战
        {
            if (levelNameText)
            {
                levelNameText.text = string.Empty;
                levelNameText.gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            if (levelNameText)
            {
                levelNameText.text = PlayerScore.Playerscore.ToString();
                levelNameText.gameObject.transform.parent.gameObject.SetActive(true);
            }
            OldScore = PlayerScore.Playerscore;
        }

        //Music
        if (WordRegion.instance.isDailyLevel)
        {
            Music.instance.Play(dailyMusic);
        }
        else
        {
            Music.instance.Play(musicByWorld[world]);
        }

        if (PromoteController.Instance != null)
        {
            PromoteController.Instance.ShowPromoteDialog();
        }
    }

    void GoHomeCanvas()
    {
        MyCanvasController.instance.ShowCanvas(MyCanvasType.Home, false);
    }

    protected override void Start()
    {
        base.Start();
        CatchunHandleException();
        if (CPlayerPrefs.GetBool("Show_Extra_Word", false))
        {
            ExtraWord.instance.ShowExtraWord(true);
        }
    }

    /// <summary>
    /// Repeat calls are ignored until loadData runs DataReset. The line drawer is hidden and the
    /// panels are snapped out immediately, before the delayed dialog.
    /// </summary>
    public void OnComplete(int correctTimes = 0)
    {
        if (isGameComplete)
        {
            return;
        }
        isGameComplete = true;

        //完成了当前关卡，没有发光的星星了。
        CPlayerPrefs.SetInt("FinishStarIndex", -1);

        EventDispatcher.TriggerEvent(GlobalEvents.LineDrawerShow, false);
        MainController.instance.SlideOptAtOnce(false);

        StartCoroutine(OnCompleteCor(correctTimes));
    }

    /// <summary>
    /// Waits 1.3 s when correctTimes is 0 and 2.0 s otherwise, plus 2.5 s more when the score is
    /// positive. For example, correctTimes 3 with a score of 50 waits 4.5 s. Daily levels keep the
    /// pan visible, while normal levels fade it out.
    /// </summary>
    IEnumerator OnCompleteCor(int correctTimes = 0)
    {
        float winDialogDelayTime = 1.3f;
        if (correctTimes == 0)
        { 
            winDialogDelayTime = 1.3f;
        }
        else
        {
            winDialogDelayTime = 2.0f;
        }
        yield return new WaitForSeconds(winDialogDelayTime);
        if (scorePack.gameObject.activeSelf)
        {
            scorePack.TriggerWinAni();
        }
        if (PlayerScore.Playerscore > 0 )
        {
            yield return new WaitForSeconds(2.5f);
        }
        if (GlobalGameValue.instance.isDailyLevel)
        {
            DialogController.instance.ShowDialog(DialogType.DailyWinDialog);
        }
        else
        {
            DialogController.instance.ShowDialog(DialogType.Win);
            ShowPanCanvasGroup(false);
        }
    }

    /// <summary>
    /// When showing, the panels are first snapped out, then slid in after delay plus 0.5 s. When
    /// hiding, they slide out after just the delay.
    /// </summary>
    public void HandleShouldHide(bool show, float delay = 0f)
    {
        //如果进去的时候会出现SlideAni，则先全部隐藏
        if (show)
        {
            SlideOptAtOnce(false);
            StartCoroutine(SlideOpt(show, delay + 0.5f));
        }
        else
        {
            StartCoroutine(SlideOpt(show, delay));
        }
    }

    public void SlideOptAtOnce(bool isIn)
    {
        for (int i = 0; i < slideAniList.Length; i++)
        {
            if (i == 1)
            {
                continue;
            }
            if (isIn)
            {
                slideAniList[i].SetLocalX(0);
            }
            else
            {
                slideAniList[i].SetLocalX(220);
            }
        }
    }

    void ResetSlideSlice()
    {
        slideSliceNum[0] = 2;
        slideSliceNum[1] = 2;
        slideSliceNum[2] = 2;
    }

    /// <summary>
    /// After the delay it refreshes the reward button, rate dialog and guides before moving any
    /// panel. Sliding in with counts 2,2,2 and six panels moves panels 0 and 1, pauses 0.15 s, then
    /// 2 and 3, pauses, then 4 and 5. Further panels stay on the last group index, and its count
    /// goes negative, so each one pauses.
    /// </summary>
    IEnumerator SlideOpt(bool isIn, float delay = 0f)
    {
        int slideSlideIndex = 0;
        ResetSlideSlice();

        yield return new WaitForSeconds(delay);

        SetRewardVideoButtonState();
        CheckDialog();
        bool hasUserGuide = CheckUserGuide();
        bool lineDrawerPending = true;

        // The availability handler is added each time this coroutine runs and is removed in
        // OnDestroy.
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnRewardedVideoAvailabilityChanged;
        
        if (isIn)
        {
            int i = 0;
            while (i < slideAniList.Length)
            {
                if (slideSlideIndex >= slideSliceNum.Length)
                {
                    slideSlideIndex = slideSliceNum.Length - 1;
                }
                slideSliceNum[slideSlideIndex]--;
                slideAniList[i].DOLocalMoveX(0, 0.5f).OnComplete(() =>
                {
                    // The tween shows the line drawer only when the player is not on the very
                    // first level with its guide still unpassed, and when CheckUserGuide opened no
                    // board.
                    if (DataManager.Instance.LevelData.CurrentWorld != 0 || DataManager.Instance.LevelData.CurrentSubWorld != 0 || DataManager.Instance.LevelData.CurrentLevel != 0 || Prefs.hasPassGuide(0))
                    {
                        // lineDrawerPending makes the first finished slide tween the only one that
                        // shows the line drawer.
                        if (!hasUserGuide && lineDrawerPending)
                        {
                            EventDispatcher.TriggerEvent(GlobalEvents.LineDrawerShow, true);
                            lineDrawerPending = false;
                        }
                    }
                });
                if (slideSliceNum[slideSlideIndex] <= 0)
                {
                    yield return new WaitForSeconds(0.15f);
                    slideSlideIndex++;
                }
                i++;
            }

            rewardVideoButton.transform.DOScale(Vector3.one, 0.5f);
        }
        else
        {
            int i = 0;
            while (i < slideAniList.Length)
            {
                if (i == 1)
                {
                    i++;
                    continue;
                }
                // Sliding out with counts 2,2,2 and index 1 skipped groups panels {0,2}, then
                // {3,4}, then {5,6}, with a 0.3 s pause after each group.
                slideSliceNum[slideSlideIndex]--;
                slideAniList[i].DOLocalMoveX(220, 0.15f);
                if (slideSliceNum[slideSlideIndex] <= 0)
                {
                    yield return new WaitForSeconds(0.3f);
                    slideSlideIndex++;
                }
                i++;
            }
            rewardVideoButton.transform.DOScale(Vector3.zero, 0.5f);
        }
        // Once every slide has been started, the word region rechecks whether the level is already
        // complete.
        WordRegion.instance.OnlyCheckComplete();
    }

    /// <summary>
    /// 若触发了UserGuide则返回ture,防止启动倒顺滑动画之后立刻出现
    /// </summary>
    /// <returns></returns>
    private bool CheckUserGuide()
    {
        // Levels 2, 11 and 9 of the first subworld each open their board once. The level 9 board
        // is skipped for players who removed ads.
        if (world == 0 && subWorld == 0 && level == 2 && !Prefs.hasPassGuide(2))
        {
            UserGuid.instance.ShowBoard(2, string.Empty);
            Prefs.setPassGuide(2);
            return true;
        }
        else if (world == 0 && subWorld == 0 && level == 11 && !Prefs.hasPassGuide(4))
        {
            // The level 11 board appears 1.5 s later, but the guide is marked passed right away.
            Timer.Schedule(this, 1.5f, delegate
            {
                UserGuid.instance.ShowBoard(4, string.Empty);
            });
            Prefs.setPassGuide(4);
            return true;
        }
        else if (world == 0 && subWorld == 0 && level == 9 && !Prefs.hasPassGuide(3) && !DataManager.Instance.PlayerData.IsRemoveAd)
        {
            UserGuid.instance.ShowBoard(3, string.Empty);
            Prefs.setPassGuide(3);
            return true;
        }
        return false;
    }

    public void CheckDialog()
    {
        int absLevel = DataManager.Instance.LevelData.CurrentAbsLevel;
        // At absolute levels 7 and 30, unrated players get the rate dialog, which replaces any
        // current dialog.
        if (absLevel == 7 || absLevel == 30)
        {
            if (!CUtils.IsGameRated())
            {
                DialogController.instance.ShowDialog(DialogType.rate, DialogShow.REPLACE_CURRENT);
            }
        }
    }

    //Unity报表捕捉顶层错误信息接口,虽然是独立出来的函数，但是不要改动这个函数的意义，要声明给NeedDo（）帮助我们定位错误意义
    void CatchunHandleException()
    {
        //可以捕捉到所有错误信息
        logCallback = delegate (string condition, string trace, LogType type)
        {
            // Only LogType.Exception messages are sent; errors and asserts are not. The handler is
            // added on each Start and removed at OnDestroy.
            if(type.ToString()== "Exception"){
                UnityReportData.PostUseExceptoin_new(condition, trace);
            }
        };
        // The callback is added on every Start, and OnDestroy removes only the last one stored.
        Application.logMessageReceived += logCallback;

        //语言上报
        UnityReportData.LanguageMayBeError();
        //用户做词类型
        UnityReportData.UserWordType();
    }

    public void ClickRewardVideoButton()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        // When offline, a toast is shown and the button is refreshed, and no ad is requested.
        if (!IronSourceAgent.GetNetReachAble())
        {
            Toast.instance.ShowMessage(Language.Get("CHECK_CONNECTION"),1.5f);
            SetRewardVideoButtonState();
            return;
        }
        // Defaults to 30 when the channel value is missing or not an integer, because the parse
        // failure is swallowed.
        int waitTime = 30;
        try
        {
            waitTime = int.Parse(ChannelAdsController.instance.channelAdsData.rewardVideoData.GameRewardVideoWaitTime);
        }
        catch (Exception)
        {

        }
        DialogController.instance.BindRewardVideoListener("game_rewarded_video", waitTime);
        ChannelAdsController.instance.ShowRewardBasedVideo();
        SetRewardVideoButtonState();
        //上报打点
        UnityReportData.GameRewardVideoButtonClick(DataManager.Instance.LevelData.CurrentAbsUnlockLevel, CUtils.GetUserType(), CUtils.GetShopType(), ChannelAdsController.instance.GetChannelKey());
    }

    /// <summary>
    /// When a video is available, the button is shown and its child "Button" gets the showReward
    /// controller, with an Animator added if there is none. Otherwise that Animator is destroyed
    /// and the button is hidden. Any exception also hides the button.
    /// </summary>
    public void SetRewardVideoButtonState()
    {
        try
        {
            if(ChannelAdsController.instance.GameVideoIsAvailable(DataManager.Instance.PlayerData.VideoShowTimes, string.Empty))
            {
                rewardVideoButton.SetActive(true);
                Animator animator = rewardVideoButton.transform.Find("Button").gameObject.GetComponent<Animator>();
                if(animator == null)
                {
                    animator = rewardVideoButton.transform.Find("Button").gameObject.AddComponent<Animator>();
                }
                animator.runtimeAnimatorController = showReward;
            }
            else
            {
                if(rewardVideoButton.transform.Find("Button").gameObject.GetComponent<Animator>()){
                    Destroy(rewardVideoButton.transform.Find("Button").gameObject.GetComponent<Animator>());
                }     
                rewardVideoButton.SetActive(false);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Game出现问题" + e.StackTrace);
            rewardVideoButton.SetActive(false);
        }
    }

    private void OnRewardedVideoAvailabilityChanged(bool isAvailable)
    {
        SetRewardVideoButtonState();
        Debug.Log("OnRewardedVideoAvailabilityChanged :" + isAvailable);
    }

    private void OnDestroy()
    {
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= OnRewardedVideoAvailabilityChanged;
        Application.logMessageReceived -= logCallback;
    }
}
