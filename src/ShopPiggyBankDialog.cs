using System.Collections.Generic;

/// <summary>
/// The piggy bank dialog: the jar's buy row and its free claim row both sell the product the jar
/// shows (PiggyBankData.ShowingIapList), whose limit and free-claim cooldowns the claim row reads.
/// </summary>
public class ShopPiggyBankDialog : ShopBaseDialog
{
    public ShopPiggyBankItem piggyBankItem;
    public ShopPiggyBankClaimItem claimItem;

    protected override void Init()
    {
        List<IapItem> showingIapList = AppFacade.Instance.GetDataManager().PiggyBankData.ShowingIapList;
        piggyBankItem.iapItem = showingIapList[0];
        piggyBankItem.dialog = this;
        claimItem.iapItem = showingIapList[0];
        claimItem.dialog = this;
    }
}
