/*
 * Checks startup routing, day and launch bookkeeping, and the loaded business config. Tests that
 * need a relaunch reuse one folder across several Isolated.Run calls. Each call boots the game on
 * the saved data that the previous call left behind, which is how a second launch or a new day is
 * simulated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventUtil;
using UnityStandIn;
using Xunit;

/// <summary>The start, the per-day and per-launch bookkeeping, the business config.</summary>
public class StartTests
{
    [Fact]
    public void NewPlayerStartsInPlaySceneAndReturningPlayerInLogin()
    {
        string folder = TestData.NewFolder();
        Isolated.Run(folder, f =>
        {
            var bar = new List<int>();
            GameHost.Boot(f);
            // The listener is added after Boot but before the wait, so it collects every value
            // dispatched for StartAppLoading while startup runs.
            EventDispatcher.AddEventListener<int>(GlobalEvents.StartAppLoading, bar.Add);
            GameHost.Wait(GameHost.StartSeconds);
            // Only the first and last recorded values are checked.
            Assert.Equal(2, bar.First());
            Assert.Equal(99, bar.Last());
            Assert.Equal("PlayScene", GameRun.Scene);
            GameRun.SolveLevel();
            GameHost.Quit();
        });
        // Same folder as the first run, so the save from the solved level decides the scene.
        Isolated.Run(folder, f =>
        {
            GameRun.Start(f);
            Assert.Equal("Login", GameRun.Scene);
        });
    }

    [Fact]
    public void NewDayCountsOneLoginDayAndUpdateRewardIsGivenOncePerVersion()
    {
        string folder = TestData.NewFolder();
        Isolated.Run(folder, f =>
        {
            GameRun.Start(f);
            Assert.Equal(1, GameRun.Data.PlayerData.LoginDays);
            Assert.Equal(2, GameRun.Data.SkillData.SpecificHintRemainCount);
            // Written before Quit so the second run can confirm that it survives a relaunch on the
            // same day.
            GameRun.Data.PlayerData.CompleteLevelPerDay = 3;
            GameHost.Quit();
        });
        Isolated.Run(folder, f =>
        {
            GameRun.Start(f);
            Assert.Equal(1, GameRun.Data.PlayerData.LoginDays);
            Assert.Equal(3, GameRun.Data.PlayerData.CompleteLevelPerDay);
            Assert.Equal(2, GameRun.Data.SkillData.SpecificHintRemainCount);
            // Moving the last login back one day makes the third launch count as a new day. The
            // expected result is LoginDays going from 1 to 2 and the daily count resetting to 0.
            GameRun.Data.PlayerData.NearLoginTime = DateTime.Now.AddDays(-1);
            GameHost.Quit();
        });
        Isolated.Run(folder, f =>
        {
            GameHost.Boot(f);
            // The version is set after Boot but before the wait, so startup sees "2.0". With the
            // new version, the hint count goes from 2 to 4, while relaunching on the same version
            // kept it at 2.
            AdsStandIn.VersionId = "2.0";
            GameHost.Wait(GameHost.StartSeconds);
            Assert.Equal(2, GameRun.Data.PlayerData.LoginDays);
            Assert.Equal(0, GameRun.Data.PlayerData.CompleteLevelPerDay);
            Assert.Equal(4, GameRun.Data.SkillData.SpecificHintRemainCount);
        });
    }

    [Fact]
    public void ShippedBusinessConfigFillsStoreGroupsAndProducts() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        UserConfigData config = GameRun.Data.BusinessData.ConfigData;
        Assert.NotEmpty(config.IapStore.IapItemLists);
        // At least one item in the first group must have a non-empty product id and positive
        // coins. int.Parse throws on text that is not a number, which also fails the test.
        Assert.Contains(config.IapStore.IapItemLists[0].NoAttatchItems, item => item.productId.Length > 0 && int.Parse(item.productCoins) > 0);
        Assert.NotNull(config.ADsConfig);
        Assert.NotNull(config.ConfigRateDialog);
    });
}
