/*
 * Shows a localized gift message carrying the dialog data's coin amount; claiming hides the
 * button, closes, then raises the piggy bank finish event.
 */
using UnityEngine;
using UnityEngine.UI;
using EventUtil;


public class ShopAccountSuccessDialog : Dialog
{
    public Text TextDescription;
    public GameObject ButtonClaim;

    public override void RefreshData()
    {
        base.RefreshData();
        if (TextDescription == null)
            return;
        TextDescription.text = string.Format(Language.Get("Gift_Dialog_Des"), dialogData.coin);
    }

    public void Claim()
    {
        ButtonClaim.SetActive(false);
        Close();
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.PiggyBankFinish);
    }
}
