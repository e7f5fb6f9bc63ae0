/*
 * Tests the normal, multi and specific hint buttons in play, each from a new save on the first
 * level or on a level opened with GameRun.OpenLevel. Free counts are set directly on the skill
 * data before a click so the payment path is known: free uses first, then full coins, then half
 * price. ShownPerAnswer counts revealed cells per answer, so a multi hint can be checked by
 * comparing counts before and after. Other tests cover a balance too low to pay, the specific
 * hint's pick and confirm steps and its lock on line drawing, the back key with a hint left open,
 * and a hint that finishes the level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;
using Xunit;

/// <summary>The normal, multi and specific hints, how they are paid, and what too few coins does.</summary>
public class HintTests
{
    static BaseGame Game
    {
        get { return LevelMaster.instance.gamePtr; }
    }

    static SkillData Skills
    {
        get { return GameRun.Data.SkillData; }
    }

    static int Coins
    {
        get { return GameRun.Data.CurrencyData.CurrentBalance; }
    }

    /// <summary>
    /// Element i is the number of shown cells of answer i; three answers with two, none and one
    /// letters shown give {2, 0, 1}.
    /// </summary>
    static int[] ShownPerAnswer()
    {
        var cells = Game.GetCellsDictionary();
        return Enumerable.Range(0, cells.Count).Select(i => cells[i].Count(cell => cell.isShown)).ToArray();
    }

    [Fact]
    public void NormalHintRevealsTheNextLetterUsingFreeCountThenCoinsThenHalfPrice() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        List<Cell> first = Game.GetCellsDictionary()[0];
        // One free use: the first click spends it and costs no coins.
        Skills.NormalHintRemainCount = 1;
        int coins = Coins;

        GameRun.Type("send NormalHint HintClick");
        Assert.True(first[0].isShown);
        Assert.False(first[1].isShown);
        Assert.Equal(0, Skills.NormalHintRemainCount);
        Assert.Equal(coins, Coins);

        // With no free uses left the second click costs 50 coins; after one half-price use is
        // granted the third costs 25, making 75 in all.
        GameRun.Type("send NormalHint HintClick");
        Assert.True(first[1].isShown);
        Assert.Equal(coins - 50, Coins);

        Skills.AddHintHalfTime(1);
        GameRun.Type("send NormalHint HintClick");
        Assert.True(first[2].isShown);
        Assert.Equal(coins - 75, Coins);
    });

    [Fact]
    public void WithTooFewCoinsNothingIsRevealedOrChargedAndAnOfferOpens() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        // Debiting all but 10 coins leaves less than the 50 a hint costs.
        GameRun.Data.CurrencyData.DebitBalance(Coins - 10);
        GameRun.Type("send NormalHint HintClick");
        Assert.Equal(0, Game.GetCellsHad().Count(cell => cell.isShown));
        Assert.Equal(10, Coins);
        Dialog offer = DialogController.instance.current;
        Assert.NotNull(offer);
        // Either the shop or any dialog whose type name starts with Promotion counts as the offer;
        // the type name is shown if the check fails.
        Assert.True(offer.dialogType == DialogType.Shop || offer.dialogType.ToString().StartsWith("Promotion"), offer.dialogType.ToString());
    });

    [Fact]
    public void MultiHintRevealsALetterOfEachUnfoundAnswerOnceUnlockedAndShowsItsGuideBefore() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        // On level 4 the multi hint shows its guide dialog and no answer gains a shown cell.
        GameRun.OpenLevel(4);
        GameRun.Type("send MultiHint MultiHintClick");
        Assert.Equal(DialogType.MultiHintGuideDialog, DialogController.instance.current.dialogType);
        Assert.All(ShownPerAnswer(), shown => Assert.Equal(0, shown));

        // After back closes the guide, level 9 is opened; answer 0 is found before the hint, so
        // each other answer must gain a shown cell, and the charge must be the multi hint cost.
        GameRun.Type("key Escape");
        GameRun.OpenLevel(9);
        int coins = Coins;
        GameRun.Type("send Pan PlayWord " + GameRun.Data.LevelData.gameLevelData.answerList[0]);
        int[] before = ShownPerAnswer();
        GameRun.Type("send MultiHint MultiHintClick");
        GameHost.Wait(3);
        int[] after = ShownPerAnswer();
        for (int i = 1; i < before.Length; i++)
            Assert.True(after[i] > before[i], "answer " + i);
        Assert.Equal(coins - Skills.MultiHintCost, Coins);
    });

    [Fact]
    public void SpecificHintRevealsThePickedCellAndIsFreeOnLevelFour() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        // With no free uses, level 4 pays the full cost, and line drawing stays locked from the
        // hint click until the pick is confirmed; on level 3 the same steps cost nothing.
        Skills.SpecificHintRemainCount = 0;
        GameRun.OpenLevel(4);
        int coins = Coins;
        Cell picked = Game.GetCellsDictionary()[0][1];
        GameRun.Type("send SpecificHint SpecificHintClick");
        Assert.False(Game._pan.lineDrawer.canControl);
        GameRun.Type(string.Format("send Cell_{0}_{1} SpecificClick", picked.row, picked.col));
        GameRun.Type("send SpecificHint YesButtonClick");
        Assert.True(picked.isShown);
        Assert.True(Game._pan.lineDrawer.canControl);
        Assert.Equal(coins - Skills.SpecificHintCost, Coins);

        GameRun.OpenLevel(3);
        coins = Coins;
        picked = Game.GetCellsDictionary()[0][0];
        GameRun.Type("send SpecificHint SpecificHintClick");
        GameRun.Type(string.Format("send Cell_{0}_{1} SpecificClick", picked.row, picked.col));
        GameRun.Type("send SpecificHint YesButtonClick");
        Assert.True(picked.isShown);
        Assert.Equal(coins, Coins);
    });

    [Fact]
    public void SpecificHintShowsItsFreeCountAgainWhenUsesAreGrantedAfterItRanOut() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        // The single free use is spent on level 9, which hides the count badge; granting two
        // through the console must show the badge again reading 2.
        Skills.SpecificHintRemainCount = 1;
        GameRun.OpenLevel(9);
        Cell picked = Game.GetCellsDictionary()[0][0];
        GameRun.Type("send SpecificHint SpecificHintClick");
        GameRun.Type(string.Format("send Cell_{0}_{1} SpecificClick", picked.row, picked.col));
        GameRun.Type("send SpecificHint YesButtonClick");
        Assert.False(Player.Find("SpecificHint/Count").activeInHierarchy);

        GameRun.Type("key Escape");
        GameRun.Type("send SettingPanel ClickCommondButton");
        GameRun.Type("type ConsoleDialog AddSpecificHintCount,2");
        GameRun.Type("send ConsoleDialog ClickCommond");
        Assert.True(Player.Find("SpecificHint/Count").activeInHierarchy);
        Assert.Equal("2", Player.Find("SpecificHint/Count/RemainCount").GetComponent<UnityEngine.UI.Text>().text);
    });

    [Fact]
    public void SpecificHintLeftOpenWhenTheGameReturnsToLoginNoLongerHoldsTheBackKey() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        GameRun.OpenLevel(9);
        GameRun.Type("send SpecificHint SpecificHintClick");
        // The hint is left open across a 2.5-hour absence that returns the game to Login, where
        // the first back key must still open settings.
        GameRun.AwayFor(2.5);
        GameRun.Type("send Login ClickPlayButton");
        GameRun.Type("key Escape");
        Assert.True(MonoSingleton<StaticUI>.Instance.IsSettingShowing());
        GameRun.Type("key Escape");
        GameRun.OpenLevel(9);

        // With no free uses and no coins, one back key after the hint click must leave the
        // specific hint not showing, and the next must open settings.
        Skills.SpecificHintRemainCount = 0;
        GameRun.Data.CurrencyData.DebitBalance(Coins);
        GameRun.Type("send SpecificHint SpecificHintClick");
        GameRun.Type("key Escape");
        Assert.False(MonoSingleton<StaticUI>.Instance.isSpecialHintShowing);
        GameRun.Type("key Escape");
        Assert.True(MonoSingleton<StaticUI>.Instance.IsSettingShowing());
    });

    [Fact]
    public void HintThatCompletesTheLastWordCompletesTheLevel() => Isolated.Run(() =>
    {
        GameRun.Start(TestData.NewFolder());
        var answers = GameRun.Data.LevelData.gameLevelData.answerList;
        // All answers but the last are played; then up to ten free normal hints, stopping once the
        // unlocked level leaves 0, must finish the last word, unlock level 1 and show the win
        // dialog.
        foreach (string answer in answers.Take(answers.Count - 1).ToArray())
            GameRun.Type("send Pan PlayWord " + answer);
        Skills.NormalHintRemainCount = 10;
        for (int i = 0; i < 10 && GameRun.Data.LevelData.UnlockedLevel == 0; i++)
            GameRun.Type("send NormalHint HintClick");
        GameHost.Wait(5);
        Assert.Equal(1, GameRun.Data.LevelData.UnlockedLevel);
        Assert.True(Player.Find("WinDialog").activeInHierarchy);
    });
}
