using UnityStandIn;
using Xunit;

/// <summary>A watched video's gift and the rate reward are paid as the game sets them.</summary>
public class RewardTests
{
    /// <summary>
    /// Reads the live balance on every access, so a value stored in a local is the snapshot that
    /// later reads are compared against.
    /// </summary>
    static int Coins
    {
        get { return GameRun.Data.CurrencyData.CurrentBalance; }
    }

    [Fact]
    public void WatchedVideoFromTheTVButtonOpensTheGiftAndItsClaimCreditsTheCoins() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        GameRun.OpenLevel(6);
        // The video is made ready and then two seconds pass before the TV button is checked, so
        // the game has time to notice an available video.
        AdsStandIn.MakeVideoReady();
        GameHost.Wait(2);
        int coins = Coins;
        // The expected payout comes from the loaded config rather than a literal, so the test
        // follows whatever coin amount the config holds.
        int reward = GameRun.Data.BusinessData.ConfigData.ADsConfig.GamePlayRewardVideoConfig.RewardCoin;

        Assert.True(Player.Find("TVButton").activeInHierarchy);
        GameRun.Type("send LevelMaster TVButtonClick");
        Assert.True(Player.Find("Gift").activeInHierarchy);
        Assert.Contains(reward.ToString(), Player.Find("Gift").GetComponent<GiftDialog>().description.text);
        GameRun.Type("send Gift Claim");
        GameHost.Wait(2);
        // The balance check comes after a wait, because the credit is not asserted straight after
        // Claim.
        Assert.Equal(coins + reward, Coins);
    });

    [Fact]
    public void WatchedVideoThatRewardsAHintOpensTheHintDialogOnTheSceneCamera() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        GameRun.OpenLevel(6);
        // Changing the config before the video is readied switches this test to the hint branch of
        // the same TV button.
        GameRun.Data.BusinessData.ConfigData.ADsConfig.GamePlayRewardVideoConfig.RewardHint = true;
        AdsStandIn.MakeVideoReady();
        GameHost.Wait(2);
        int hints = GameRun.Data.SkillData.NormalHintRemainCount;

        GameRun.Type("send LevelMaster TVButtonClick");
        // No claim step is sent, yet the count must already be one higher right after the click.
        Assert.Equal(hints + 1, GameRun.Data.SkillData.NormalHintRemainCount);
        Assert.Same(UnityEngine.Camera.main, Player.Find("HintRewardDialog").GetComponent<UnityEngine.Canvas>().worldCamera);
    });

    [Fact]
    public void BonusBoxOffersItsVideoAgainAfterOneWasWatched() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        GameRun.OpenLevel(8);
        PlayerData player = GameRun.Data.PlayerData;
        var bonus = GameRun.Data.LevelData.gameLevelData.extraWordList;
        UnityEngine.UI.Button watch = Player.Find("ExtraWordBox/Watch").GetComponent<UnityEngine.UI.Button>();
        // Two passes check that the Watch button is interactable again after a first video has
        // been watched and claimed.
        for (int i = 0; i < 2; i++)
        {
            AdsStandIn.MakeVideoReady();
            // Progress is set one below the target so that the single bonus word played next
            // reaches it. Pass 0 plays bonus[0] and pass 1 plays bonus[1], so the level needs at
            // least two bonus words.
            player.ExtraProgress = player.ExtraTarget - 1;
            GameRun.Type("send Pan PlayWord " + bonus[i]);
            GameHost.Wait(5);
            Assert.True(watch.interactable);
            GameRun.Type("send ExtraWordBox WatchVideo");
            Assert.True(Player.Find("Gift").activeInHierarchy);
            GameRun.Type("send Gift Claim");
            GameHost.Wait(40);
        }
    });

    [Fact]
    public void RateDialogPaysItsRewardOnce() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        // Turning the comment filter off lets OldRateDialog lead straight to RateGiftDialog in
        // this run.
        GameRun.Data.BusinessData.ConfigData.ConfigRateDialog.IsFilterComment = false;
        int coins = Coins;

        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel OnClickRate");
        GameRun.Type("send OldRateDialog OnClickRate");
        Assert.True(Player.Find("RateGiftDialog").activeInHierarchy);
        GameRun.Type("send RateGiftDialog Claim");
        GameHost.Wait(2);
        Assert.Equal(coins + 50, Coins);

        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel OnClickRate");
        GameRun.Type("send OldRateDialog OnClickRate");
        // The second pass through the same clicks must find no gift dialog, and the balance must
        // still be the original plus 50, so the reward is paid once.
        Assert.Null(Player.Find("RateGiftDialog"));
        Assert.Equal(coins + 50, Coins);
    });
}
