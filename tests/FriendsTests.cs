/*
 * Tests the inbox gifts sent by friends, the invite list and the weekly rank panel by seeding the
 * social sign-in, the cloud database and the score server before the game's start finishes. The
 * gift and rank tests boot the host, wait the start time, then use the settings bottom button to
 * reach the map, where the sidebar and activity panels are opened. Balances are read just before a
 * claim so the assertion measures only the credited reward, and a second opening of the inbox
 * checks that the claimed item is gone.
 */
using System;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>Friends and the weekly ranking: a friend's gift claimed from the inbox, the invite dialog, the weekly rank panel and its reward.</summary>
public class FriendsTests
{
    static int Coins
    {
        get { return GameRun.Data.CurrencyData.CurrentBalance; }
    }

    /// <summary>
    /// Builds one score row as JSON text with the score as a quoted string; Row("a", 900) gives
    /// deviceId a, tempName IDa and score "900".
    /// </summary>
    static string Row(string deviceId, int score)
    {
        return "{\"deviceId\":\"" + deviceId + "\",\"tempName\":\"ID" + deviceId + "\",\"score\":\"" + score + "\"}";
    }

    [Fact]
    public void FriendsGiftClaimedFromTheInboxCreditsItsCoinsOnce() => Isolated.Run(() =>
    {
        // The signed-in user has one friend, and two identical gifts from that friend are stored
        // for the user before the start wait, so the start can read them.
        FacebookStandIn.SignIn("me", "Me", null, null, new[] { new FacebookStandIn.Friend("f1", "Ann", null, true) });
        GameHost.Boot(TestData.NewFolder());
        string gift = "{\"type\":\"1\",\"fromfbid\":\"f1\",\"fromfbName\":\"Ann\"}";
        FirebaseStandIn.Set("androidGift/me", "[" + gift + "," + gift + "]");
        GameHost.Wait(GameHost.StartSeconds);
        GameRun.Type("send SettingPanel OnClickFaceBook");
        GameRun.Type("send SettingPanel BottomButtonClick");
        GameHost.Wait(2);
        // The balance is read after the move to the map and its two-second wait, so only the
        // claims below change it.
        int coins = Coins;

        GameRun.Type("send Sidebar ShowPanel 1");
        GameRun.Type("send InBoxItem1 ClickClaim");
        GameRun.Type("send Gift Claim");
        GameHost.Wait(2);
        // Both gifts together must credit twice the configured per-gift amount.
        Assert.Equal(coins + 2 * int.Parse(GameRun.Data.SourceData.FileInit.FaceBookSendCoin), Coins);

        // Reopening the inbox must show no first item, and the user's cloud gift entry must be
        // cleared, so the gifts cannot be claimed a second time.
        GameRun.Type("send Sidebar HidePanel");
        GameRun.Type("send Sidebar ShowPanel 1");
        Assert.True(Player.Find("InBoxItem1") == null);
        Assert.Null(FirebaseStandIn.Get("androidGift/me"));
    });

    [Fact]
    public void InviteDialogOpenedAtLoginListsEachInvitableFriendOnce() => Isolated.Run(() =>
    {
        // Two friends, both with the last flag false, must each appear once in the invite list,
        // and the counter must read 2/2.
        FacebookStandIn.SignIn("me", "Me", null, null, new[] { new FacebookStandIn.Friend("i1", "Cy", null, false), new FacebookStandIn.Friend("i2", "Di", null, false) });
        GameRun.Start(TestData.NewFolder());
        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel OnClickFaceBook");
        GameRun.Type("send FBLoginGift Claim");
        GameRun.Type("send SettingPanel OnClickFaceBook");
        GameHost.Wait(2);
        Assert.Equal(2, Player.Find("contentTransform").GetComponentsInChildren<FriendItem>().Length);
        Assert.Equal("2/2", Player.Find("txt_Count").GetComponent<Text>().text);
    });

    [Fact]
    public void RankPanelListsTheWeeksPlayersAndLastWeeksPlacePaysItsRewardOnce() => Isolated.Run(() =>
    {
        GameHost.Boot(TestData.NewFolder());
        string self = IronSourceAgent.GetIDFA();
        // Rows go in under a second argument of 0 or 1: the 0 set (900, 50, 3) fills the panel
        // with the player second, and in the 1 set the player's 500 trails 700, also second, which
        // is the place whose reward is claimed.
        GameServerStandIn.UploadScore(Row("a", 900), 0);
        GameServerStandIn.UploadScore(Row(self, 50), 0);
        GameServerStandIn.UploadScore(Row("b", 3), 0);
        GameServerStandIn.UploadScore(Row("c", 700), 1);
        GameServerStandIn.UploadScore(Row(self, 500), 1);
        GameHost.Wait(GameHost.StartSeconds);
        GameRun.Type("send SettingPanel BottomButtonClick");
        GameHost.Wait(2);
        int coins = Coins;

        GameRun.Type("send Activities ShowPanel 0");
        Assert.Equal(3, Player.Find("Players").GetComponentsInChildren<RankGloInfoCard>().Length);
        Assert.Equal("My Rank: 2", Player.Find("myRankText").GetComponent<Text>().text);
        GameRun.Type("send Activities ClosePanel");
        GameRun.Type("send Sidebar ShowPanel 1");
        GameRun.Type("send InBoxItem1 ClickClaim");
        GameRun.Type("send Gift Claim");
        GameHost.Wait(2);
        // Entry 1 of the '|'-separated reward list is taken as second place, and the text after
        // its colon as the coins it pays.
        string secondPlace = GameRun.Data.SourceData.RankRewardCoins.Split('|')[1];
        Assert.Equal(coins + int.Parse(secondPlace.Split(':')[1]), Coins);

        // Opening and closing the rank panel again must not post the reward a second time.
        GameRun.Type("send Sidebar HidePanel");
        GameRun.Type("send Activities ShowPanel 0");
        GameRun.Type("send Activities ClosePanel");
        GameRun.Type("send Sidebar ShowPanel 1");
        Assert.True(Player.Find("InBoxItem1") == null);
    });

    [Fact]
    public void RankPanelListsTheWeekWhenTheServersListHoldsAnEmptyRow() => Isolated.Run(() =>
    {
        GameHost.Boot(TestData.NewFolder());
        string self = IronSourceAgent.GetIDFA();
        GameServerStandIn.UploadScore(Row("a", 900), 0);
        GameServerStandIn.UploadScore(Row(self, 50), 0);
        GameHost.Wait(GameHost.StartSeconds);
        GameRun.Type("send SettingPanel BottomButtonClick");
        GameHost.Wait(2);
        // The server's list of the week starts with a null row.
        Func<WebRequest, WebResponse> server = Web.Handler;
        Web.Handler = request =>
        {
            WebResponse answer = server(request);
            if (request.Path != "/words/score/getList")
                return answer;
            JObject list = JObject.Parse(Encoding.UTF8.GetString(answer.Bytes));
            ((JArray)list["data"]["gloInfoList"]).Insert(0, JValue.CreateNull());
            return WebResponse.Ok(list.ToString());
        };

        GameRun.Type("send Activities ShowPanel 0");
        // The null row adds no card, leaving two cards and the player still ranked second.
        Assert.Equal(2, Player.Find("Players").GetComponentsInChildren<RankGloInfoCard>().Length);
        Assert.Equal("My Rank: 2", Player.Find("myRankText").GetComponent<Text>().text);
    });
}
