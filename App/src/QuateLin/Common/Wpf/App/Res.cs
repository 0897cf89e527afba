namespace QuateLin.Common.Wpf.App
{
    /// <summary>
    /// Texts of the hand history formatter, in PokerStars' hand history wording. The format items
    /// match the arguments each call passes.
    /// </summary>
    internal static class Res
    {
        /// <summary>
        /// Example from the tests: "PokerStars Hand #1001: Tournament #77, $10+$1 USD Hold'em No
        /// Limit - Level I (1/2) - 2026/01/01 22:04:05 ET". The buy-in keeps its $ sign even though
        /// tournament amounts elsewhere have none. The level is always I.
        /// </summary>
        public const string HH_PokerStars_Tournament_Hand = "PokerStars Hand #{0}: Tournament #{1}, ${2}+${3} USD {4} - Level I ({5}/{6}) - {7}";
        /// <summary>
        /// The table name is the tournament id with " 1" after it, so tournament 77 gives "Table
        /// '77 1'".
        /// </summary>
        public const string HH_PokerStars_TableInfoForTournament = "Table '{0} 1' {1}-max Seat #{2} is the button";
        /// <summary>
        /// The two spaces after the colon are part of the expected output: "PokerStars Hand #1001:
        /// Hold'em No Limit ($1/$2 USD)".
        /// </summary>
        public const string HH_PokerStars_NormalGameHand = "PokerStars Hand #{0}:  {1} (${2}/${3} USD) - {4}";
        public const string HH_PokerStars_TableInfo = "Table '{0}' {1}-max Seat #{2} is the button";
        public const string HH_SeatLayOut = "Seat {0}: {1} ({2} in chips)";
        public const string HH_HoleCards = "*** HOLE CARDS ***";
        public const string HH_YourCards_Part1 = "Dealt to ";
        public const string HH_YourCards_Part2 = " [";
        /// <summary>
        /// Holds a single space, not a comma.
        /// </summary>
        public const string HH_Comma = " ";
        public const string HH_ClosingBracket = "]";
        /// <summary>
        /// Splits the earlier board from the new card, as in "[2c 7d 9h] [Js]".
        /// </summary>
        public const string HH_BracketColon = "] [";
        public const string HH_Punctuation_Asterisks3 = "*** ";
        /// <summary>
        /// Follows HH_Punctuation_Asterisks3, giving "*** FLOP *** [2c 7d 9h]".
        /// </summary>
        public const string HH_Flop = "FLOP *** [";
        public const string HH_Turn = "TURN *** [";
        public const string HH_River = "RIVER *** [";
        public const string HH_ShowDown = "*** SHOW DOWN ***";
        public const string HH_Summary = "*** SUMMARY ***";
        public const string HH_Punctuation_Colon2Spaces = ": ";
        public const string HH_Punctuation_OpeningBracket = " (";
        public const string HH_Punctuation_ClosingBracket = ")";
        public const string HH_HoleCardDealt_Part1 = "shows [";
        public const string HH_mucks = "mucks hand";
        public const string HH_doesntShow = "doesn't show hand";
        public const string HH_collectedBet = " collected ";
        public const string HH_fromPot = " from pot";
        public const string HH_TotalPot = "Total pot ";
        public const string HH_Rake = " | Rake ";
        public const string HH_Button = "button";
        public const string HH_SmallBlind = "small blind";
        public const string HH_BigBlind = "big blind";
        /// <summary>
        /// {2} is the position text with its leading space, as in " (button)", or empty for a seat
        /// with no position: "Seat 4: LATE folded on the Flop".
        /// </summary>
        public const string HH_Summary_Seat_Player_Position_Details = "Seat {0}: {1}{2} {3}";
        /// <summary>
        /// Wraps the amount of a winner who did not show: "collected ($67)".
        /// </summary>
        public const string HH_didntShowDownForceWin_Part1 = "collected (";
        public const string HH_didntShowDownForceWin_Part2 = ")";
        public const string HH_showsCards_Part1 = "showed [";
        public const string HH_showsCards_Part2_Shows = "] and lost";
        /// <summary>
        /// Needs the amount and HH_Punctuation_ClosingBracket after it: "showed [Ah Kd] and won
        /// ($67)".
        /// </summary>
        public const string HH_showsCards_Part2_Wins = "] and won (";
        public const string HH_showsCards_Part2_Muck = "mucked";
        /// <summary>
        /// Followed by HH_mucked or HH_showedCards, as in "folded before Flop (didn't bet)" or
        /// "folded on the Flop".
        /// </summary>
        public const string HH_folded = "folded ";
        public const string HH_mucked = "before Flop";
        public const string HH_showedCards = "on the {0}";
        public const string HH_andLost = " (didn't bet)";
        public const string HH_ant = "posts the ante ";
        public const string HH_SBs = "posts small blind ";
        public const string HH_BBs = "posts big blind ";
        public const string HH_straddles = "straddles ";
        /// <summary>
        /// Used for a post larger than the big blind, as in "posts small &amp; big blinds $3".
        /// </summary>
        public const string HH_additionallyPostsDead = "posts small & big blinds ";
        public const string HH_folds = "folds";
        public const string HH_checks = "checks";
        public const string HH_calls = "calls ";
        public const string HH_bets = "bets ";
        /// <summary>
        /// The first amount is the raise and the second is the street total: "raises $4 to $6".
        /// </summary>
        public const string HH_raisesTo_Part1 = "raises ";
        public const string HH_raisesTo_Part2 = " to ";
        public const string HH_UncalledBet_Total = "Uncalled bet (";
        public const string HH_UncalledBet_Returned = ") returned to ";
        public const string HH_AllIn = " and is all-in";
        public const string HH_noLimitHoldem = "Hold'em No Limit";
        public const string HH_fixLimitHoldem = "Hold'em Limit";
        public const string HH_potLimitHoldem = "Hold'em Pot Limit";
        public const string HH_noLimitOmahaHiLo = "Omaha Hi/Lo No Limit";
        public const string HH_noLimitOmaha = "Omaha No Limit";
        public const string HH_potLimitOmahaHiLo = "Omaha Hi/Lo Pot Limit";
        public const string HH_potLimitOmaha = "Omaha Pot Limit";
        public const string HH_fixLimitOmaha = "Omaha Limit";
        /// <summary>
        /// The name goes between this text and HH_Exception_in_Players.
        /// </summary>
        public const string HH_Exception_HeroName_not_Found = "Hero '";
        public const string HH_Exception_in_Players = "' was not found among the players.";
        public const string HH_Exception_PlayerName_not_Found = "Player '";
        public const string HH_Exception_in_HandPlayers = "' was not found among the hand's players.";
        public const string HH_Exception_Invalid_Street = "Street {0} has no deal line.";
        public const string Hh_TurnCountError = "The board has too few cards for this street.";
        public const string Error_UnknownGameType = "Unknown game type {0}.";
        /// <summary>
        /// {0} is the hand id: "Unable to convert hand 1001."
        /// </summary>
        public const string ExHandConversion = "Unable to convert hand {0}.";
    }
}
