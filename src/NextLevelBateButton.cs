/*
 * Drives a level button that reveals every answer line in WordRegion and then completes the level.
 * In FirstShowAndScendChange mode the first click reveals the lines, relabels the button and swaps
 * its listener to Check, so a second click finishes the level; in NextLevelFast mode one click
 * does both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NextLevelBateButton : MonoBehaviour
{
    public enum TheButtonType//类型枚举
    {
        FirstShowAndScendChange,
        NextLevelFast
    }
    Button btn;
    List<LineWord> allwords;
    Text text;
    [SerializeField] TheButtonType buttonType;
    void Start()
    {
        allwords = new List<LineWord>();
        btn = GetComponent<Button>();
        text = transform.GetChild(0).GetComponent<Text>();
        if (buttonType == TheButtonType.FirstShowAndScendChange)
        {
            btn.onClick.AddListener(OnClickShowAll);
        }
        else if (buttonType == TheButtonType.NextLevelFast)
        {
            btn.onClick.AddListener(NextLevelFast);
        }
    }

    void OnClickShowAll()//用来一次显示全部
    {
        AddWords();
        foreach (var line in allwords)
        {
            line.ShowAnswer();
        }
        text.text = "NextLevel";
        btn.onClick.RemoveListener(OnClickShowAll);
        btn.onClick.AddListener(Check);
    }

    /// <summary>
    /// Collects the LineWord of each WordRegion child only while the list is empty, so a filled
    /// list is reused on later calls.
    /// </summary>
    void AddWords()
    {
        if (allwords.Count == 0)
        {
            for (int i = 0; i < WordRegion.instance.transform.childCount; i++)
            {
                allwords.Add(WordRegion.instance.transform.GetChild(i).GetComponent<LineWord>());
            }
        }
    }

    void Check()//加上过关检测
    {
        WordRegion.instance.SaveLevelProgress();
        // List.Find returns null when every line is shown, which is the completion case.
        var w = allwords.Find(x => x.isShown == false);
        if (w == null)
        {
            WordRegion.instance.ClearLevelProgress();
            MainController.instance.OnComplete(0);
        }
    }

    void NextLevelFast()
    {
        AddWords();
        foreach (var line in allwords)
        {
            line.ShowAnswer();
        }
        Check();
    }
}
