using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One praise banner ("Good", "Great", ...) shown for a combo; the combo size picks the word.
/// </summary>
public class complimentPack : MonoBehaviour
{
    public Text complimentText;
    public Animator ani;
    public float showTime = 1.5f;

    /// <summary>
    /// A combo of 2 shows Good; 7 or more shows Outstanding.
    /// </summary>
    public void Show(int correctTimes)
    {
        int index = Mathf.Clamp(correctTimes - 2, 0, 5);
        gameObject.SetActive(true);
        complimentText.text = ((ComboTypeName)index).ToString();
        ani.SetTrigger("Show");
        Timer.Schedule(this, showTime, ResetComppack);
    }

    public void ResetComppack()
    {
        gameObject.SetActive(false);
    }
}
