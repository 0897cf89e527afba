/*
 * Builds one fixed three-player cash hand that other tests hand to the formatter, the iPoker
 * converter and the stores. Cash fills in the HandHistory and uses Player and Action for each seat
 * and each action. Its chip figures agree with one another, so code that checks pot totals or
 * winnings against the actions accepts the hand.
 */
using System;
using HandHistories.Objects.Actions;
using HandHistories.Objects.Cards;
using HandHistories.Objects.GameDescription;
using HandHistories.Objects.Hand;
using HandHistories.Objects.Players;

/// <summary>
/// Hands built with the HandHistories objects. Nicks are the names in capitals.
/// </summary>
internal static class Hands
{
    /// <summary>
    /// Cash 1/2 at "Alpha": BTN folds, HERO (small blind) raises, BB calls; BB raises HERO's flop
    /// bet, HERO bets the river and wins at showdown.
    /// </summary>
    public static HandHistory Cash()
    {
        // Chip check: hero puts in 1 + 5 + 6 + 12 + 10 = 34 and BB puts in 2 + 4 + 18 + 10 = 34,
        // giving TotalPot 68; the 67 that hero wins is 68 minus the Rake of 1. The win is recorded
        // as a CALL on Street.Summary.
        return new HandHistory
        {
            HandId = 1001,
            TableName = "Alpha",
            DateOfHandUtc = new DateTime(2026, 1, 2, 3, 4, 5),
            DealerButtonPosition = 1,
            HeroName = "hero",
            GameDescription = new GameDescriptor
            {
                GameType = GameType.NoLimitHoldem,
                Limit = new Limit { SmallBlind = 1, BigBlind = 2 },
                SeatType = new SeatType { MaxPlayers = 6 }
            },
            Players = { Player(1, "btn", 100), Player(2, "hero", 200, "Ah", "Kd"), Player(3, "bb", 150, "Qs", "Qc") },
            HandActions =
            {
                Action("hero", HandActionType.SMALL_BLIND, 1), Action("bb", HandActionType.BIG_BLIND, 2),
                Action("btn", HandActionType.FOLD, 0), Action("hero", HandActionType.RAISE, 5), Action("bb", HandActionType.CALL, 4),
                Action("hero", HandActionType.BET, 6, Street.Flop), Action("bb", HandActionType.RAISE, 18, Street.Flop), Action("hero", HandActionType.CALL, 12, Street.Flop),
                Action("hero", HandActionType.CHECK, 0, Street.Turn), Action("bb", HandActionType.CHECK, 0, Street.Turn),
                Action("hero", HandActionType.BET, 10, Street.River), Action("bb", HandActionType.CALL, 10, Street.River)
            },
            WinningActions = { Action("hero", HandActionType.CALL, 67, Street.Summary) },
            CommunityCards = new BoardCards(new Card("2c"), new Card("7d"), new Card("9h"), new Card("Js"), new Card("3s")),
            TotalPot = 68,
            Rake = 1
        };
    }

    /// <summary>
    /// Win is fixed at 67 for the seat named "hero" to match WinningActions, and 0 for every other
    /// seat. A seat given no cards gets null HoleCards, so the button's cards stay unknown. The
    /// nick is the name in upper case.
    /// </summary>
    public static Player Player(int seat, string name, decimal stack, params string[] cards)
    {
        return new Player
        {
            SeatNumber = seat,
            PlayerName = name,
            PlayerNick = name.ToUpperInvariant(),
            StartingStack = stack,
            Win = name == "hero" ? 67 : 0,
            HoleCards = cards.Length == 0 ? null : new HoleCards(Array.ConvertAll(cards, c => new Card(c)))
        };
    }

    /// <summary>
    /// Street defaults to Preflop, so only postflop and summary actions need to pass one.
    /// </summary>
    public static HandAction Action(string player, HandActionType type, decimal amount, Street street = Street.Preflop)
    {
        return new HandAction(player, type, amount, street);
    }
}
