using System.IO;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>The Facebook login and the cloud sync, with a user the stand-in signs in.</summary>
public class FacebookAndSyncTests
{
    static bool Shows(string dialog)
    {
        GameObject shown = Player.Find(dialog);
        return shown != null && shown.activeInHierarchy;
    }

    /// <summary>The settings menu's Facebook button.</summary>
    static void LogIn()
    {
        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel OnClickFaceBook");
    }

    /// <summary>A device of the world folder: its own save folder, the world's cloud, the user signed in.</summary>
    static void StartDevice(string world, string device)
    {
        FacebookStandIn.SignIn("1001", "Ann", "ann@example.com", null, null);
        GameRun.Start(Path.Combine(world, device), Path.Combine(world, "cloud"));
    }

    [Fact]
    public void CancelledLoginShowsTheFailDialogAndAFirstLoginPaysTheGiftOnce() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        LogIn();
        Assert.True(Shows("FBLoginFail"));
        GameRun.Type("send FBLoginFail CloseButton");

        FacebookStandIn.SignIn("1001", "Ann", "ann@example.com", null, null);
        int coins = GameRun.Data.CurrencyData.CurrentBalance;
        GameRun.Type("send SettingPanel OnClickFaceBook");
        int gift = Player.Find("FBLoginGift").GetComponent<FBLoginGiftDialog>().coin;
        GameRun.Type("send FBLoginGift Claim");
        GameRun.Type("send FBLoginGift Claim");
        Assert.Equal(coins + gift, GameRun.Data.CurrencyData.CurrentBalance);

        GameRun.Type("send SettingPanel OnClickFaceBook");
        Assert.True(Shows("InviteFriends"));
        Assert.Equal(coins + gift, GameRun.Data.CurrencyData.CurrentBalance);
    });

    [Fact]
    public void TheChoiceAppliesTheCloudAheadAndALaunchUploadsTheLocalAhead()
    {
        string world = TestData.NewFolder();
        // Device 1 logs in (its progress goes up) and passes level 1 (the cloud follows).
        Isolated.Run(world, w =>
        {
            StartDevice(w, "device1");
            LogIn();
            GameRun.Type("send FBLoginGift Claim");
            GameRun.SolveLevel();
            GameHost.Wait(5);
            GameHost.Quit();
        });
        // Device 2, behind, keeps its own progress: the cloud falls behind device 1.
        Isolated.Run(world, w =>
        {
            StartDevice(w, "device2");
            LogIn();
            GameRun.Type("send ChooseSyncDataDialog ChooseLocal");
            GameHost.Quit();
        });
        // Device 1 launches ahead of the cloud: Login uploads it, no button pressed.
        Isolated.Run(world, w =>
        {
            StartDevice(w, "device1");
            Assert.Equal("Login", GameRun.Scene);
            GameHost.Quit();
        });
        // A third device takes the cloud's progress, which is device 1's again.
        Isolated.Run(world, w =>
        {
            StartDevice(w, "device3");
            LogIn();
            Assert.True(Shows("ChooseSyncDataDialog"));
            GameRun.Type("send ChooseSyncDataDialog ChooseOnline");
            Assert.Equal(1, GameRun.Data.LevelData.UnlockedLevel);
        });
    }

    [Fact]
    public void APurchaseRecordAfterLoggingInAsAnotherUserSyncsToThatUser() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        FacebookStandIn.SignIn("1001", "Ann", "ann@example.com", null, null);
        LogIn();
        GameRun.Type("send FBLoginGift Claim");
        FacebookStandIn.SignIn("1002", "Bob", "bob@example.com", null, null);
        GameRun.Type("send SettingPanel OnClickFaceBook");
        // A purchase record, as a purchase that passed the store's checks writes it.
        GameRun.Data.ShopData.PurchaserSucceed("com.example.wordgame.promo.coins");
        GameHost.Wait(1);
        Assert.Contains("promo.coins", FirebaseStandIn.Get("AndroidSyncData/1002_Business"));
        Assert.DoesNotContain("promo.coins", FirebaseStandIn.Get("AndroidSyncData/1001_Business"));
    });
}
