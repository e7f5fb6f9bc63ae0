/*
 * Runs the classic word mode on top of BaseGame. Init restores or creates saved progress, but only
 * for a level where IsLastLevel is true, and then shows the extra-word panel. Progress is one
 * string per word, with one character per cell: '2' for a coin, '1' for shown and '0' for hidden.
 * Each hint saves progress and then checks for completion. GameComplete advances the level indices
 * in CheckUnlock and opens the win dialog. For a last level it waits for OnCalculateFinish, which
 * runs either directly or from the ComboScoreAdded event while a combo is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using EasyMobile;
using PlayLogic;
using UnityEngine;
using UnityEngine.UI;
using ZKWCryptoPlayerPrefs;
using Tweener = DG.Tweening.Tweener;

public class ClassicGame : BaseGame
{
    [Header("玩法特有")]
    public ExtraWordComponent _extraWord;
    public GameObject _extraWordIcon;
    public PlayLogic.WinDialog winDialog;
    //单词答案
    private string _word;
    
    //等待计算结束的标志
    private bool waitForCalculateFinish;
    /// <summary>
    /// OnCalculateFinish stays subscribed to ComboScoreAdded until OnDestroy removes it.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.ComboScoreAdded,OnCalculateFinish);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.ComboScoreAdded,OnCalculateFinish);
    }

    /// <summary>
    /// _isLastLevel must be set before LoadLevelProgress, because CreateLevelProgress returns early
    /// while it is false.
    /// </summary>
    public override void Init()
    {
        base.Init();

        _isLastLevel = AppFacade.Instance.GetDataManager().LevelData.IsLastLevel();
        LoadLevelProgress();
        levelName.text = "LEVEL " + AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel;

        ShowExtraWordComp();
        CheckGameFinishAtBegin();
        PerGameInitial.GameBeginningCheck();
    }

    
    /// <summary>
    /// Coins go only on the last word group, and only when starTag is 1 on a last level. A group of
    /// 4 cells gets a stagger of 0.15 seconds, so its stars appear at 1.0, 1.15, 1.3 and 1.45
    /// seconds. The guide runs once and is then marked done in CPlayerPrefs.
    /// </summary>
    private void ShowCoinWord()
    {
        bool twoStar = AppFacade.Instance.GetDataManager().LevelData.gameLevelData.starTag == 1;
        if(twoStar&&AppFacade.Instance.GetDataManager().LevelData.IsLastLevel())
        {
            foreach (Cell cell in cellsDictionary[cellsDictionary.Count - 1])
            {
                cell.ShowCoin(0.6f / cellsDictionary[cellsDictionary.Count - 1].Count);
            }
            //新手引导，接金币
            if (!CPlayerPrefs.GetBool("noviceguidance_challengeword", false))
            {
                Timer.Schedule(this, 1.5f, () =>
                {
                    LevelMaster.instance.userGuide.InitUserGuide(PlayLogic.UserGuid.GuideType.ChallengeWord);
                    CPlayerPrefs.SetBool("noviceguidance_challengeword", true);
                });
            }
        }
    }
    
    /// <summary>
    /// A null progress means a fresh start: coins are placed, progress is created and the method
    /// returns before CheckFindAnswer. An empty array is also treated as fresh, but it still
    /// reaches CheckFindAnswer.
    /// </summary>
    private void LoadLevelProgress()
    {
        GetLevelProgress();
        if (levelProgress == null)
        {
            BetaLog.Log.Error("the level progress is null devmark");
            ShowCoinWord();
            CreateLevelProgress();
            return;
        }
        //当前游戏是最后一关
        if (levelProgress.Length > 0)
        {
            BetaLog.Log.Error("the level progress is exist devmark");
            for (int i = 0; i < cellsDictionary.Count; i++)
            {
                // Saved strings are read character by character. For example, "120" shows cell 0,
                // puts a coin on cell 1 and leaves cell 2 hidden. Words or characters beyond the
                // saved data stay untouched.
                if (levelProgress.Length > i)
                {
                    int j = 0;
                    foreach (Cell cell in cellsDictionary[i])
                    {
                        if (levelProgress[i].Length > j && levelProgress[i][j] == '1')
                        {
                            cell.SetShown();
                            cell.transform.SetParent(cellShowTrans);
                            cell.letterText.text = cell.letter;
                            cell.ShowColorProgress();
                        }
                        else if (levelProgress[i].Length > j && levelProgress[i][j] == '2')
                        {
                            // Restored coins use the stagger of the last word group, whichever
                            // group they belong to.
                            cell.ShowCoin(0.6f / cellsDictionary[cellsDictionary.Count - 1].Count);
                        }

                        j++;
                    }
                }
                else
                {
                }
            }
        }
        else
        {
            BetaLog.Log.Error("the level progress is 0 length devmark");
            ShowCoinWord();
            CreateLevelProgress();
        }

        CheckFindAnswer();
    }

    /// <summary>
    /// 展示额外的字格
    /// </summary>
    private void ShowExtraWordComp()
    {
        _extraWord.Init();
        //额外字格功能已解锁
        if (CPlayerPrefs.GetBool("Unlock_ExtraWord",false))
        {
            _extraWord.ShowExtraWord(true);
        }
        else
        {
            _extraWord.ShowExtraWord(false);
        }
    }
    
    /// <summary>
    /// 游戏完成的时候调用
    /// </summary>
    public override void GameComplete()
    {
        // The win-dialog flag is raised first. CheckUnlock advances the level indices before the
        // completion coroutine runs, and the data-sync call runs right after the coroutine starts.
        MonoSingleton<StaticUI>.Instance.isWinDialogShowing = true;
        base.GameComplete();
        CheckUnlock();
        StartCoroutine(OnCompleteCor());
        AppFacade.Instance.GetDataSyncManager().OnCompleteLevel();
    }

    private IEnumerator OnCompleteCor()
    {
        //答对了金币词
        if (lastWordIsCoin)
        {
            yield return new WaitForSeconds(0.8f);
            gameAniComp.HandleSlideOpt(false);
        }

        // For a last level, the win dialog opens only through OnCalculateFinish. Outside a combo
        // it is called directly; in a combo it is expected to come from the ComboScoreAdded event.
        if (_isLastLevel)
        {
            // The level is done, so its saved progress is deleted and a replay starts fresh.
            ClearLevelProgress();
            
            //combo
            if (!_comboManager.IsComboStatus())
            {
                OnCalculateFinish();
                BetaLog.Log.Error("devmark run the on not combo");
            }
            else
            {
                //等待计算完成
                BetaLog.Log.Error("devmark run the on combo");
            }
        }
        else
        {
            // This sets the shared delay field, which ShowWinDialog also reads on the last-level
            // path.
            winDialogDelayTime = 1.5f;
            yield return new WaitForSeconds(winDialogDelayTime);
            Sound.instance.Play(Sound.Others.WinPopup);
            winDialog.gameObject.SetActive(true);
            gameAniComp.WinDialogPopupOpt();
        }
    }

    private void OnCalculateFinish()
    {
        BetaLog.Log.Error("devmark run the on calculatefinish");
        // The isFinish guard matters because ComboScoreAdded can fire during play, not only after
        // the level ends.
        if (isFinish)
        {
            BetaLog.Log.Error("devmark success run the on calculatefinish");
            Debug.LogError("结算完成");
            OnPiggyBankFinish();
        }
    }

    #region 判断单词输入是否正确

    public override bool CheckAnswer(string word)
    {
        return base.CheckAnswer(word);
    }

    /// <summary>
    /// 根据点击情况拼接并检查单词是否正确与是否为额外词
    /// </summary>
    /// <param name="word">玩家选择的单词</param>
    public override void AnswerCheckList(string word)
    {
        // Because of short-circuiting, the extra-word check runs only when the main answer check
        // fails. The wrong-answer steps run only when both fail.
        if (!CheckAnswer(word) && !CheckExtraWordAnswer(word))
        {
            AppFacade.Instance.GetDataManager().PlayerData.WordWrongTimes++;

            if (WrongAnswer != null)
            {
                WrongAnswer();
            }

            if (_comboManager != null)
            {
                _comboManager.BreakCombo();
            }

            //新手引导，首次输错字母
            if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel == 1 &&
                !CPlayerPrefs.GetBool("noviceguidance_firstlevel", false))
            {
                LevelMaster.instance.userGuide.InitUserGuide(PlayLogic.UserGuid.GuideType.FirstWord);
            }
            
        
            
            //tvButton出现
            if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData!=null&&AppFacade.Instance.GetDataManager().BusinessData.ConfigData.ADsConfig!=null&&
                AppFacade.Instance.GetDataManager().BusinessData.ConfigData.ADsConfig.GamePlayRewardVideoConfig!=null&&
                AppFacade.Instance.GetDataManager().PlayerData.WordWrongTimes>=AppFacade.Instance.GetDataManager().BusinessData.ConfigData.ADsConfig.GamePlayRewardVideoConfig.WrongTimes)
            {
                LevelMaster.instance.CheckTVButton_IgnoreCD();
            }

            // Reaching the threshold shows the promotion and resets the wrong-answer counter to
            // zero; the TV-button branch above does not reset it.
            if (_iapStore != null &&
                AppFacade.Instance.GetDataManager().PlayerData.WordWrongTimes >=
                Convert.ToInt32(_iapStore.SpecialOfferPopupWrongTime))
            {
                PromoteController.Instance.ShowPromoteDialog();
                AppFacade.Instance.GetDataManager().PlayerData.WordWrongTimes = 0;
            }
        }
    }

    /// <summary>
    /// 检查单词是否为额外词
    /// </summary>
    /// <returns></returns>
    public bool CheckExtraWordAnswer(string word)
    {
        //额外字格的下标
        int extraWordIndex = gameLevelData.extraWordList.IndexOf(word);
        // A repeated extra word adds a wrong count and plays the repeat sound, but it still
        // returns true. AnswerCheckList therefore does not break the combo or run its other
        // wrong-answer steps.
        if (extraWordIndex != -1)
        {
            if (_extraWord.CheckIfWordHasFind(word))
            {
                AppFacade.Instance.GetDataManager().PlayerData.WordWrongTimes++;
                Sound.instance.Play(Sound.Others.Repeat);
                if (ExistAnswer != null)
                {
                    ExistAnswer();
                }
            }
            else
            {
                Sound.instance.Play(Sound.Others.Match);
                extraWordHasFindIndex.Add(extraWordIndex);
                if (RightAnswer != null)
                {
                    RightAnswer();
                }
                PerGameInitial.FindExtraWord();
            }

            return true;
        }

        return false;
    }

    #endregion

    #region 场景进度存储相关

    //读取上次玩游戏的时候所有没有过关卡的进度
    protected override void GetLevelProgress()
    {
        // Only a last level keeps stored progress; any other level gets null, which sends
        // LoadLevelProgress down its fresh-start path.
        base.GetLevelProgress();
        //最后一关有进度存储-109
        if (AppFacade.Instance.GetDataManager().LevelData.IsLastLevel())
        {
            levelProgress = AppFacade.Instance.GetDataManager().LevelData.LevelProgress;
        }
        else
        {
            levelProgress = null;
        }
    }
    
    protected override void ClearLevelProgress()
    {
        CPlayerPrefs.DeleteKey("level_progress");
    }

    /// <summary>
    /// 保存最后一关的游戏进度
    /// </summary>
    protected override void SaveLevelProgress()
    {
        // Each word becomes one string, with coin status checked before shown status. For example,
        // cells that are coin, shown and hidden give "210".
        base.SaveLevelProgress();

        if (_isLastLevel)
        {
            List<string> listString = new List<string>();
            for (int i = 0; i < cellsDictionary.Count; i++)
            {
                StringBuilder sb = new StringBuilder();
                foreach (Cell cell in cellsDictionary[i])
                {
                    if (cell.isCoin)
                    {
                        sb.Append('2');
                    }
                    else
                    {
                        sb.Append(cell.isShown ? '1' : '0');
                    }
                }

                listString.Add(sb.ToString());
            }

            AppFacade.Instance.GetDataManager().LevelData.LevelProgress = listString.ToArray();
        }
    }

    /// <summary>
    /// 额外提示词的opt，并且在最后一个字格显示后调用场景进度
    /// </summary>
    public override void HintCellOpt(Cell cell)
    {
        // Progress is saved before CheckComplete, so a completion that follows can clear it.
        base.HintCellOpt(cell);
        //如果是最后一关才存储游戏进度
        
        SaveLevelProgress();
        CheckComplete();
    }

    public override void HintCellOpt(List<Cell> cells)
    {
        base.HintCellOpt(cells);
        SaveLevelProgress();
        CheckComplete();
    }

    protected override void CreateLevelProgress()
    {
        // Returns without writing anything unless the level is a last level; the encoding matches
        // SaveLevelProgress.
        if (!_isLastLevel)
        {
            return;
        }
        base.CreateLevelProgress();
        List<string> listString = new List<string>();
        for (int i = 0; i < cellsDictionary.Count; i++)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Cell cell in cellsDictionary[i])
            {
                if (cell.isCoin)
                {
                    sb.Append('2');
                }
                else
                {
                    sb.Append(cell.isShown ? '1' : '0');
                }
            }

            listString.Add(sb.ToString());
        }

        AppFacade.Instance.GetDataManager().LevelData.LevelProgress = listString.ToArray();
    }

    private void CheckUnlock()
    {
        // Nothing is advanced once every level has been passed.
        if (AppFacade.Instance.GetDataManager().LevelData.HasPassAllLevel())
        {
            return;
        }
        
        // The static flags and isLastLevel are read before the indices change, so they describe
        // the level just finished.
        PlayLogic.WinDialog.isSubWorldLastLevel = AppFacade.Instance.GetDataManager().LevelData.IsSubWorldLastLevel();
        PlayLogic.WinDialog.isLastLevel = AppFacade.Instance.GetDataManager().LevelData.IsLastLevel();

        int subWorldIndex = AppFacade.Instance.GetDataManager().LevelData.CurrentSubWorld;
        int worldIndex = AppFacade.Instance.GetDataManager().LevelData.CurrentWorld;
        int levelIndex = AppFacade.Instance.GetDataManager().LevelData.CurrentLevel;
        bool isLastLevel = AppFacade.Instance.GetDataManager().LevelData.IsLastLevel();
        
        int levelCount = AppFacade.Instance.GetDataManager().WordData.WordInfo
            .GetGameLevelCount(worldIndex, subWorldIndex);
        // The level index wraps. For example, with 10 levels, index 9 goes to 0, which moves the
        // sub-world forward. Sub-world 4 wraps to 0 and increases the world by one.
        AppFacade.Instance.GetDataManager().LevelData.CurrentLevel = (levelIndex + 1) % levelCount;

        if (levelIndex == levelCount -1 )
        {
            AppFacade.Instance.GetDataManager().LevelData.CurrentSubWorld = (subWorldIndex+1) % 5;
            //子世界完成
            if (subWorldIndex == 4)
            {
                AppFacade.Instance.GetDataManager().LevelData.CurrentWorld += 1;
            }

            AppFacade.Instance.GetResourceManager().LoadNextBackGroundTexutre();
        }

        //解锁世界
        if (isLastLevel)
        {
            AppFacade.Instance.GetDataManager().LevelData.UnlockedWorld =
                AppFacade.Instance.GetDataManager().LevelData.CurrentWorld;
            AppFacade.Instance.GetDataManager().LevelData.UnlockedSubWorld =
                AppFacade.Instance.GetDataManager().LevelData.CurrentSubWorld;
            AppFacade.Instance.GetDataManager().LevelData.UnlockedLevel =
                AppFacade.Instance.GetDataManager().LevelData.CurrentLevel;
            AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel = false;
            AppFacade.Instance.GetDataManager().LevelData.CurrentLevelType = LevelData.LevelType.Default;

            AppFacade.Instance.GetDataManager().PlayerData.CompleteLevelPerDay += 1;
        }
    }

    #endregion

    //游戏胜利，会显示胜利界面
    private void OnPiggyBankFinish()
    {
        StartCoroutine(ShowWinDialog());
    }

    //显示胜利界面的奖励部分，跟着WinDialog弹出效果播放
    IEnumerator ShowWinDialog()
    {
        // The score-pack win animation starts first; the dialog opens after winDialogDelayTime.
        scorePack.TriggerWinAni();
        yield return new WaitForSeconds(winDialogDelayTime);
        Sound.instance.Play(Sound.Others.WinPopup);
        winDialog.gameObject.SetActive(true);
        gameAniComp.WinDialogPopupOpt();
    }
}
