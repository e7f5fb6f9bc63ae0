/*
 * Tests moves between the login, map and play scenes, coming back after time away, and the reports
 * posted to the game server, each inside Isolated.Run. The returning-player test runs two loads on
 * one save folder, so the second start sees the level solved in the first. Node finds a map node
 * by its object name; whether its locked renderer is active and the name of the unlocked
 * renderer's sprite tell locked, solved and current nodes apart.
 */
using System.Linq;
using UnityStandIn;
using Xunit;

/// <summary>Login, the level map, settings, coming back, reports.</summary>
public class MapAndSystemTests
{
    static MapNormalLevel Node(int number)
    {
        return Player.Find("Level" + number).GetComponent<MapNormalLevel>();
    }

    [Fact]
    public void ReturningPlayerPlaysFromLoginToTheMap()
    {
        string folder = TestData.NewFolder();
        // The first load solves level 1 and quits; the second, on the same folder, starts on Login
        // and its play button leads to the map.
        Isolated.Run(folder, f =>
        {
            GameRun.Start(f);
            GameRun.SolveLevel();
            GameHost.Quit();
        });
        Isolated.Run(folder, f =>
        {
            GameRun.Start(f);
            Assert.Equal("Login", GameRun.Scene);
            GameRun.Type("send Login ClickPlayButton");
            Assert.Equal("Map", GameRun.Scene);
        });
    }

    [Fact]
    public void MapShowsSolvedCurrentAndLockedNodesAndOpensOnlyUnlockedOnes() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        // Opening level 2 as the newest makes node 2 solved, node 3 current and node 4 locked; a
        // node's number is one more than its level index, as clicking node 2 sets CurrentLevel to
        // 1.
        GameRun.OpenLevel(2);
        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel BottomButtonClick");
        GameHost.Wait(5);
        Assert.Equal("Map", GameRun.Scene);
        Assert.False(Node(2).lockedRender.gameObject.activeSelf);
        Assert.Equal("solved", Node(2).unlockedRender.sprite.name);
        Assert.False(Node(3).lockedRender.gameObject.activeSelf);
        Assert.Equal("current", Node(3).unlockedRender.sprite.name);
        Assert.True(Node(4).lockedRender.gameObject.activeSelf);
        Assert.False(Node(4).unlockedRender.gameObject.activeSelf);

        // A click on the locked node changes nothing, so the scene stays the map.
        GameRun.Type("send Level4 OnClick");
        Assert.Equal("Map", GameRun.Scene);
        GameRun.Type("send Level2 OnClick");
        GameHost.Wait(1);
        Assert.Equal("PlayScene", GameRun.Scene);
        Assert.Equal(1, GameRun.Data.LevelData.CurrentLevel);
    });

    [Fact]
    public void MapShowsNodesSolvedBeforeTheLastVisitAsSolved() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        GameRun.OpenLevel(2);
        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel BottomButtonClick");
        GameHost.Wait(5);
        // The trip from the map to Login and back checks that nodes solved before this visit still
        // draw as solved; the null-conditional sprite name turns a missing sprite into a failed
        // comparison rather than an exception.
        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel BottomButtonClick");
        GameRun.Type("send Login ClickPlayButton");
        GameHost.Wait(5);
        Assert.Equal("Map", GameRun.Scene);
        Assert.Equal("solved", Node(1).unlockedRender.sprite?.name);
        Assert.Equal("solved", Node(2).unlockedRender.sprite?.name);
        Assert.Equal("current", Node(3).unlockedRender.sprite?.name);
    });

    [Fact]
    public void SettingsBottomButtonGoesFromPlayToMapAndFromMapToLogin() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel BottomButtonClick");
        Assert.Equal("Map", GameRun.Scene);
        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel BottomButtonClick");
        Assert.Equal("Login", GameRun.Scene);
    });

    [Fact]
    public void FocusAfterMoreThanTwoHoursAwayReturnsToLogin() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        // 1.5 hours away keeps the play scene, and 2.5 hours returns to Login.
        GameRun.AwayFor(1.5);
        Assert.Equal("PlayScene", GameRun.Scene);
        GameRun.AwayFor(2.5);
        Assert.Equal("Login", GameRun.Scene);
    });

    [Fact]
    public void HintAndWonLevelArePostedOnlyWhileTheirSwitchesAreOn() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        GameRun.Type("send NormalHint HintClick");
        GameRun.SolveLevel();
        GameHost.Wait(5);
        Assert.Contains("/words/inserthint", GameServerStandIn.Reports);
        Assert.Contains("/words/insertlevel", GameServerStandIn.Reports);

        // With both switches set to the text false, only reports posted after the count is taken
        // are checked, while the level still advances to 2.
        IronSourceData.FileInitData switches = GameRun.Data.SourceData.FileInit;
        switches.HinkClick = "false";
        switches.PassLevel = "false";
        int posted = GameServerStandIn.Reports.Count;
        GameRun.Type("send WinDialog NextClick");
        GameHost.Wait(2);
        GameRun.Type("send NormalHint HintClick");
        GameRun.SolveLevel();
        GameHost.Wait(5);
        Assert.Equal(2, GameRun.Data.LevelData.UnlockedLevel);
        Assert.DoesNotContain("/words/inserthint", GameServerStandIn.Reports.Skip(posted));
        Assert.DoesNotContain("/words/insertlevel", GameServerStandIn.Reports.Skip(posted));
    });
}
