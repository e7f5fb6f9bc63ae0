using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩法基类：按关卡数据摆出字格和转盘，检查答案，记录进度，判断过关
/// <para>cellsDictionary, answerList, levelProgress and the layout share one order: entry i is the
/// i-th answer. Where two answers cross, each has its own cell on the shared square; the first one
/// laid is the main cell, and revealing either reveals the other.</para>
/// </summary>
public abstract class BaseGame : MonoBehaviour
{
    [Header("基础组件")]
    public Text levelName;
    public CellPool cellPool;
    public RectTransform wordRegion;
    public Transform cellShowTrans;
    public Transform cellNotShowTrans;
    public Transform textPreviewTrans;
    public Transform flyMidTrans;
    public Transform rubyBalance;
    public Pan _pan;
    public SkillManager _skillManager;
    public ComboManager _comboManager;
    public GameAniComp gameAniComp;
    public ScorePack scorePack;
    public ScoreComp scoreComp;
    public float winDialogDelayTime = 2f;

    public Action RightAnswer;
    public Action WrongAnswer;
    public Action ExistAnswer;

    protected LevelData.GameLevelData gameLevelData;
    protected Dictionary<int, List<Cell>> cellsDictionary = new Dictionary<int, List<Cell>>();
    protected List<Cell> cellsHad = new List<Cell>();
    protected List<int> answerHasFindIndex = new List<int>();
    protected List<int> extraWordHasFindIndex = new List<int>();
    protected string[] levelProgress;
    protected IapStore _iapStore;
    protected bool _isLastLevel;
    protected bool isFinish;
    protected bool lastWordIsCoin;

    private DateTime startTime;

    protected virtual void Start()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    /// <summary>
    /// Lays out the board and the pan for the level LevelData has loaded.
    /// </summary>
    public virtual void Init()
    {
        gameLevelData = AppFacade.Instance.GetDataManager().LevelData.gameLevelData;
        if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData != null)
        {
            _iapStore = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
        }
        startTime = DateTime.Now;
        PlayerScore.Playerscore = 0;

        LayoutCells();
        cellPool.DeleteUnUsedCell();

        _pan.Load(gameLevelData.word);
        RightAnswer += _pan.lineDrawer.OnRightAnswer;
        WrongAnswer += _pan.lineDrawer.OnWrongAnswer;
        ExistAnswer += _pan.lineDrawer.OnExistAnswer;

        _skillManager.InitStatus();
        gameAniComp.GameStartOpt();
    }

    /// <summary>
    /// Cells are sized to fit the word region, with a gap of 2% of a cell between them, and the
    /// grid is centred in the region.
    /// </summary>
    private void LayoutCells()
    {
        AnswerLayout layout = gameLevelData.layout;
        int maxRow = layout.GetMaxRow();
        int maxCol = layout.GetMaxCol();
        Rect area = wordRegion.rect;
        float cellSize = Mathf.Min(area.height / (maxRow + (maxRow - 1) * 0.02f), area.width / (maxCol + (maxCol - 1) * 0.02f));
        float gridWidth = maxCol * cellSize + (maxCol - 1) * cellSize * 0.02f;
        float gridHeight = maxRow * cellSize + (maxRow - 1) * cellSize * 0.02f;

        Dictionary<int, List<Cell>> squares = new Dictionary<int, List<Cell>>();
        for (int i = 0; i < layout.data.Count; i++)
        {
            AnswerInfo info = layout.data[i];
            List<Cell> cells = new List<Cell>();
            for (int j = 0; j < info.answer.Length; j++)
            {
                Cell cell = cellPool.GetCell();
                cell.transform.SetParent(cellNotShowTrans, false);
                cell.letter = info.answer[j].ToString().ToUpper();
                cell.letterText.text = string.Empty;
                cell.cellIndex = j;
                cell.lineIndex = i;
                cell.row = info.isHorizontal == 1 ? info.firstLetterRow : info.firstLetterRow + j;
                cell.col = info.isHorizontal == 1 ? info.firstLetterCol + j : info.firstLetterCol;
                cell.name = "Cell_" + cell.row + "_" + cell.col;
                cell.TextPreviewTrans = textPreviewTrans;
                cell.flyMidTrans = flyMidTrans;
                cell.rubyBalance = rubyBalance;

                cell.transform.localPosition = new Vector3(
                    -0.5f * gridWidth + cell.col * cellSize * 1.02f + 0.5f * cellSize,
                    0.5f * gridHeight - cell.row * cellSize * 1.02f - 0.5f * cellSize, 0);
                ((RectTransform)cell.transform).sizeDelta = new Vector2(cellSize, cellSize);
                cell.originCellLocalPosition = cell.transform.localPosition;
                cell.originLetterScale = cell.letterText.transform.localScale;

                int square = cell.row * 1000 + cell.col;
                if (!squares.ContainsKey(square))
                {
                    squares[square] = new List<Cell>();
                }
                squares[square].Add(cell);
                cells.Add(cell);
                cellsHad.Add(cell);
            }
            cellsDictionary[i] = cells;
        }

        foreach (List<Cell> shared in squares.Values)
        {
            if (shared.Count < 2)
            {
                continue;
            }
            for (int k = 0; k < shared.Count; k++)
            {
                shared[k].isMain = k == 0;
                shared[k].overLappingCell = new List<Cell>(shared);
            }
        }
    }

    #region 答案检查

    /// <summary>
    /// True when the word is an answer, new or already found. A new answer reveals its cells,
    /// counts toward the combo with any answer it completes, and is saved.
    /// </summary>
    public virtual bool CheckAnswer(string word)
    {
        int index = gameLevelData.answerList.IndexOf(word);
        if (index == -1)
        {
            return false;
        }
        if (answerHasFindIndex.Contains(index))
        {
            Sound.instance.Play(Sound.Others.Repeat);
            ExistCellAnimation(index);
            if (ExistAnswer != null)
            {
                ExistAnswer();
            }
            return true;
        }

        Sound.instance.Play(Sound.Others.Match);
        answerHasFindIndex.Add(index);
        // Outside the newest level the level score stays empty.
        if (_isLastLevel)
        {
            scoreComp.GetOneWord();
        }
        AppFacade.Instance.GetDataManager().PlayerData.WordWrongTimes = 0;
        lastWordIsCoin = false;
        int i = 0;
        foreach (Cell cell in cellsDictionary[index])
        {
            if (cell.isCoin)
            {
                lastWordIsCoin = true;
            }
            cell.AnswerAnimate(i);
            cell.SetShown(i);
            cell.transform.SetParent(cellShowTrans);
            ShowOverlappingCells(cell);
            i++;
        }
        if (RightAnswer != null)
        {
            RightAnswer();
        }

        List<int> comboIdx = CheckNewFindAnswer();
        answerHasFindIndex.AddRange(comboIdx);
        _comboManager.Combo(1 + comboIdx.Count);

        SaveLevelProgress();
        CheckComplete();
        return true;
    }

    public virtual void AnswerCheckList(string word)
    {
    }

    /// <summary>
    /// The other cells on the same square show the letter too; a coin among them pays.
    /// </summary>
    protected void ShowOverlappingCells(Cell cell)
    {
        foreach (Cell twin in cell.overLappingCell)
        {
            if (twin != cell && !twin.isShown)
            {
                twin.SetShown(0);
                twin.ShowText();
                twin.transform.SetParent(cellShowTrans);
            }
        }
    }

    /// <summary>
    /// Shakes a found answer's cells along the word.
    /// </summary>
    protected void ExistCellAnimation(int index)
    {
        bool isHorizontal = gameLevelData.layout.data[index].isHorizontal == 1;
        foreach (Cell cell in cellsDictionary[index])
        {
            cell.CellPunch(isHorizontal);
        }
    }

    /// <summary>
    /// Answers whose cells are all shown but that are not yet counted as found.
    /// </summary>
    protected List<int> CheckNewFindAnswer()
    {
        List<int> newFind = new List<int>();
        for (int i = 0; i < cellsDictionary.Count; i++)
        {
            if (answerHasFindIndex.Contains(i))
            {
                continue;
            }
            bool allShown = true;
            foreach (Cell cell in cellsDictionary[i])
            {
                if (!cell.isShown)
                {
                    allShown = false;
                    break;
                }
            }
            if (allShown)
            {
                newFind.Add(i);
            }
        }
        return newFind;
    }

    /// <summary>
    /// Counts as found the answers whose cells are all shown (by restored progress or a hint).
    /// </summary>
    protected void CheckFindAnswer()
    {
        answerHasFindIndex.AddRange(CheckNewFindAnswer());
    }

    protected void CheckComplete()
    {
        if (!isFinish && answerHasFindIndex.Count >= cellsDictionary.Count)
        {
            GameComplete();
        }
    }

    protected void CheckGameFinishAtBegin()
    {
        CheckComplete();
    }

    #endregion

    #region 提示

    public virtual void HintCellOpt(Cell cell)
    {
        cell.transform.SetParent(cellShowTrans);
        foreach (Cell twin in cell.overLappingCell)
        {
            if (twin != cell && !twin.isShown)
            {
                twin.SetHintShown();
                twin.ShowText();
                twin.transform.SetParent(cellShowTrans);
            }
        }
        CheckFindAnswer();
    }

    public virtual void HintCellOpt(List<Cell> cells)
    {
        foreach (Cell cell in cells)
        {
            HintCellOpt(cell);
        }
    }

    public Dictionary<int, List<Cell>> GetCellsDictionary()
    {
        return cellsDictionary;
    }

    public List<int> GetAnswerHasFindIndex()
    {
        return answerHasFindIndex;
    }

    public List<Cell> GetCellsHad()
    {
        return cellsHad;
    }

    #endregion

    #region 进度

    protected virtual void GetLevelProgress()
    {
    }

    protected virtual void SaveLevelProgress()
    {
    }

    protected virtual void CreateLevelProgress()
    {
    }

    protected virtual void ClearLevelProgress()
    {
    }

    /// <summary>
    /// Puts the last found cell back to hidden (daily: the butterfly returns to it).
    /// </summary>
    public virtual void SetLastCellUnFinished()
    {
    }

    #endregion

    /// <summary>
    /// Every answer found: input stops and the win is reported; the modes then unlock and show
    /// their win dialogs.
    /// </summary>
    public virtual void GameComplete()
    {
        isFinish = true;
        _pan.lineDrawer.canControl = false;
        ReportDataManager.WordLevelWin(AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel.ToString());
        ReportDataManager.PostUserPassLevel_new(startTime, DateTime.Now);
    }
}
