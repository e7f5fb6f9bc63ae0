/*
 * An answer row that shows its answer text and records that it has been revealed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 旧版答案行：一行一个答案
/// </summary>
public class LineWord : MonoBehaviour
{
    public string answer;
    public bool isShown;
    public Text answerText;

    public void ShowAnswer()
    {
        isShown = true;
        answerText.text = answer;
    }
}
