/*
 * Runs a limited-time subscription offer card with a per-second countdown to the item's end time.
 * The card destroys its own GameObject when time runs out. A click opens the subscription dialog
 * and tags the open style as "activity" first.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 可以发起订阅的活动
/// </summary>
public class ShopSubscriptionActivityItem : ShopSubscriptionOpenDialog
{
    public Text textClock;

    TimeSpan span;
    protected override void Start()
    {
        Initialize();
        GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(ShowDialog);
    }
    protected override void OnDestroy()
    {
        GetComponentInChildren<UnityEngine.UI.Button>().onClick.RemoveListener(ShowDialog);
    }
    protected override void Initialize()
    {
        base.Initialize();
        textClock.text = string.Empty;
        DateTime endtime = Convert.ToDateTime(iapItem.endTime);
        // Remaining time is measured against UtcNow; an end time already in the past gives a
        // negative span, and the first tick destroys the card.
        span = endtime - DateTime.UtcNow;

        TimersManager.SetLoopableTimer(this, 1, new UnityAction(() => { OnClockText(); }));

    }


    void OnClockText()
    {
        // Each timer call removes one second, so the display follows the timer's calls rather than
        // a fresh clock reading.
        span = span.Subtract(new TimeSpan(0, 0, 1));
        textClock.text = CUtils.GetFormatTime(span);
        if (span.TotalSeconds <= 0)
        {
            Destroy(gameObject);
        }
    }
    protected override void ShowDialog()
    {
        int level = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel;
        string playerTag = AppFacade.Instance.GetDataManager().BusinessData.PlayerTag;
        string storeid = AppFacade.Instance.GetDataManager().ShopData.StoreId;
        ReportDataManager.SubscriptionActivityOnClick(level.ToString(), playerTag, storeid,
            iapItem.productId);
        // The open style is set before the dialog opens, so that subscription reports made later
        // read "activity" as the source.
        AppFacade.Instance.GetDataManager().ShopData.SubDialogOpenStyle = PurchaseData.SubscriptionDialogOpenStype.e_activity;
        DialogController.instance.ShowDialog(DialogType.SubscriptionDialog, DialogShow.REPLACE_CURRENT, new DialogData(int.Parse(iapItem.productCoins), iapItem));
    }
}
