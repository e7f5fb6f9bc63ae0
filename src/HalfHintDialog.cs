/*
 * Totals the hint time bought, half an hour per half-hour purchase plus one hour per one-hour
 * purchase, and shows it in the text. Close adds that time as hint half-time and records the
 * current moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class HalfHintDialog : Dialog
{
    public Text text;
    private float _halfHintTime = 0f;

    // Use this for initialization
    protected override void Start () {
        base.Start ();
        var config = AppFacade.Instance.GetDataManager ().BusinessData.ConfigData;
        // Without config the total stays 0 and the text keeps its unformatted form.
        if (config == null)
            return;

        int halfPurchaseCount = AppFacade.Instance.GetDataManager ().ShopData.PurchaseHalfHourTimes;
        int onePurchaseCount = AppFacade.Instance.GetDataManager ().ShopData.PurchaseOneHourTimes;
        _halfHintTime += 0.5f * halfPurchaseCount;
        _halfHintTime += onePurchaseCount;
        text.text = string.Format (text.text, _halfHintTime);
    }

    public override void Close () {
        base.Close ();
        // For example, 3 half-hour purchases and 1 one-hour purchase give 2.5 hours, which becomes
        // Hours 2 and Minutes 30.
        System.TimeSpan span = new System.TimeSpan ((long) (_halfHintTime * System.TimeSpan.TicksPerHour));
        AppFacade.Instance.GetDataManager ().SkillData.AddHintHalfTime (span.Hours, span.Minutes);
        AppFacade.Instance.GetDataManager ().SkillData.PurchaseHintHalfTime = System.DateTime.Now;
    }
}
