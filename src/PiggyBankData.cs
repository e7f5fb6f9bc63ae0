/*
 * Persists the piggy bank's state in CPlayerPrefs. Initilize reads every field from its key, and
 * each property setter writes both the field and its key, so getters read only memory. Until
 * Initilize runs, the getters return C# defaults rather than saved values. ClaimTime goes through
 * CUtils.ConvertTime with the Unix epoch passed in when it loads. ShowingIapList is the one part
 * not saved: it is filled from the store configuration on demand.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 小猪罐：从第13关开启后金币收入同样存进罐里，可按倍数买下，存满后可免费领取（有冷却）
/// </summary>
public class PiggyBankData : IData
{
    private int m_CurrencyBalance;
    private int m_CreditBalance;
    private int m_Level;
    private int m_AccountLevel;
    private int m_PurchaseCount;
    private bool m_IsActive;
    private int m_FreeClaimTimes;
    private DateTime m_ClaimTime;
    /// <summary>
    /// Kept only in memory and filled by the ShowingIapList getter, not by Initilize.
    /// </summary>
    private List<IapItem> m_ShowingIapList = new List<IapItem>();

    public void Initilize()
    {
        m_CurrencyBalance = CPlayerPrefs.GetInt("piggy_balance");
        m_CreditBalance = CPlayerPrefs.GetInt("piggy_credit");
        m_Level = CPlayerPrefs.GetInt("piggy_level");
        m_AccountLevel = CPlayerPrefs.GetInt("piggy_account_level");
        m_PurchaseCount = CPlayerPrefs.GetInt("piggy_purchase_count");
        m_IsActive = CPlayerPrefs.GetBool("piggy_active");
        m_FreeClaimTimes = CPlayerPrefs.GetInt("piggy_free_claim_times");
        // The Unix epoch is what ConvertTime receives alongside the stored string.
        m_ClaimTime = CUtils.ConvertTime(CPlayerPrefs.GetString("piggy_claim_time"), new DateTime(1970, 1, 1));
    }

    /// <summary>
    /// 罐里的金币
    /// </summary>
    public int CurrencyBalance
    {
        get { return m_CurrencyBalance; }
        set
        {
            m_CurrencyBalance = value;
            CPlayerPrefs.SetInt("piggy_balance", value);
        }
    }

    /// <summary>
    /// 刚到账的金币，成功弹板显示一次后清零
    /// </summary>
    public int CreditBalance
    {
        get { return m_CreditBalance; }
        set
        {
            m_CreditBalance = value;
            CPlayerPrefs.SetInt("piggy_credit", value);
        }
    }

    /// <summary>
    /// 小猪罐的轮次，决定罐子图片
    /// </summary>
    public int Level
    {
        get { return m_Level; }
        set
        {
            m_Level = value;
            CPlayerPrefs.SetInt("piggy_level", value);
        }
    }

    public int AccountLevel
    {
        get { return m_AccountLevel; }
        set
        {
            m_AccountLevel = value;
            CPlayerPrefs.SetInt("piggy_account_level", value);
        }
    }

    /// <summary>
    /// 买下的次数，到 IapStore.PiggyBankMaxCount 后关闭
    /// </summary>
    public int PurchaseCount
    {
        get { return m_PurchaseCount; }
        set
        {
            m_PurchaseCount = value;
            CPlayerPrefs.SetInt("piggy_purchase_count", value);
        }
    }

    public bool IsActive
    {
        get { return m_IsActive; }
        set
        {
            m_IsActive = value;
            CPlayerPrefs.SetBool("piggy_active", value);
        }
    }

    /// <summary>
    /// 免费领取的次数，选 piggybankfreecd 里的冷却
    /// </summary>
    public int FreeClaimTimes
    {
        get { return m_FreeClaimTimes; }
        set
        {
            m_FreeClaimTimes = value;
            CPlayerPrefs.SetInt("piggy_free_claim_times", value);
        }
    }

    /// <summary>
    /// 上次免费领取的服务器时间
    /// </summary>
    public DateTime ClaimTime
    {
        get { return m_ClaimTime; }
        set
        {
            m_ClaimTime = value;
            // The invariant culture keeps the saved text the same whatever the device's locale.
            CPlayerPrefs.SetString("piggy_claim_time", value.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// 小猪罐弹板上的商品；空时从玩家商店组的小猪罐商品取
    /// </summary>
    public List<IapItem> ShowingIapList
    {
        get
        {
            // The list fills only while empty, so once filled it keeps its items even if
            // ShopData.StoreId changes later. With no store it stays empty, and the next read
            // tries again.
            if (m_ShowingIapList.Count == 0)
            {
                IapStore store = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
                if (store != null)
                {
                    m_ShowingIapList.AddRange(store.GetListById(AppFacade.Instance.GetDataManager().ShopData.StoreId).PiggyBankItems);
                }
            }
            // This returns the cached list itself, so a caller that changes it changes what later
            // reads see.
            return m_ShowingIapList;
        }
    }
}
