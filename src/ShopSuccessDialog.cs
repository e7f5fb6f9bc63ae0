/*
 * Shows a localized gift message when the dialog data carries a positive coin amount; claiming
 * hides the button, raises the claim-coin-close event, then closes.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopSuccessDialog : Dialog
{
    public Text description;
    public GameObject claimButton;

    private int giftCoins;
    protected override void Start()
    {
        base.Start();
    }

    public override void RefreshData()
    {
        base.RefreshData();
        giftCoins = dialogData.coin;
        if (description == null)
            return;
        // Zero or negative amounts blank the text instead of formatting a message with that
        // number.
        if (giftCoins > 0)
        {
            description.text = string.Format(Language.Get("Gift_Dialog_Des"), giftCoins);
        }
        else
        {
            description.text = string.Empty;
        }
    }

    public void Claim()
    {
        claimButton.SetActive(false);
        // The event fires before Close, so listeners run while this dialog is still open.
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.ClaimCoinDialogClose);
        
        Close();
    }
}
