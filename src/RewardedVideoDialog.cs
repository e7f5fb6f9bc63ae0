/*
 * Dialog that shows a reward amount; every call to Close, including through Claim, credits the
 * amount parsed back out of amountText.
 */
using UnityEngine;
using UnityEngine.UI;


public class RewardedVideoDialog : Dialog
{
    public Text amountText;
    public Text messageText;

    public void SetAmount(int amount)
    {
        this.amountText.text = amount.ToString();
        // messageText must contain a {0} placeholder, which this call replaces, so later calls
        // leave the message unchanged.
        this.messageText.text = string.Format(this.messageText.text, amount);
    }

    public void Claim()
    {
        Close();
        Sound.instance.PlayButton(Sound.Button.Default);
    }

    public override void Close()
    {
        base.Close();
        AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(int.Parse(amountText.text));
    }
}
