/*
 * Piggy bank variant that shows the account-type success dialog and sends no click report.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPoggyBankAccountItem : ShopPiggyBankItem
{
    protected override void ShowSuccessDialog()
    {
        int coins = AppFacade.Instance.GetDataManager().PiggyBankData.CreditBalance;
        AppFacade.Instance.GetDataManager().PiggyBankData.CreditBalance = 0;
        DialogController.instance.ShowDialog(DialogType.ShopAccountSuccessDialog, DialogShow.REPLACE_CURRENT, new DialogData(coins, iapItem));
        ReportDataManager.IAPSuccessPopup(iapItem);
    }

    protected override void RecordPlayerClick()
    {
        //do not report
    }
}
