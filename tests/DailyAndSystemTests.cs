/*
 * Tests that drive the game with typed host commands inside Isolated.Run, each starting from a new
 * save folder, covering the daily calendar panel and its puzzle, the back key on the login scene,
 * and the settings console. Load writes the unlocked sub-world and level, then loads a scene and
 * waits so the scene is ready before commands are sent. Game and Coins are looked up again on
 * every access, so they reflect the state after the last command or scene load. Assertions read UI
 * text, component flags, coin balances and the active scene name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>The daily panel, the daily puzzle, the back key, the console.</summary>
public class DailyAndSystemTests
{
    /// <summary>
    /// Looked up on each access, so after a scene load it returns whatever game the level master
    /// holds at that moment.
    /// </summary>
    static BaseGame Game
    {
        get { return LevelMaster.instance.gamePtr; }
    }

    static int Coins
    {
        get { return GameRun.Data.CurrencyData.CurrentBalance; }
    }

    /// <summary>Unlocks up to the given level of sub-world 1 (absolute level 13 + level) and loads a scene.</summary>
    static void Load(string scene, int level = 0)
    {
        // The unlock values are written before the load so the scene reads them when it starts.
        GameRun.Data.LevelData.UnlockedSubWorld = 1;
        GameRun.Data.LevelData.UnlockedLevel = level;
        AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync(scene);
        // Two seconds of host time let the asynchronous load finish before the caller reads scene
        // state.
        GameHost.Wait(2);
    }

    [Fact]
    public void DailyPanelIsLockedBelowLevel22AndAtItsPlayOpensTheDaysPuzzle() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        // Unlocked level 8 of sub-world 1 is absolute level 21 (13 + 8), one below the threshold,
        // so the panel must stay shut and the unlock toast must show instead.
        Load("Map", 8);
        GameRun.Type("send Daily ShowDailyPanel");
        Assert.Equal(Language.Get("Guide_DailyUnlock"), Player.Find("ToastPanel/Message").GetComponent<Text>().text);
        Assert.False(StaticUI.Instance.isMapDailyShowing);

        // Raising the unlocked level to 9 (absolute 22) in place, with no reload, is enough for
        // the same command to open the panel.
        GameRun.Data.LevelData.UnlockedLevel = 9;
        GameRun.Type("send Daily ShowDailyPanel");
        Assert.True(StaticUI.Instance.isMapDailyShowing);
        DailySelectController calendar = Object.FindObjectOfType<DailySelectController>();
        // A day number drawn in gray belongs to another month, and all of its star images must be
        // disabled; days in other colours are not checked.
        for (int i = 0; i < calendar.starsTransform.Length; i++)
        {
            if (calendar.textcontent.transform.GetChild(i).GetComponent<Text>().color.Equals(Color.gray))
                Assert.All(calendar.starsTransform[i].GetComponentsInChildren<Image>(), star => Assert.False(star.enabled));
        }
        GameRun.Type("send Calendar PlayClick");
        // The wait covers the load of the daily scene started by the calendar's play button.
        GameHost.Wait(2);
        Assert.Equal("DailyGameScene", GameRun.Scene);
    });

    [Fact]
    public void CalendarPagedBackShowsNoStarsOnTheGreyDaysOfOtherMonths() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        // Three stars are stored for each day from the first of the month two months back up to
        // today; with today on 15 March, the loop runs from 1 January, so the months the calendar
        // pages back to have starred days.
        System.DateTime today = System.DateTime.Now;
        for (System.DateTime day = today.AddMonths(-2).AddDays(1 - today.Day); day <= today; day = day.AddDays(1))
            CUtils.SetDailyStars(day.Year, day.Month, day.Day, 3);
        Load("Map", 9);
        GameRun.Type("send Daily ShowDailyPanel");
        DailySelectController calendar = Object.FindObjectOfType<DailySelectController>();
        // Two pages back reach the two starred months, and on each page the gray days of
        // neighbouring months must still show no stars.
        for (int month = 0; month < 2; month++)
        {
            GameRun.Type("send Calendar LastMonth");
            for (int i = 0; i < calendar.starsTransform.Length; i++)
            {
                if (calendar.textcontent.transform.GetChild(i).GetComponent<Text>().color.Equals(Color.gray))
                    Assert.All(calendar.starsTransform[i].GetComponentsInChildren<Image>(), star => Assert.False(star.enabled));
            }
        }
    });

    [Fact]
    public void DailyCrossingAnswerShowsTheSharedSquareForBothWordsAndTheWinPaysAndReturnsToTheMap() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        // The daily mode is set before Load so the daily scene builds the daily level.
        GameRun.Data.LevelData.gameMode = LevelData.GameMode.Daily;
        Load("DailyGameScene", 9);
        var answers = GameRun.Data.LevelData.gameLevelData.answerList;
        // Answers are played from the last down to index 1, holding back answer 0 so the level
        // stays open; after each word every cell overlapping a cell of that answer must be shown,
        // and any cell still holding a butterfly must stay hidden.
        for (int a = answers.Count - 1; a >= 1; a--)
        {
            GameRun.Type("send Pan PlayWord " + answers[a]);
            Assert.All(Game.GetCellsDictionary()[a].SelectMany(cell => cell.overLappingCell), twin => Assert.True(twin.isShown));
            Assert.All(Game.GetCellsHad().Where(cell => cell.hasButterfly), cell => Assert.False(cell.isShown));
        }
        GameRun.Type("send Pan PlayWord " + answers[0]);
        // The last answer finishes the level, and eight seconds cover the win sequence before the
        // dialog's button is pressed.
        GameHost.Wait(8);
        // The balance is read after the win sequence, so the expected 25 coins are only those paid
        // between the next button and the return to the map.
        int coins = Coins;
        GameRun.Type("send DailyWinDialog NextButton");
        GameHost.Wait(3);
        Assert.Equal("Map", GameRun.Scene);
        Assert.Equal(coins + 25, Coins);
    });

    [Fact]
    public void HintedButterflyMovesOnToAHiddenCellPastOneAlreadyShown() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        GameRun.Data.LevelData.gameMode = LevelData.GameMode.Daily;
        Load("DailyGameScene", 9);
        // The second cell of answer 0 is revealed first with the specific hint; the normal hint
        // then shows cell 0, and the butterfly must end on exactly one cell that is still hidden,
        // past the one already shown.
        Cell next = Game.GetCellsDictionary()[0][1];
        GameRun.Type("send SpecificHint SpecificHintClick");
        GameRun.Type(string.Format("send Cell_{0}_{1} SpecificClick", next.row, next.col));
        GameRun.Type("send SpecificHint YesButtonClick");
        GameRun.Type("send NormalHint HintClick");
        Assert.True(Game.GetCellsDictionary()[0][0].isShown);
        Assert.Single(Game.GetCellsHad(), cell => cell.hasButterfly);
        Assert.All(Game.GetCellsHad().Where(cell => cell.hasButterfly), cell => Assert.False(cell.isShown));
    });

    [Fact]
    public void DailyAnswersInARowScoreACombo() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        GameRun.Data.LevelData.gameMode = LevelData.GameMode.Daily;
        Load("DailyGameScene", 9);
        var answers = GameRun.Data.LevelData.gameLevelData.answerList;
        // Two answers in a row, the last and the one before it, must leave the combo manager in
        // combo status.
        GameRun.Type("send Pan PlayWord " + answers[answers.Count - 1]);
        GameRun.Type("send Pan PlayWord " + answers[answers.Count - 2]);
        Assert.True(Game._comboManager.IsComboStatus());
    });

    [Fact]
    public void BackKeyOnLoginAsksToQuitIsIgnoredUnderTheDialogAndConfirmingEndsTheRun() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        Load("Login");
        // The first back key opens the quit dialog and the second closes it; after a third,
        // sending the dialog's OK must make the host command return false.
        GameRun.Type("key Escape");
        Assert.Equal(DialogType.QuitDialog, DialogController.instance.current.dialogType);
        GameRun.Type("key Escape");
        Assert.False(DialogController.instance.IsDialogShowing());
        GameRun.Type("key Escape");
        Assert.False(GameHost.Command("send QuitDialog OnOkClick"));
    });

    [Fact]
    public void ConsoleRunsATypedCommand() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        int coins = Coins;
        // The back key opens the settings panel, whose command button opens the console; the typed
        // text Addcoin,100 is run by the click and must add 100 coins.
        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel ClickCommondButton");
        GameRun.Type("type ConsoleDialog Addcoin,100");
        GameRun.Type("send ConsoleDialog ClickCommond");
        Assert.Equal(coins + 100, Coins);
    });
}
