/// <summary>
/// The gift for the first Facebook login, opened after a login while GetFacebookLoginGift is unset.
/// Claim pays the coins, remembers the gift as taken and closes.
/// </summary>
public class FBLoginGiftDialog : Dialog
{
    /// <summary>Coins the first login pays.</summary>
    public int coin;

    public void Claim()
    {
        AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(coin);
        CPlayerPrefs.SetBool("GetFacebookLoginGift", true);
        ReportDataManager.FBFirstLoginCoin();
        this.Close();
    }
}
