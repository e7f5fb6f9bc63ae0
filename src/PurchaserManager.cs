using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using UnityEngine.Store;
using UnityEngine.Purchasing.Security;
using System.Linq;
using EventUtil;

public class PurchaserManager : MonoBehaviour, IStoreListener, ILoginListener
{
    private static IStoreController m_StoreController;          
    private static IExtensionProvider m_StoreExtensionProvider; // Cached Purchasing extensions.
    private static IAppleExtensions m_AppleExtensions;
    private CrossPlatformValidator m_validator;
    private const string LogTag = "PurchaserManager";

    void Awake()
    {
        EventDispatcher.AddEventListener(GlobalEvents.BusinessConfigDataRequestSuccess, OnLoadBusinessData);
        EventDispatcher.AddEventListener(GlobalEvents.BusinessConfigDataRequestFail, OnLoadBusinessData);
    }

    void OnDestroy()
    {
        EventDispatcher.RemoveEventListener(GlobalEvents.BusinessConfigDataRequestSuccess, OnLoadBusinessData);
        EventDispatcher.RemoveEventListener(GlobalEvents.BusinessConfigDataRequestFail, OnLoadBusinessData);
    }

    public void OnLoadBusinessData()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    /// <summary>
    /// 初始化Iap
    /// </summary>
    public void InitializePurchasing()
    {
        BetaLog.Log.Info("Purchaser is initializing.");
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(Language.Get("GooglePlayPublicKey"));
        UserConfigData configData = AppFacade.Instance.GetDataManager().BusinessData.ConfigData;
        if (configData == null)
        {
            return;
        }

        InitABStoreId();

        configData.AllIapItems = configData.GetAllIapItems();
        foreach (string productId in configData.AllIapItems.Keys)
        {
            List<IapItem> itemList = configData.AllIapItems[productId];
            for(int i = 0; i < itemList.Count; i++)
            {
                if (CPlayerPrefs.GetBool(itemList[i].productId, false))
                {
                    BetaLog.Log.Info("老用户购买过此项" + itemList[i].productId);
                    AppFacade.Instance.GetDataManager().ShopData.PurchaserSucceed(itemList[i].productId);
                    CPlayerPrefs.DeleteKey(itemList[i].productId);
                }
                if(AppFacade.Instance.GetDataManager().ShopData.IsPurchaserSucceed(itemList[i].productId))
                {
                    itemList[i].isPurchaserSucceed = true;
                }
            }
            if (itemList.Count == 0)
            {
                continue;
            }

            builder.AddProduct(productId, (ProductType)int.Parse(itemList[0].productType));
        }

        m_validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// 买个东西
    /// </summary>
    public void BuyConsumable(string productId)
    {
        BuyProductID(productId);
    }

    /// <summary>
    /// 买个东西
    /// </summary>
    public void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                BetaLog.Log.Info(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                EventDispatcher.TriggerEvent(GlobalEvents.PurchaseFailed);

                BetaLog.Log.Info("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

                AppFacade.Instance.GetDataManager().ProcessData.PlayerClickShopItem = false;
            }
        }
        else
        {
            EventDispatcher.TriggerEvent(GlobalEvents.PurchaseFailed);

            BetaLog.Log.Info("BuyProductID FAIL. Not initialized.");

            Toast.instance.ShowMessage(Language.Get("CHECK_CONNECTION"), 1.5f);

            AppFacade.Instance.GetDataManager().ProcessData.PlayerClickShopItem = false;
        }
    }

    /// <summary>
    /// ios端恢复内购
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            BetaLog.Log.Info("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform== RuntimePlatform.OSXPlayer || Application.platform== RuntimePlatform.IPhonePlayer)
        {
            BetaLog.Log.Info("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                BetaLog.Log.Info("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            BetaLog.Log.Info("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary> 
    /// 初始化完成
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        UserConfigData configData = AppFacade.Instance.GetDataManager().BusinessData.ConfigData;
        string currencyCode = "unknown";
        foreach (string productId in configData.AllIapItems.Keys)
        {
            List<IapItem> items = configData.AllIapItems[productId];
            for(int i = 0; i < items.Count; i++)
            {
                Product product1 = m_StoreController.products.WithID(productId);
                items[i].productPrice = product1.metadata.localizedPriceString;
                items[i].product = product1;
                currencyCode = product1.metadata.isoCurrencyCode;

                if (!string.IsNullOrEmpty(currencyCode))
                {
                    items[i].productPrice = Regex.Replace(items[i].productPrice, @"[A-Z]", string.Empty);
                }
            }

        }

        IsAndroidSubscriptionActive();
        AppFacade.Instance.GetDataManager().BusinessData.CountryCode = currencyCode;
        EventDispatcher.TriggerEvent(GlobalEvents.PurchaseInitSuccessful);
        ReportDataManager.ShopGroup(AppFacade.Instance.GetDataManager().BusinessData.ConfigData.GetCurrentUserConfig().ConfigName, AppFacade.Instance.GetDataManager().ShopData.StoreId);
    }

    /// <summary> 
    /// 初始化失败 
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        EventDispatcher.TriggerEvent(GlobalEvents.PurchaseInitFailer);
        BetaLog.Log.Info("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        UserConfigData configData = AppFacade.Instance.GetDataManager().BusinessData.ConfigData;
        IapItem item = null;
        List<IapItem> items = null;

        // 尝试获取物品
        ProductDefinition product = args.purchasedProduct.definition;
        if (configData.AllIapItems.ContainsKey(product.id))
            items = configData.AllIapItems[product.id];

        Dictionary<string, IapItem> iapDic = configData.IapStore.GetAllIapItemsById();
        if (iapDic.ContainsKey(args.purchasedProduct.definition.storeSpecificId))
        {
            item = iapDic[args.purchasedProduct.definition.storeSpecificId];
        }
        else
        {
            for (int i = 0; i < items.Count; i++)
            {
                item = items[i];
            }
        }

        IapType iapType = (IapType)int.Parse(item.iapType);

        if (iapType == IapType.e_PiggyBank)
        {
            List<IapItem> showingIapList = AppFacade.Instance.GetDataManager().PiggyBankData.ShowingIapList;
            for (int i = 0; i < showingIapList.Count; i++)
            {
                if (showingIapList[i].productId.Equals(product.id))
                {
                    item = showingIapList[i];
                    break;
                }
            }
        }


        if (item == null)
        {
            if (product != null)
            {
                ReportDataManager.PostUseExceptoin_new("No Exist Product", product.id);
            }
            else
            {
                ReportDataManager.PostUseExceptoin_new("No Exist Product", "ProcessPurchase: Error. No Exist Product");
                BetaLog.Log.Error(string.Format("ProcessPurchase: Error. No Exist Product: '{0}'", product.id));
            }
            return PurchaseProcessingResult.Complete;
        }

        if (product != null)
        {
            BetaLog.Log.Info(string.Format("ProcessPurchase: PASS. Product: '{0}'", product.id));
        }

#if UNITY_ANDROID || UNITY_IOS || UNITY_STANDALONE_OSX
        if (!Application.isEditor && GetValidateRiceipt(args.purchasedProduct) == null)
        {
            EventDispatcher.TriggerEvent(GlobalEvents.PurchaseFailed);
            BetaLog.Log.Info(string.Format("ProcessPurchase: FAIL. Invalid receipt for product: '{0}'", product.id));
            return PurchaseProcessingResult.Complete;
        }
#endif

        item.product = args.purchasedProduct;


        if (product.type == ProductType.Consumable)
        {
            PurchaseConsumable(item);
        }
        else if (product.type == ProductType.NonConsumable)
        {
            PurchaseNonConsumable(item);
        }
        else if (product.type == ProductType.Subscription)
        {
            PurchaseSubscription(item, args);
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].isPurchaserSucceed = true;
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        EventDispatcher.TriggerEvent(GlobalEvents.PurchaseFailed);
        Toast.instance.ShowMessage("Purchase failed, please try again.", 1.5f);
        BetaLog.Log.Info(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// 初始化ABStoreId
    /// </summary>
    private void InitABStoreId()
    {
        if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData == null)
        {
            return;
        }

        if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData.GetCurrentUserConfig() == null)
        {
            return;
        }

        IapStore store = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;

        if (!string.IsNullOrEmpty(AppFacade.Instance.GetDataManager().ShopData.StoreId) && store.IsContainsStoreId(AppFacade.Instance.GetDataManager().ShopData.StoreId))
        {
            return;
        }

        int id = XUtils.RandByPercent(store.PercentArray);
        AppFacade.Instance.GetDataManager().ShopData.StoreId = store.GetIapItemListByIndex(id).id;
    }
    /// <summary>
    /// iPhone订阅
    /// </summary>
    private void IsIosSubscriptionActive()
    {
    }

    /// <summary>
    /// 安卓订阅
    /// </summary>
    private void IsAndroidSubscriptionActive()
    {
        List<string> receipts = new List<string>();
        foreach (var product in m_StoreController.products.all)
        {
            GooglePurchaseData receitp = new GooglePurchaseData(product.receipt);

            if (product.hasReceipt)
            {
                receipts.Add(product.transactionID);
            }
        }

        string sss = AppFacade.Instance.GetDataManager().ShopData.SubscriptionItems;
        if(!receipts.Contains(sss))
        {
            if (!string.IsNullOrEmpty(AppFacade.Instance.GetDataManager().ShopData.SubscriptionItems))
            {
                AppFacade.Instance.GetDataManager().PlayerData.IsSubscription = false;
                AppFacade.Instance.GetDataManager().SkillData.MultiHintCost *= 2;
                AppFacade.Instance.GetDataManager().SkillData.SubscriptionMultiHintCount = 0;
                AppFacade.Instance.GetDataManager().ShopData.SubscriptionBeginTime = new DateTime(1970, 1, 1);
                AppFacade.Instance.GetDataManager().ShopData.SubscriptionItems = string.Empty;
            }

        }
    }

    /// <summary> 
    /// 初始化成功 
    /// </summary>
    public void OnInitialized()
    {
    }

    /// <summary> 
    /// 初始化失败 
    /// </summary>
    public void OnInitializeFailed(string message)
    {
    }


    /// <summary>
    /// 登录成功
    /// </summary>
    /// <param name="userInfo"></param>
    public void OnLogin(UnityEngine.Store.UserInfo userInfo)
    {

    }

    /// <summary>
    /// 登录失败
    /// </summary>
    /// <param name="message"></param>
    public void OnLoginFailed(string message)
    {
    }

    private void PurchaseConsumable(IapItem item)
    {
        IapType iapType = (IapType)int.Parse(item.iapType);
        if (iapType == IapType.e_PiggyBank)        //  如果是小猪罐
        {
            int pigBankMultiple = Convert.ToInt32(item.piggybankmultiple);
            int cashNum = AppFacade.Instance.GetDataManager().PiggyBankData.CurrencyBalance * pigBankMultiple;
            item.productCoins = cashNum.ToString();
            AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(cashNum);
            AppFacade.Instance.GetDataManager().PiggyBankData.CurrencyBalance = 0;
            AppFacade.Instance.GetDataManager().PiggyBankData.CreditBalance = cashNum;
            AppFacade.Instance.GetDataManager().PiggyBankData.ShowingIapList.Clear();
            AppFacade.Instance.GetDataManager().PiggyBankData.AccountLevel = 0;
            AppFacade.Instance.GetDataManager().PiggyBankData.PurchaseCount += 1;
            IapStore store = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
            int maxPurchaseCount = Convert.ToInt32(store.PiggyBankMaxCount);
            if (AppFacade.Instance.GetDataManager().PiggyBankData.PurchaseCount >= maxPurchaseCount)        //  关闭小猪罐
            {
                AppFacade.Instance.GetDataManager().PiggyBankData.IsActive = false;
            }
            ReportDataManager.PiggybankObtain();
            EventDispatcher.TriggerEvent<IapItem>(GlobalEvents.PurchaseSuccessful, item);
        }
        else
        {
            AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(int.Parse(item.productCoins));
            EventDispatcher.TriggerEvent<IapItem>(GlobalEvents.PurchaseSuccessful, item);
        }
    }

    private void PurchaseNonConsumable(IapItem item)
    {
        AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd = true;
        EventDispatcher.TriggerEvent(GlobalEvents.RemoveAd);
        if (AppFacade.Instance.GetDataManager().ProcessData.PlayerClickShopItem)
        {
            AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(int.Parse(item.productCoins));
            EventDispatcher.TriggerEvent<IapItem>(GlobalEvents.PurchaseSuccessful, item);
        }
        else
        {
            AppFacade.Instance.GetAdManager().DisableAD();
            IapType iapType = (IapType)int.Parse(item.iapType);
            if (iapType == IapType.e_Promotion_HalfHint)
            {
                AppFacade.Instance.GetDataManager().ShopData.PurchaseHalfHourTimes += 1;
                AppFacade.Instance.GetDataManager().SkillData.AddHintHalfTime(0, 30);
                AppFacade.Instance.GetDataManager().SkillData.PurchaseHintHalfTime = DateTime.Now;
                EventDispatcher.TriggerEvent(GlobalEvents.AddHintHalfTime);
            }
            else if (iapType == IapType.e_Promotion_FreeHint)
            {
                AppFacade.Instance.GetDataManager().ShopData.PurchaseOneHourTimes += 1;
                AppFacade.Instance.GetDataManager().SkillData.AddHintHalfTime(1);
                AppFacade.Instance.GetDataManager().SkillData.PurchaseHintHalfTime = DateTime.Now;
                EventDispatcher.TriggerEvent(GlobalEvents.AddHintHalfTime);
            }

            Toast.instance.ShowMessage(Language.Get("RESTORE_SUCCESSFUL"), 1.5f);
        }
    }

    private void PurchaseSubscription(IapItem item, PurchaseEventArgs args)
    {
        if (!item.isPurchaserSucceed)
        {
            AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(int.Parse(item.productCoins));
            AppFacade.Instance.GetDataManager().SkillData.AddSpecificHintCount(int.Parse(item.productSpecificHint));
            AppFacade.Instance.GetDataManager().SkillData.AddMultiHintCount(int.Parse(item.productMultiHint));
        }

        AppFacade.Instance.GetDataManager().SkillData.MultiHintCost /= 2;
        AppFacade.Instance.GetDataManager().SkillData.AddMultiHintCount(1);
        AppFacade.Instance.GetDataManager().SkillData.SubscriptionMultiHintCount = 1;

        AppFacade.Instance.GetDataManager().ShopData.SubscriptionBeginTime = DateTime.Now;
        AppFacade.Instance.GetDataManager().ShopData.SubscriptionItems = args.purchasedProduct.transactionID;
        AppFacade.Instance.GetDataManager().PlayerData.IsSubscription = true;
        EventDispatcher.TriggerEvent<IapItem>(GlobalEvents.PurchaseSuccessful, item);
    }

    public IPurchaseReceipt GetValidateRiceipt(Product p)
    {
        try
        {
            var result = m_validator.Validate(p.receipt);
            IPurchaseReceipt rs = result.LastOrDefault();
            BetaLog.Log.Info("Validate" + rs.purchaseDate);

            return rs;
        }
        catch (IAPSecurityException ex)
        {
            BetaLog.Log.Info("Validate Invalid receipt, not unlocking content " + ex.Message);

            return null;
        }
    }

}
