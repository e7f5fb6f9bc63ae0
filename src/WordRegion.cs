/*
 * Builds one LineWord per answer of a level, restores lines already found from the saved progress,
 * and judges each dragged word against those lines. Load must run before CheckAnswer or
 * GetFirstNoShowedWord, since they only search the lines it creates. A new answer is shown, the
 * progress array for the daily or the normal level is rewritten, and once every line is shown the
 * saved key is deleted and MainController is told. Other code reaches the component through the
 * static instance.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 旧版答案区：每个答案一行，连对了显示该行
/// <para>Progress is one string a line, '1' for each letter of a found line and '0' otherwise, in
/// the same keys the new game uses.</para>
/// </summary>
public class WordRegion : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened WordRegion.
    /// </summary>
    public static WordRegion instance;

    public bool isDailyLevel;
    public LineWord lineWordPrefab;

    private List<LineWord> lines = new List<LineWord>();

    private void Awake()
    {
        instance = this;
    }

    public void Load(GameLevel gameLevel)
    {
        // Old lines are destroyed first so that loading another level does not stack rows.
        foreach (LineWord old in lines)
        {
            Destroy(old.gameObject);
        }
        lines.Clear();
        // The answers are DES-encrypted, '|'-separated and upper-cased here, so CheckAnswer
        // compares against upper-case text; empty parts are skipped.
        List<string> answers = XUtils.BuildListFromString<string>(DESEncrypt.DesDecrypt(gameLevel.answers).ToUpper(), '|');
        string[] progress = isDailyLevel
            ? AppFacade.Instance.GetDataManager().LevelData.DailyLevelProgress
            : AppFacade.Instance.GetDataManager().LevelData.LevelProgress;
        for (int i = 0; i < answers.Count; i++)
        {
            LineWord line = Instantiate(lineWordPrefab, transform);
            line.answer = answers[i];
            // A line counts as found only when its saved entry exists, is non-empty and has no
            // '0': "111" shows it, while "101" or "" does not, and lines beyond a shorter saved
            // array stay hidden.
            if (progress.Length > i && progress[i].Length > 0 && !progress[i].Contains("0"))
            {
                line.ShowAnswer();
            }
            lines.Add(line);
        }
    }

    /// <summary>
    /// Colours the drag line for a wrong, repeated or new answer; a new one is shown and saved.
    /// </summary>
    public void CheckAnswer(string word, List<int> indexes)
    {
        // Exact, case-sensitive match on the first line with that answer, so a repeated answer
        // always resolves to its first line.
        LineWord line = lines.Find(x => x.answer == word);
        if (line == null)
        {
            LineDrawer.instance.SetWrongColor();
            return;
        }
        if (line.isShown)
        {
            LineDrawer.instance.SetExistColor();
            return;
        }
        line.ShowAnswer();
        LineDrawer.instance.SetAnswerColor();
        // Saving comes before the completion check because completion deletes the saved key; the
        // other order would write progress back after the deletion.
        SaveLevelProgress();
        OnlyCheckComplete();
    }

    public string GetFirstNoShowedWord()
    {
        LineWord line = lines.Find(x => !x.isShown);
        // An empty string means every line is already shown.
        return line == null ? string.Empty : line.answer;
    }

    public void SaveLevelProgress()
    {
        string[] progress = new string[lines.Count];
        for (int i = 0; i < lines.Count; i++)
        {
            // One character per letter: a found "CAT" saves "111", an unfound one "000", the
            // format Load reads back.
            progress[i] = new StringBuilder().Append(lines[i].isShown ? '1' : '0', lines[i].answer.Length).ToString();
        }
        if (isDailyLevel)
        {
            AppFacade.Instance.GetDataManager().LevelData.DailyLevelProgress = progress;
        }
        else
        {
            AppFacade.Instance.GetDataManager().LevelData.LevelProgress = progress;
        }
    }

    public void ClearLevelProgress()
    {
        CPlayerPrefs.DeleteKey(isDailyLevel ? "Daily_level_progress" : "level_progress");
    }

    /// <summary>
    /// Every line shown: the level is complete.
    /// </summary>
    public void OnlyCheckComplete()
    {
        // The Count guard matters because TrueForAll is true on an empty list, which would
        // complete a level with no answers.
        if (lines.Count > 0 && lines.TrueForAll(x => x.isShown))
        {
            ClearLevelProgress();
            MainController.instance.OnComplete();
        }
    }
}
