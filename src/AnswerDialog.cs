/*
 * Shows one answer for the player's highest unlocked level, or closes at once when no answer is
 * found. Start calls CalculateAnAnswer, and Claim only closes the dialog.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class AnswerDialog : Dialog
{
    public Text answerText;
    private string answer;

    protected override void Start()
    {
        base.Start();
        answer = CalculateAnAnswer();
        if (string.IsNullOrEmpty(answer))
        {
            Close();
            return;
        }
        answerText.text = answer;
    }

    public void Claim()
    {
		Close();
    }

    /// <summary>
    /// Walks worldlist, subworldlist and gamelevellist by the unlocked indices and returns empty if
    /// any index is out of range. It then decrypts the level's answers and splits them on '|'.
    /// </summary>
    private string CalculateAnAnswer()
    {
        int world = AppFacade.Instance.GetDataManager().LevelData.UnlockedWorld;
        int subworld = AppFacade.Instance.GetDataManager().LevelData.UnlockedSubWorld;
        int level = AppFacade.Instance.GetDataManager().LevelData.UnlockedLevel;
        if (AppFacade.Instance.GetDataManager().WordData.WordInfo.worldlist.Count <= world)
        {
            return string.Empty;
        }
        if (AppFacade.Instance.GetDataManager().WordData.WordInfo.worldlist[world].subworldlist.Count <= subworld)
        {
            return string.Empty;
        }
        if (AppFacade.Instance.GetDataManager().WordData.WordInfo.worldlist[world].subworldlist[subworld].gamelevellist.Count <= level)
        {
            return string.Empty;
        }
        GameLevel gameLevel = AppFacade.Instance.GetDataManager().WordData.WordInfo.worldlist[world].subworldlist[subworld].gamelevellist[level];
        List<string> answers = XUtils.BuildListFromString<string>(DESEncrypt.DesDecrypt(gameLevel.answers) ,'|');
        string[] levelProgress = AppFacade.Instance.GetDataManager().LevelData.LevelProgress;
        string anAnswer = string.Empty;
        // With no progress, or fewer progress entries than answers, the first answer is used.
        // Otherwise the first progress entry containing "0" picks the answer at its index, clamped
        // to the last answer. Example: answers A,B,C with progress 1,0,0 gives B, and progress
        // 1,1,1,0 gives C. If no entry contains "0", the result stays empty.
        if (levelProgress.Length == 0 || levelProgress.Length < answers.Count)
        {
            anAnswer = answers[0];
        }
        else
        {
            for (int i = 0; i < levelProgress.Length; i++)
            {
                if (levelProgress[i].Contains("0"))
                {
                    if(i >= answers.Count)
                    {
                        anAnswer = answers[answers.Count - 1];
                    }
                    else
                    {
                        anAnswer = answers[i];
                    }
                    break;
                }
            }
        }
        return anAnswer;
    }
}
