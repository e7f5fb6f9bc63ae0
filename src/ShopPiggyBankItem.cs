/*
 * Shows a piggy bank that the player can buy, together with its multiplied coin value and its
 * level picture. The purchase listeners registered in Start are removed again in OnDestroy, as are
 * any coin objects that remain in coinList. Reset re-runs Initialize to refresh the texts and
 * badge after the balance changes.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using EventUtil;

public class ShopPiggyBankItem : ShopBaseItem
{
    public Text textMultiple;
    public Text textMore;
    public Text textCoins;
    public Sprite[] sprites;

    public Image imageCat;

    public GameObject imageMore;
    protected override void Start()
    {
        Initialize();
        GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(BuyProduct);
        EventDispatcher.AddEventListener<IapItem>(GlobalEvents.PurchaseSuccessful, OnPurchaseSucceed);
        EventDispatcher.AddEventListener(GlobalEvents.PurchaseFailed, OnPurchaseFailed);
    }

    protected override void OnDestroy()
    {
        GetComponentInChildren<UnityEngine.UI.Button>().onClick.RemoveListener(BuyProduct);
        EventDispatcher.RemoveEventListener<IapItem>(GlobalEvents.PurchaseSuccessful, OnPurchaseSucceed);
        EventDispatcher.RemoveEventListener(GlobalEvents.PurchaseFailed, OnPurchaseFailed);
        int length = coinList.Count;
        for (int i = 0; i < length; i++)
        {
            var coin = coinList.Pop();
            if (coin != null)
            {
                UnityEngine.Object.Destroy(coin);
            }
        }
    }

    protected override void Initialize()
    {
        base.Initialize();
        int level = AppFacade.Instance.GetDataManager().PiggyBankData.Level;
        int balance = AppFacade.Instance.GetDataManager().PiggyBankData.CurrencyBalance;

        textMultiple.text = iapItem.piggybankmultiple;
        // Shown coins are the bank balance times the multiple; int.Parse throws if the multiple is
        // not an integer string.
        textCoins.text = (balance * int.Parse(iapItem.piggybankmultiple)).ToString();
        textMore.text = CalculateSaleMore();
        // The level is used directly as an index, so it must be within the range of sprites.
        imageCat.sprite = sprites[level];
        // The badge shows from the adjust threshold on, so Reset shows it again once the balance
        // reaches it.
        if (balance < int.Parse(iapItem.piggybankadjustcoins))
        {
            imageMore.SetActive(false);
        }
        else
        {
            imageMore.SetActive(true);
        }
    }

    protected override void ShowSuccessDialog()
    {
        // Reads the credited amount and zeroes it, so any later dialog shows only what was
        // credited after this.
        int coins = AppFacade.Instance.GetDataManager().PiggyBankData.CreditBalance;
        AppFacade.Instance.GetDataManager().PiggyBankData.CreditBalance = 0;
        DialogController.instance.ShowDialog(DialogType.ShopSuccessDialog, DialogShow.REPLACE_CURRENT, new DialogData(coins, iapItem));
        ReportDataManager.IAPSuccessPopup(iapItem);
    }


    private string CalculateSaleMore()
    {
        int balance = AppFacade.Instance.GetDataManager().PiggyBankData.CurrencyBalance;
        float price = float.Parse(iapItem.productDollarPrice);
        // Percent above the coin value of the price at 200 coins per dollar: balance 1000,
        // multiple 2 and price 5 give 2000/1000 − 1, which is "100%".
        int value = Mathf.FloorToInt(((balance * int.Parse(iapItem.piggybankmultiple)) / (200f * price) - 1) * 100);
        return string.Format("{0}%", value);
    }


    public void Reset()
    {
        Initialize();
    }
}
