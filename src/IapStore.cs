/*
 * Store configuration deserialized from JSON: the popup and offer settings as strings, plus a list
 * of store groups. Every lookup by store id goes through GetListById, which falls back to the
 * first group when no id matches. GetSaleItemsCount reads the player's ad state from PlayerData,
 * and GetAllIapItemsById reads the store id from ShopData. The other lookups take the store id as
 * a parameter.
 */
using System.Collections.Generic;

/// <summary>
/// 商店配置：促销弹板的规则，以及按比例分给玩家的几组商品（商店组，PurchaseData.StoreId 记住分到的组）。
/// 数字都以字符串保存
/// </summary>
public class IapStore
{
    public string SpecialOfferPopupBeginLevel;
    public string SpecialOfferPopupMaxTime;
    public string SpecialOfferPopupDailyLevel;
    public string SpecialOfferPopupCompleteLevel;
    public string SpecialOfferPopupWrongTime;
    public string SpecialOfferPopupGapDay;
    public string SpecialOfferChangeAfterDays;
    public string SpecialOfferChangePopupTimes;

    /// <summary>
    /// 限时促销持续和间隔的小时数
    /// </summary>
    public string LimitedOfferExistTime;
    public string LimitedOfferGapTime;

    public string PiggyBankMaxCount;

    /// <summary>
    /// 促销弹板轮换顺序，如 "1,2,-1,3"，-1 是限时促销
    /// </summary>
    public string iapPopupOrder;
    public string iapCampaign;

    /// <summary>
    /// There must be at least one group before any lookup by id, because the fallback in
    /// GetListById indexes the first entry.
    /// </summary>
    public List<IapItemList> IapItemLists = new List<IapItemList>();

    /// <summary>
    /// 一个商店组。Attatch 列表给已去广告的玩家，NoAttatch 列表给还有广告的玩家
    /// </summary>
    public class IapItemList
    {
        public string id;
        /// <summary>
        /// This is a weight, not an index; PercentArray passes it on in the same order as
        /// IapItemLists.
        /// </summary>
        public int percent;
        public List<IapItem> AttatchItems = new List<IapItem>();
        public List<IapItem> NoAttatchItems = new List<IapItem>();
        public List<IapItem> PromoteItems = new List<IapItem>();
        public List<IapItem> PromoteNoAttatchItems = new List<IapItem>();
        public List<IapItem> LimitedOfferItems = new List<IapItem>();
        public List<IapItem> PiggyBankItems = new List<IapItem>();

        public IEnumerable<IapItem> AllItems()
        {
            // Items are yielded in this fixed list order, so a product listed in two lists comes
            // out twice.
            List<IapItem>[] lists = { AttatchItems, NoAttatchItems, PromoteItems, PromoteNoAttatchItems, LimitedOfferItems, PiggyBankItems };
            foreach (List<IapItem> list in lists)
            {
                foreach (IapItem item in list)
                {
                    yield return item;
                }
            }
        }
    }

    /// <summary>
    /// 各组的分配比例，给 XUtils.RandByPercent
    /// </summary>
    public int[] PercentArray
    {
        get
        {
            // Position i holds group i's weight, so a position picked from this array is the same
            // position in IapItemLists and can go straight to GetIapItemListByIndex.
            int[] percents = new int[IapItemLists.Count];
            for (int i = 0; i < percents.Length; i++)
            {
                percents[i] = IapItemLists[i].percent;
            }
            return percents;
        }
    }

    public IapItemList GetIapItemListByIndex(int index)
    {
        // Throws for an index outside the group list.
        return IapItemLists[index];
    }

    public bool IsContainsStoreId(string storeId)
    {
        // This is an exact, case-sensitive comparison of the id strings.
        return IapItemLists.Exists(x => x.id == storeId);
    }

    /// <summary>
    /// 按 id 取商店组；还没分组时用第一组
    /// </summary>
    internal IapItemList GetListById(string storeId)
    {
        // Find returns the first group whose id matches, or null when none does, including when
        // storeId is null.
        IapItemList list = IapItemLists.Find(x => x.id == storeId);
        return list ?? IapItemLists[0];
    }

    public List<IapItem> GetAttatchItemsById(string storeId)
    {
        return GetListById(storeId).AttatchItems;
    }

    public List<IapItem> GetNoAttatchItemsById(string storeId)
    {
        return GetListById(storeId).NoAttatchItems;
    }

    /// <summary>
    /// 商店里排在前面的促销行的数目：玩家这一份列表（看是否去了广告）里除普通、去广告和限时促销以外的商品，
    /// 已订阅时不算订阅行
    /// </summary>
    public int GetSaleItemsCount(string storeId, bool hasSubscription)
    {
        // Ad-free players count the Attatch list; players who still see ads count the NoAttatch
        // list.
        List<IapItem> items = AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd ? GetAttatchItemsById(storeId) : GetNoAttatchItemsById(storeId);
        int count = 0;
        foreach (IapItem item in items)
        {
            // int.Parse throws if iapType is not a number. Example: types 0, 2, 6, 7 and 8 with
            // hasSubscription true give a count of 2, from types 2 and 8.
            IapType type = (IapType)int.Parse(item.iapType);
            if (type == IapType.e_Normal || type == IapType.e_NoAds || type == IapType.e_LimitSale
                || (type == IapType.e_Subscription && hasSubscription))
            {
                continue;
            }
            count++;
        }
        return count;
    }

    public IapItem GetPromoteItemsById(string storeId, string popupNumber, bool isSubscribed)
    {
        return FindPromoteItem(GetListById(storeId).PromoteItems, popupNumber, isSubscribed);
    }

    public IapItem GetPromoteNoAttatchItemsById(string storeId, string popupNumber, bool isSubscribed)
    {
        return FindPromoteItem(GetListById(storeId).PromoteNoAttatchItems, popupNumber, isSubscribed);
    }

    /// <summary>
    /// 弹板序号对应的商品；已订阅的玩家不再弹订阅
    /// </summary>
    private IapItem FindPromoteItem(List<IapItem> items, string popupNumber, bool isSubscribed)
    {
        foreach (IapItem item in items)
        {
            if (item.popupNumber == popupNumber)
            {
                // A matching subscription row returns null straight away; later rows with the same
                // popup number are not checked.
                if (isSubscribed && (IapType)int.Parse(item.iapType) == IapType.e_Subscription)
                {
                    return null;
                }
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 跟买过的商品对应的限时促销
    /// </summary>
    public IapItem GetIapItemContainsPurchasedItem(string storeId, string purchasedProductId)
    {
        foreach (IapItem item in GetListById(storeId).LimitedOfferItems)
        {
            // The split does not trim, so only exact ids match: "p1,p2" matches "p1", but "p1, p2"
            // does not match "p2".
            if (!string.IsNullOrEmpty(item.purchasedItems) && new List<string>(item.purchasedItems.Split(',')).Contains(purchasedProductId))
            {
                return item;
            }
        }
        return null;
    }

    public IapItem GetDefaultLimitedOfferIapItem(string storeId)
    {
        // Returns the first row with no purchasedItems, or null when every row has some.
        return GetListById(storeId).LimitedOfferItems.Find(x => string.IsNullOrEmpty(x.purchasedItems));
    }

    /// <summary>
    /// 玩家所在商店组的全部商品，按商品 id
    /// </summary>
    public Dictionary<string, IapItem> GetAllIapItemsById()
    {
        Dictionary<string, IapItem> items = new Dictionary<string, IapItem>();
        foreach (IapItem item in GetListById(AppFacade.Instance.GetDataManager().ShopData.StoreId).AllItems())
        {
            // The indexer overwrites, so when a product id appears twice, the later one in
            // AllItems order is kept.
            items[item.productId] = item;
        }
        return items;
    }
}
