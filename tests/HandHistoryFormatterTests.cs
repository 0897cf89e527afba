/*
 * Checks that HandHistoryFormatter writes a parsed hand as PokerStars-style text. Most tests start
 * from the Hands.Cash hand, change a few actions, players or settings, and look for single lines.
 * The first test pins down the whole text. Player names come out upper-cased, and money carries a
 * $ sign in cash hands only.
 */
using System;
using HandHistories.Objects.Actions;
using HandHistories.Objects.Cards;
using HandHistories.Objects.GameDescription;
using HandHistoryText;
using QuateLin.Common.Exceptions;
using Xunit;

public class HandHistoryFormatterTests
{
    private static string Format(HandHistories.Objects.Hand.HandHistory hand) => new HandHistoryFormatter(false).FormatHand(hand);

    /// <summary>
    /// StringSplitOptions.None keeps empty entries, so text ending in a line break gives a final
    /// empty element. Indexes then match the positions of the lines in the text.
    /// </summary>
    private static string[] Lines(string text) => text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

    [Fact]
    public void CashHandIsWrittenAsPokerStarsText()
    {
        // The pot of 68 is 6 + 6 preflop, 18 + 18 on the flop and 10 + 10 on the river. HERO
        // collects 68 less the 1 rake, which is 67. The final empty string makes the text end with
        // a line break.
        var expected = string.Join(Environment.NewLine,
            "PokerStars Hand #1001:  Hold'em No Limit ($1/$2 USD) - 2026/01/01 22:04:05 ET",
            "Table 'Alpha' 6-max Seat #1 is the button",
            "Seat 1: BTN ($100 in chips)",
            "Seat 2: HERO ($200 in chips)",
            "Seat 3: BB ($150 in chips)",
            "HERO: posts small blind $1",
            "BB: posts big blind $2",
            "*** HOLE CARDS ***",
            "Dealt to HERO [Ah Kd]",
            "BTN: folds",
            "HERO: raises $4 to $6",
            "BB: calls $4",
            "*** FLOP *** [2c 7d 9h]",
            "HERO: bets $6",
            "BB: raises $12 to $18",
            "HERO: calls $12",
            "*** TURN *** [2c 7d 9h] [Js]",
            "HERO: checks",
            "BB: checks",
            "*** RIVER *** [2c 7d 9h] [Js] [3s]",
            "HERO: bets $10",
            "BB: calls $10",
            "*** SHOW DOWN ***",
            "HERO: shows [Ah Kd]",
            "BB: shows [Qs Qc]",
            "HERO collected $67 from pot",
            "*** SUMMARY ***",
            "Total pot $68 | Rake $1",
            "Seat 1: BTN (button) folded before Flop (didn't bet)",
            "Seat 2: HERO (small blind) showed [Ah Kd] and won ($67)",
            "Seat 3: BB (big blind) showed [Qs Qc] and lost",
            "");

        Assert.Equal(expected, Format(Hands.Cash()));
    }

    /// <summary>
    /// The same formatter then writes a cash hand, so the tournament settings must not carry over
    /// to the next hand.
    /// </summary>
    [Fact]
    public void TournamentHandHasItsHeaderAndNoMoneySignAndACashHandAfterItKeepsTheSign()
    {
        var hand = Hands.Cash();
        hand.GameDescription.Tournament = new Tournament { TournamentId = "77", TournamentName = "Sunday", BuyIn = new BuyIn { PrizePoolValue = 10, Rake = 1 } };
        var formatter = new HandHistoryFormatter(false);

        var lines = Lines(formatter.FormatHand(hand));

        Assert.Equal("PokerStars Hand #1001: Tournament #77, $10+$1 USD Hold'em No Limit - Level I (1/2) - 2026/01/01 22:04:05 ET", lines[0]);
        Assert.Equal("Table '77 1' 6-max Seat #1 is the button", lines[1]);
        Assert.Equal("Seat 1: BTN (100 in chips)", lines[2]);
        Assert.Contains("HERO: raises 4 to 6", lines);
        Assert.Contains("Total pot 68 | Rake 1", lines);
        Assert.Contains("Seat 1: BTN ($100 in chips)", Lines(formatter.FormatHand(Hands.Cash())));
    }

    [Fact]
    public void BoardStreetsWithNoActionsAreStillDealt()
    {
        var hand = Hands.Cash();
        hand.HandActions.RemoveAll(a => a.Street > Street.Flop);
        hand.Rake = null;

        var lines = Lines(Format(hand));

        // With every action after the flop removed, the turn and river headers follow the flop
        // actions directly, at the same positions as in the full text.
        Assert.Equal("*** TURN *** [2c 7d 9h] [Js]", lines[16]);
        Assert.Equal("*** RIVER *** [2c 7d 9h] [Js] [3s]", lines[17]);
        Assert.Equal("*** SHOW DOWN ***", lines[18]);
        // A null rake is written as $0.
        Assert.Contains("Total pot $68 | Rake $0", lines);
    }

    [Fact]
    public void PostLargerThanTheBigBlindIsDeadAndOnlyItsBigBlindPartCountsTowardARaise()
    {
        var hand = Hands.Cash();
        hand.Players.Add(Hands.Player(4, "late", 90));
        // LATE posts 3 against a big blind of 2, so 1 is dead. The raise of 6 counts on top of the
        // live 2 only, giving "to $8".
        hand.HandActions.Insert(2, Hands.Action("late", HandActionType.POSTS, 3));
        hand.HandActions.Insert(4, Hands.Action("late", HandActionType.RAISE, 6));
        hand.HandActions.Insert(7, Hands.Action("late", HandActionType.FOLD, 0, Street.Flop));

        var lines = Lines(Format(hand));

        Assert.Contains("LATE: posts small & big blinds $3", lines);
        Assert.Contains("LATE: raises $6 to $8", lines);
        Assert.Contains("Seat 4: LATE folded on the Flop", lines);
    }

    [Fact]
    public void AllInIsWrittenAsItsSourceActionAndALoneRemainingPlayerDoesNotShow()
    {
        var hand = Hands.Cash();
        hand.HandActions.RemoveRange(5, 7);
        // An AllInAction is printed as its source action, here BET, followed by "and is all-in".
        hand.HandActions.Add(new AllInAction("hero", 194, Street.Flop, HandActionType.BET));
        hand.HandActions.Add(Hands.Action("bb", HandActionType.FOLD, 0, Street.Flop));
        hand.HandActions.Add(Hands.Action("hero", HandActionType.UNCALLED_BET, 194, Street.Flop));

        var lines = Lines(Format(hand));

        Assert.Contains("HERO: bets $194 and is all-in", lines);
        Assert.Contains("Uncalled bet ($194) returned to HERO", lines);
        // With BB folded, HERO is the only player left, so no cards are shown.
        Assert.Contains("HERO: doesn't show hand", lines);
        Assert.Contains("Seat 2: HERO (small blind) collected ($67)", lines);
        Assert.Contains("Seat 3: BB (big blind) folded on the Flop", lines);
    }

    [Fact]
    public void HeroMissingFromThePlayersEndsInAnInternalException()
    {
        var hand = Hands.Cash();
        hand.HeroName = "ghost";

        // A hero name that is not among the players ends in an ArgumentException. The formatter
        // wraps it in an RDCCInternalException that names the hand id in its message.
        var ex = Assert.Throws<RDCCInternalException>(() => Format(hand));

        Assert.Equal("Unable to convert hand 1001.", ex.Message);
        Assert.IsType<ArgumentException>(ex.InnerException);
    }
}
