/// <summary>
/// 金币余额
/// </summary>
public class CurrencyData : IData
{
    private int m_CurrentBalance;

    public void Initilize()
    {
        // A new player starts with 200 coins.
        m_CurrentBalance = CPlayerPrefs.GetInt("ruby_balance", 200);
    }

    public int CurrentBalance
    {
        get { return m_CurrentBalance; }
        // Private setter: every change goes through CreditBalance or DebitBalance and is saved to
        // ruby_balance at once.
        private set
        {
            m_CurrentBalance = value;
            CPlayerPrefs.SetInt("ruby_balance", value);
        }
    }

    /// <summary>
    /// 加金币；小猪罐开启时同样数目也存进罐里
    /// </summary>
    public void CreditBalance(int amount)
    {
        // The balance is saved first, and the piggy bank gets the same amount only while active;
        // for example, crediting 50 adds 50 to both.
        CurrentBalance += amount;
        PiggyBankData piggyBank = AppFacade.Instance.GetDataManager().PiggyBankData;
        if (piggyBank.IsActive)
        {
            piggyBank.CurrencyBalance += amount;
        }
    }

    public void DebitBalance(int amount)
    {
        CurrentBalance -= amount;
    }
}
