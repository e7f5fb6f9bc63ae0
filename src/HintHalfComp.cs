/*
 * Shows the half-price badge and countdown for a hint button. While enabled, it asks its HintBase
 * for the remaining sale time every 30 frames and prints it as hours, minutes and seconds. The
 * HintBase decides whether the sale is still on and calls ShowHintHalf or HideHintHalf.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HintHalfComp : MonoBehaviour {

    [Header("Hint半价组件")]
    public Text coinCost;
    public Text hintHalfTime;
    public GameObject hintHalfObject;
    public HintBase _hintBase;

    public int hintCost = 50;
    /// <summary>
    /// Starts at 30 so the first Update refreshes the countdown at once.
    /// </summary>
    private int framecount = 30;
    // Update is called once per frame
    void Update()
    {
        if (framecount >= 30)
        {
            framecount = 0;
            SetHintTime();
        }
        framecount++;
    }

    public void SetHintTime()
    {
        TimeSpan halfTime = _hintBase.CheckHintHalf();
        hintHalfTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", halfTime.Hours, halfTime.Minutes, halfTime.Seconds);
    }

    /// <summary>
    /// 刚接触提示时,检查下半价按钮的显示
    /// </summary>
    public void ShowHintHalf()
    {
        coinCost.text = hintCost.ToString();
        hintHalfObject.SetActive(true);
    }
    /// <summary>
    /// 半价时间截止,删除各种半价标志
    /// </summary>
    public void HideHintHalf()
    {
        coinCost.text = hintCost.ToString();
        hintHalfObject.SetActive(false);
        // Disabling stops Update, so the countdown stays frozen until a hint class sets enabled
        // again.
        enabled = false;
    }

}
