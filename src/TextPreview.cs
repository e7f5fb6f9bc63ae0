/*
 * Shows the word being formed on one Text, reached through the static instance that the latest
 * Awake sets. SetIndexes rebuilds the word from the pan's letters by index.
 */
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单词预览：显示正在连的字母
/// </summary>
public class TextPreview : MonoBehaviour
{
    public static TextPreview instance;

    public Text text;
    public Color answerColor = Color.green;

    private void Awake()
    {
        instance = this;
    }

    public void SetText(string content)
    {
        text.text = content;
    }

    public string GetText()
    {
        return text.text;
    }

    /// <summary>
    /// Shows the pan's letters at these indexes, in order.
    /// </summary>
    public void SetIndexes(List<int> indexes)
    {
        StringBuilder word = new StringBuilder();
        foreach (int index in indexes)
        {
            // Each index must be valid in Pan.instance.letters, and an empty list leaves the label
            // empty.
            word.Append(Pan.instance.letters[index].letter);
        }
        text.text = word.ToString();
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void FadeIn()
    {
        text.DOFade(1f, 0.1f);
    }
}
