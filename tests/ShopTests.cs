using UnityStandIn;
using Xunit;

/// <summary>The shop, the promotion offers and the piggy bank, bought through the store.</summary>
public class ShopTests
{
    static int Coins
    {
        get { return GameRun.Data.CurrencyData.CurrentBalance; }
    }

    [Fact]
    public void ApprovedShopPurchaseIsRefusedAtTheReceiptCheckAndPaysNothing() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel OnClickShop");
        Assert.Equal(DialogType.Shop, DialogController.instance.current.dialogType);
        int coins = Coins;
        StoreStandIn.ApproveNextPurchase();
        GameRun.Type("send PromotionItem(Clone) BuyProduct");
        // The bought item is looked up by product id in the config's item table, taking the first
        // entry.
        IapItem bought = GameRun.Data.BusinessData.ConfigData.AllIapItems["com.example.wordgame.promo.coins"][0];
        Assert.True(bought.product.hasReceipt);
        // The product holds a receipt, yet the balance is unchanged and the shop does not record
        // the id as succeeded.
        Assert.Equal(coins, Coins);
        Assert.False(GameRun.Data.ShopData.IsPurchaserSucceed(bought.productId));
    });

    [Fact]
    public void OfferOpensAtLevelFiveShowsItsPriceAndItsBuyIsDeclined() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        GameRun.OpenLevel(4);
        PromoteDialog offer = DialogController.instance.current as PromoteDialog;
        Assert.Equal(DialogType.PromotionNormal, offer.dialogType);
        Assert.Equal("$1.99", offer.promotionItem.textPrice.text);
        Assert.Equal("600", ((ShopSaleItem)offer.promotionItem).textCoins.text);
        int coins = Coins;
        // No approval is primed here, and the test expects the failure toast with an unchanged
        // balance.
        GameRun.Type("send PromotionItem BuyProduct");
        Assert.Equal("Purchase failed, please try again.", Toast.instance.messageText.text);
        Assert.Equal(coins, Coins);
    });

    [Fact]
    public void JarOpensAtLevelThirteenWithItsProductAndFillsFromBonusWords() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        // Unlocking and selecting sub-world 1 before opening level index 0 is what brings up the
        // piggy-bank dialog in this test.
        GameRun.Data.LevelData.UnlockedSubWorld = 1;
        GameRun.Data.LevelData.CurrentSubWorld = 1;
        GameRun.OpenLevel(0);
        ShopPiggyBankDialog jar = DialogController.instance.current as ShopPiggyBankDialog;
        Assert.NotNull(jar);
        Assert.Equal("com.example.wordgame.piggybank", jar.piggyBankItem.iapItem.productId);
        Assert.Equal("$2.99", jar.piggyBankItem.textPrice.text);
        // The jar starts with its claim button disabled.
        Assert.False(jar.claimItem.claimButton.interactable);

        GameRun.Type("send ShopPiggyBankDialog CloseButton");
        // ToArray iterates a copy, so the loop is unaffected if playing a word changes the list.
        foreach (string word in GameRun.Data.LevelData.gameLevelData.extraWordList.ToArray())
            GameRun.Type("send Pan PlayWord " + word);
        Assert.True(GameRun.Data.PiggyBankData.CurrencyBalance > 0);
    });
}
