using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EventUtil;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One product row of the shop or of a promotion dialog. Its dialog gives it iapItem, isRemoveAds
/// and dialog before Start. The row's button buys the product through PurchaserManager; the coins
/// are credited there, after the store's receipt check, and the row only shows the result.
/// </summary>
public class ShopBaseItem : MonoBehaviour
{
    public IapItem iapItem;
    /// <summary>True when the player is already ad-free or the product does not remove ads.</summary>
    public bool isRemoveAds;
    public ShopBaseDialog dialog;
    public Text textPrice;
    public GameObject rubyFly;
    public Transform coinStart;

    /// <summary>Coins still flying (and their particles), destroyed with the row.</summary>
    protected Stack<GameObject> coinList = new Stack<GameObject>();

    protected virtual void Start()
    {
        Initialize();
        GetComponentInChildren<Button>().onClick.AddListener(BuyProduct);
        EventDispatcher.AddEventListener<IapItem>(GlobalEvents.PurchaseSuccessful, OnPurchaseSucceed);
        EventDispatcher.AddEventListener(GlobalEvents.PurchaseFailed, OnPurchaseFailed);
    }

    protected virtual void OnDestroy()
    {
        GetComponentInChildren<Button>().onClick.RemoveListener(BuyProduct);
        EventDispatcher.RemoveEventListener<IapItem>(GlobalEvents.PurchaseSuccessful, OnPurchaseSucceed);
        EventDispatcher.RemoveEventListener(GlobalEvents.PurchaseFailed, OnPurchaseFailed);
        while (coinList.Count > 0)
        {
            GameObject coin = coinList.Pop();
            if (coin != null)
            {
                Destroy(coin);
            }
        }
    }

    /// <summary>
    /// Shows the store's price, or "$" and the config's dollar price until the store has answered.
    /// </summary>
    protected virtual void Initialize()
    {
        if (textPrice != null)
        {
            textPrice.text = iapItem.productPrice == null ? string.Format("${0}", iapItem.productDollarPrice) : iapItem.productPrice;
        }
    }

    /// <summary>
    /// Marks the purchase as the player's own click (so a non-consumable pays its coins rather than
    /// being taken as a restore), shows the dialog's loader, reports and asks the store.
    /// </summary>
    public void BuyProduct()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        AppFacade.Instance.GetDataManager().ProcessData.PlayerClickShopItem = true;
        dialog.StartLoading();
        RecordPlayerClick();
        ReportData();
        AppFacade.Instance.GetPurchaserManager().BuyProductID(iapItem.productId);
    }

    /// <summary>
    /// For this row's product only: records the purchase, flies coins to the balance and shows the
    /// success dialog.
    /// </summary>
    protected virtual void OnPurchaseSucceed(IapItem item)
    {
        if (item.productId != iapItem.productId)
        {
            return;
        }
        dialog.StopLoading();
        AppFacade.Instance.GetDataManager().ShopData.PurchaserSucceed(item.productId);
        ReportDataManager.ShopItemPurchaserSuccess(item);
        StartCoroutine(FlyCoins());
        EventDispatcher.TriggerEvent(GlobalEvents.ShopCoinAniPack);
        ShowSuccessDialog();
    }

    public void OnPurchaseFailed()
    {
        dialog.StopLoading();
    }

    protected virtual void ShowSuccessDialog()
    {
        DialogController.instance.ShowDialog(DialogType.ShopSuccessDialog, DialogShow.REPLACE_CURRENT, new DialogData(int.Parse(iapItem.productCoins), iapItem));
        ReportDataManager.IAPSuccessPopup(iapItem);
    }

    protected virtual void ReportData()
    {
        string configName = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.GetCurrentUserConfig().ConfigName;
        ReportDataManager.ShopItemButtonClick(configName, AppFacade.Instance.GetDataManager().ShopData.StoreId, iapItem);
    }

    protected virtual void RecordPlayerClick()
    {
        ReportDataManager.ShopItemClick(iapItem);
    }

    /// <summary>
    /// Five coins fly from coinStart to the coin balance the shop points at.
    /// </summary>
    IEnumerator FlyCoins()
    {
        Transform target = AdsOnSaleIconCtrl.instance.ShopCoinTransform;
        float time = Vector2.Distance(coinStart.position, target.position) / 5;
        for (int i = 0; i < 5; i++)
        {
            GameObject coin = Instantiate(rubyFly);
            coin.GetComponent<RubyFly>().DelayDestroy(time);
            coinList.Push(coin);
            coin.transform.position = coinStart.position;
            coin.transform.DOMove(target.position, time);
            Sound.instance.Play(Sound.Others.GetCoin);
            yield return new WaitForSeconds(0.06f + 0.01f * i);
        }
    }
}
