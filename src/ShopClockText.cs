using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The limited sale's countdown label: shows the time left that PromoteController counts down,
/// each second while it is enabled.
/// </summary>
public class ShopClockText : MonoBehaviour
{
    public Text text;

    void OnEnable()
    {
        PromoteController.Instance.onClockProgress += OnClockProgress;
        OnClockProgress(PromoteController.Instance.limitSaleRemainingTime);
    }

    void OnDisable()
    {
        PromoteController.Instance.onClockProgress -= OnClockProgress;
    }

    void OnClockProgress(int remainingSeconds)
    {
        text.text = CUtils.GetFormatTime(TimeSpan.FromSeconds(remainingSeconds));
    }
}
