/// <summary>
/// 旧版金币接口，转给 DataManager.CurrencyData
/// </summary>
public static class CurrencyController
{
    /// <summary>
    /// Goes through CurrencyData, so the piggy bank also receives the amount while it is active.
    /// </summary>
    public static void CreditBalance(int amount)
    {
        AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(amount);
    }

    public static int GetBalance()
    {
        return AppFacade.Instance.GetDataManager().CurrencyData.CurrentBalance;
    }
}
