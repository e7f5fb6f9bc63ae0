/*
 * Runs the daily puzzle on top of the shared word-grid game. A butterfly sits on one hidden letter
 * cell, and finding the word that covers it catches the butterfly: the top progress bar counts it,
 * coins are credited and the butterfly moves on to the next hidden cell. Init restores saved
 * progress first, which may already rebuild the butterfly from a saved '2'. It places a fresh
 * butterfly on the first cell only when progress is empty or no cell carries the flag.
 * CheckAnswer, both hint overloads, MoveNextLetter, GoNextWord and ButterflyBeCatched all share
 * butterFlyCell and sceneButterfly, and each found word or hint ends in SaveLevelProgress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BetaLog;
using DG.Tweening;
using PlayLogic;
using UnityEngine;

public class DailyGame : BaseGame {
    [Header("玩法特有")]
    public DailyProgressBar _dailyProgressComp;
    /// <summary>
    /// Prefab used both for the butterfly on the board and for the copy that flies to the progress
    /// bar on a catch.
    /// </summary>
    public GameObject ButterflyGameObject;
    public PlayLogic.DailyWinDialog dailyWinDialog;

    private GameObject sceneButterfly;  //场景内的蝴蝶
    private Cell butterFlyCell; //吃掉蝴蝶时候的字母格子
    private string[] monthName = { string.Empty, "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

    public override void Init()
    {
        base.Init();
        // This must run before the butterfly checks below, because it may already place the
        // butterfly from a saved '2', which CheckHaveButterfly then finds.
        LoadLevelProgress();
        // Month names are indexed 1 to 12, so entry 0 is empty.
        levelName.text = monthName[DateTime.Now.Month] + " " + DateTime.Now.Day;
        ShowDailyComp();
        if (levelProgress.Length==0)
        {
            FirstButterFly();
        }
        else
        {
            CheckHaveButterfly();
        }
        _dailyProgressComp.Init(gameLevelData);
        CheckGameFinishAtBegin();
    }

    /// <summary>
    /// Reverts the last cell of cellsHad to hidden, drops the last found-answer index and moves the
    /// butterfly flag onto that reverted cell.
    /// </summary>
    public override void SetLastCellUnFinished()
    {
        Cell lastCell = cellsHad[cellsHad.Count-1];
        answerHasFindIndex.RemoveAt(answerHasFindIndex.Count-1);
        lastCell.isShown = false;
        lastCell.letterText.text = string.Empty;
        lastCell.AnswerImageAni.SetTrigger("Hide");
        lastCell.transform.SetParent(cellNotShowTrans);
        // The butterfly leaves the cell it was on, so only the reverted cell holds the flag.
        if (butterFlyCell != null)
        {
            butterFlyCell.hasButterfly = false;
        }
        lastCell.hasButterfly = true;
        butterFlyCell = null;
        if (sceneButterfly!=null)
        {
            Destroy(sceneButterfly);
        }
    }

    //检查是否存在蝴蝶字母被吃过的bug  异常后蝴蝶回到first
    private void CheckHaveButterfly()
    {
        Cell butterfly = null;
        foreach (Cell cell in cellsHad)
        {
            if (cell.hasButterfly)
            {
                butterfly = cell;
                break;
            }
        }

        if (butterfly == null)
        {
            FirstButterFly();
        }
    }

    /// <summary>
    /// 加载关卡进度
    /// </summary>
    private void LoadLevelProgress()
    {
        GetLevelProgress();
        if (levelProgress == null)
        {
            CreateLevelProgress();
            return;
        }
        else if (levelProgress.Length > 0)
        {
            // i indexes words and j counts cells within a word. For example, saved "1200" for a
            // four-cell word shows cell 0, puts the butterfly on cell 1 and leaves cells 2 and 3
            // hidden. Words or cells past the saved string lengths stay hidden.
            for (var i = 0; i < cellsDictionary.Count; i++)
            {
                if (levelProgress.Length > i)
                {
                    var j = 0;
                    foreach (var cell in cellsDictionary[i])
                    {
                        if (levelProgress[i].Length > j && levelProgress[i][j] == '1')
                        {
                            cell.SetShown(0);
                            cell.transform.SetParent(cellShowTrans);
                            cell.letterText.text = cell.letter;
                            cell.ShowColorProgress();
                        }
                        else if (levelProgress[i].Length > j && levelProgress[i][j] == '2'
                            && sceneButterfly == null)
                        {
                            sceneButterfly = Instantiate(ButterflyGameObject);
                            sceneButterfly.GetComponent<Flower>().SetparentTrans(cell.transform);
                            butterFlyCell = cell;
                            cell.hasButterfly = true;
                        }
                        j++;
                    }
                }
            }
        }
        else
        {
            CreateLevelProgress();
        }
        CheckFindAnswer();
    }

    /// <summary>
    /// Daily玩法的顶部进度条 
    /// </summary>
    private void ShowDailyComp()
    {
        _dailyProgressComp.gameObject.SetActive(true);
    }

    /// <summary>
    /// 吃掉蝴蝶 移动到下个字母背景处
    /// </summary>
    private void MoveNextLetter()
    {
        Cell cell = null;
        int currentIndex = cellsHad.IndexOf(butterFlyCell);
        butterFlyCell.hasButterfly = false;
        bool isSolve = false;
        for (var i = 0; i < cellsDictionary.Count; i++)
        {
            if (cellsDictionary[i].Contains(butterFlyCell))
            {
                Cell unshowCell = null;
               
                // unshowCell ends as the last hidden cell of the word, but only whether it is null
                // is used.
                foreach (var cellData in cellsDictionary[i])
                {
                    if (!cellData.isShown)
                    {
                        unshowCell = cellData;
                    }
                }
                
                if (unshowCell == null)
                {
                    isSolve = true;
                }
            }
        }

        if (isSolve)
        {
            ButterflyBeCatched();
        }
        else
        {
            // The butterfly moves on to the next hidden cell in cellsHad order, and past the last
            // one to the first hidden cell; its word is not solved, so one is left.
            currentIndex = cellsHad.FindIndex(currentIndex + 1, item => !item.isShown);
            // Example: with the butterfly at index 3 and hidden cells at 1 and 5, the search from
            // 4 gives 5. If only 1 is hidden, the search returns -1 and the wrap-around search
            // gives 1.
            if (currentIndex == -1)
            {
                currentIndex = cellsHad.FindIndex(item => !item.isShown);
            }
            if (currentIndex != -1)
            {
                Animator animator = sceneButterfly.GetComponent<Animator>();
                Flower flower = sceneButterfly.GetComponent<Flower>();
                if (!sceneButterfly || !animator || !flower)
                {
                    return;
                }
                animator.SetTrigger("new");
                cell = cellsHad[currentIndex];
                flower.SetparentTrans(cell.transform.transform);
                butterFlyCell = cell;
                cell.hasButterfly = true;
            }
        }
    }

    /// <summary>
    /// 将已找到的字母按照格子的接口存入
    /// </summary>
    public override void HintCellOpt(Cell cell)
    {
        base.HintCellOpt(cell);
        if (cell.hasButterfly)
            if (butterFlyCell)
                MoveNextLetter();
        SaveLevelProgress();
        CheckComplete();
    }

    /// <summary>
    /// 将已找到的一组字母按照格子的接口存入
    /// </summary>
    public override void HintCellOpt(List<Cell> cells)
    {
        base.HintCellOpt(cells);
        foreach (Cell cell in cells)
        {
            // Only one move is made per hint group, even if several hinted cells carry the
            // butterfly flag; with no butterfly cell set there is nothing to move, as in the
            // single-cell overload.
            if (cell.hasButterfly && butterFlyCell)
            {
                MoveNextLetter();
                break;
            }
        }
        SaveLevelProgress();
        CheckComplete();
    }
    /// <summary>
    /// 检查单词是否正确 检查是否已存在 存储单词格子获取索引
    /// </summary>
    public override void AnswerCheckList(string word)
    {
        if (!CheckAnswer(word))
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

            if (AppFacade.Instance.GetDataManager().PlayerData.WordWrongTimes
                >= AppFacade.Instance.GetDataManager().BusinessData.ConfigData.ADsConfig.GamePlayRewardVideoConfig.WrongTimes)
            {
                LevelMaster.instance.CheckTVButton_IgnoreCD();
            }
            if (AppFacade.Instance.GetDataManager().PlayerData.WordWrongTimes
                >= Convert.ToInt32(_iapStore.SpecialOfferPopupWrongTime))
            {
                PromoteController.Instance.ShowPromoteDialog();
            }
        }
    }
    /// <summary>
    /// The win-dialog flag set here is cleared again by DailyWinDialog.NextButton.
    /// </summary>
    public override void GameComplete()
    {
        StaticUI.Instance.isWinDialogShowing = true;
        base.GameComplete();
        StartCoroutine(OnCompleteCor());
    }

    /// <summary>
    /// Waits an extra 1.5 s while a combo is still running, then triggers the score animation and
    /// waits winDialogDelayTime. Saved progress is cleared only when LevelData reports the last
    /// level.
    /// </summary>
    private IEnumerator OnCompleteCor()
    {
        if (_comboManager.IsComboStatus())
        {
            yield return new WaitForSeconds(1.5f);
        }
        
        scorePack.TriggerWinAni();
        yield return new WaitForSeconds(winDialogDelayTime);
        if (AppFacade.Instance.GetDataManager().LevelData.IsLastLevel())
        {
            ClearLevelProgress();
        }

        Sound.instance.Play(Sound.Others.WinPopup, 1f);
        Log.Info("弹出每日挑战win界面");
        dailyWinDialog.gameObject.SetActive(true);
        gameAniComp.WinDialogPopupOpt();
    }

    /// <summary>
    /// Returns true for any word in the answer list, whether new or repeated, and false otherwise.
    /// A new word reveals each of its cells with a staggered animation index. It is a catch if any
    /// of those cells, or an overlapping twin of one, carries the butterfly.
    /// </summary>
    public override bool CheckAnswer(string word)
    {
        bool catchesButterfly = false; 
        int index = gameLevelData.answerList.IndexOf(word);
        if (index != -1)
        { 
            //答案已经存在
            if (answerHasFindIndex.Contains(index))
            { 
                Sound.instance.Play(Sound.Others.Repeat,1);
                ExistCellAnimation(index);
                //广播事件
                if (ExistAnswer != null) ExistAnswer();
            }
            //答案没有存在，将该格子存储众。
            else
            {
                Sound.instance.Play(Sound.Others.Match, 1);
                answerHasFindIndex.Add(index);
                scoreComp.GetOneWord();
                AppFacade.Instance.GetDataManager().PlayerData.WordWrongTimes = 0;
                int i = 0;
                foreach (Cell item in cellsDictionary[index])
                {
                    if (item.hasButterfly || item.overLappingCell.Exists(twin => twin.hasButterfly))
                    {
                        // Finding a word over the butterfly's square catches it.
                        catchesButterfly = true;
                    }

                    item.AnswerAnimate(i); 
                    item.SetShown(0);
                    item.transform.SetParent(cellShowTrans);
                    ShowOverlappingCells(item);
                    i += 1;
                }
                if (RightAnswer != null) RightAnswer();
                // CheckNewFindAnswer gives other answers completed by the cells just revealed. For
                // example, one word that completes two others calls Combo(3); their indices are
                // added only after that call.
                List<int> comboIdx = CheckNewFindAnswer();
                _comboManager.Combo(1 + comboIdx.Count);
                foreach (int idx in comboIdx)
                {
                    answerHasFindIndex.Add(idx);
                }

                // The catch runs after all cells are shown, so GoNextWord picks a hidden cell
                // outside this word, and it runs before saving so the new position is stored.
                if (catchesButterfly)
                {
                    ButterflyBeCatched();
                }
                SaveLevelProgress();
                CheckComplete();
            }
            return true;
        }
        return false;
    }

    protected override void GetLevelProgress()
    {
        base.GetLevelProgress();
        // Replaces whatever the base call loaded with the daily-specific progress array.
        levelProgress = AppFacade.Instance.GetDataManager().LevelData.DailyLevelProgress;
    }

    protected override void ClearLevelProgress()
    {
        // Deletes only this prefs key and does not call the base method.
        CPlayerPrefs.DeleteKey("Daily_level_progress");
    }

    /// <summary>
    /// Daily特殊取值存储
    /// </summary>
    protected override void SaveLevelProgress()
    {
        base.SaveLevelProgress();
        List<string> progress = new List<string>();
        for (var i = 0; i < cellsDictionary.Count; i++)
        {
            var step = new StringBuilder();
            foreach (var item in cellsDictionary[i])
            {
                if (item.hasButterfly)
                {
                    step.Append('2');
                }
                else
                {
                    step.Append(item.isShown ? '1' : '0');
                }
            }
            progress.Add(step.ToString());
        }
        AppFacade.Instance.GetDataManager().LevelData.DailyLevelProgress = progress.ToArray();
    }

    /// <summary>
    /// 切换下一个单词
    /// </summary>
    private void GoNextWord()
    {
        foreach (var item in cellsHad)
        {
            if (item.hasButterfly)
                item.hasButterfly = false;
        }
        Cell cellEmpty = null;
        foreach (var item in cellsHad)
        {
            if (!item.isShown)
            {
                cellEmpty = item;
                sceneButterfly.GetComponent<Flower>().SetparentTrans(item.transform.transform);
                sceneButterfly.GetComponent<Flower>().AnimatorFly("new");
                butterFlyCell = item;
                item.hasButterfly = true;
                break;
            }
        }
        if (cellEmpty == null && sceneButterfly != null)
        {
            Destroy(sceneButterfly);
        }
    }

    /// <summary>
    /// 创建假蝴蝶从场景蝴蝶NextMe位置飞向上方进度条
    /// </summary>
    private void ButterflyBeCatched()
    {
        GameObject FlowerGameObject = sceneButterfly != null ? Instantiate(ButterflyGameObject) : null;
        // The 5-coin reward and the progress bar count only apply while a scene butterfly exists;
        // otherwise no copy is made.
        if (FlowerGameObject != null && sceneButterfly != null)
        {
            FlowerGameObject.GetComponent<Flower>().setRect(sceneButterfly.transform.parent.GetComponent<RectTransform>());
            FlowerGameObject.transform.position = sceneButterfly.transform.position;
            FlowerGameObject.GetComponent<Flower>().MoveBeCatched(_dailyProgressComp);
            _dailyProgressComp.CatchedButterfly(1);
            GoNextWord();
            AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(5);
            LevelMaster.instance.userGuide.InitUserGuide(PlayLogic.UserGuid.GuideType.DailyMore);
        }
    }

    /// <summary>
    /// 第一个蝴蝶
    /// </summary>
    private void FirstButterFly()
    {
        sceneButterfly = Instantiate(ButterflyGameObject);
        sceneButterfly.GetComponent<Flower>().SetparentTrans(cellsDictionary[0][0].transform);
        butterFlyCell = cellsDictionary[0][0];
        butterFlyCell.hasButterfly = true;

        if (!CPlayerPrefs.GetBool("noviceguidance_dailyword", false))
        {
            LevelMaster.instance.userGuide.InitUserGuide(PlayLogic.UserGuid.GuideType.DailyWord);
            CPlayerPrefs.SetBool("noviceguidance_dailyword", true);
        }
    }

    /// <summary>
    /// Fills every cell with '0', so the butterfly is not recorded until the next
    /// SaveLevelProgress.
    /// </summary>
    protected override void CreateLevelProgress()
    {
        base.CreateLevelProgress();
        List<string> listProgress = new List<string>();
        for (var i = 0; i < cellsDictionary.Count; i++)
        {
            var step = new StringBuilder();
            foreach (var item in cellsDictionary[i])
            {
                step.Append('0');
            }
            //字符串生成添加
            listProgress.Add(step.ToString());
        }
        AppFacade.Instance.GetDataManager().LevelData.DailyLevelProgress = listProgress.ToArray();
    }
}
