/*
 * Turns a parsed HandHistory into a multi-line text hand history, with every line built from
 * resource strings. FormatHand stores the hand and a money sign in instance fields, because the
 * private helpers read both. It writes output in this order: a header (tournament or cash game),
 * the seats, each action up to the summary street with a board line at each street change, any
 * board cards dealt after the last action, the showdown, the collected amounts and a per-seat
 * summary. The thread culture is switched to invariant for the call and restored afterwards. Any
 * failure is rethrown as RDCCInternalException carrying the hand id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using HandHistories.Objects.Actions;
using HandHistories.Objects.Cards;
using HandHistories.Objects.Hand;
using HandHistories.Objects.Players;
using HandHistories.Objects.GameDescription;
using QuateLin.Common.Exceptions;
using QuateLin.Common.Wpf.App;
using QuateLin.Common.Resources;
using System.Threading;
using CommonServiceLocator;
using QuateLin.Common.Linq;
using Options;

namespace HandHistoryText
{
    /// <summary>
    /// Holds per-call state in fields, so one instance should format one hand at a time.
    /// </summary>
    internal class HandHistoryFormatter
    {
        /// <summary>
        /// When true, names come from Player.PlayerName; otherwise Player.PlayerNick is used.
        /// GetPlayerName reads it for every name printed.
        /// </summary>
        private readonly bool _UsePlayerNames;

        /// <summary>
        /// Resolved once per type by matching either the Windows zone id or the IANA id. First
        /// throws if neither is installed, which makes the type initializer fail.
        /// </summary>
        private static readonly TimeZoneInfo EasternTime = TimeZoneInfo.GetSystemTimeZones().First(z => z.Id == "Eastern Standard Time" || z.Id == "America/New_York");

        /// <summary>
        /// Prefix that ToMoneyFormat puts on every amount. FormatHand resets it on each call: empty
        /// for tournaments, "$" for cash games.
        /// </summary>
        private string _MoneySign = "$";
        /// <summary>
        /// The hand currently being formatted. GetOnlyPlayerName, GetPlayerGoneToShowdown and the
        /// POSTS branch read it, so they only work after FormatHand has assigned it.
        /// </summary>
        private HandHistory _HandHistory;

        public HandHistoryFormatter(bool usePlayerNames)
        {
            _UsePlayerNames = usePlayerNames;
        }

        /// <summary>
        /// Takes the name flag from the UsePlayerId setting of the IDatabaseService resolved
        /// through the service locator.
        /// </summary>
        public HandHistoryFormatter()
        {
            IDatabaseService databaseService =
                ServiceLocator.Current.GetInstance<IDatabaseService>();

            _UsePlayerNames = databaseService.GetSettings().UsePlayerId;
        }

        /// <summary>
        /// Builds the whole text in one pass over players and actions. Only the summary section
        /// depends on state gathered earlier: the blind posters and the fold streets.
        /// </summary>
        public string FormatHand(HandHistory handHistory)
        {
            // Save it
            this._HandHistory = handHistory;

            // Captured before the try so the finally block can restore the caller's culture even
            // when formatting throws.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;

            try
            {
                // Change culture because of proper formatting of values like floats

                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

                StringBuilder handHistoryTextRepresentation = new StringBuilder();

                if (handHistory.GameDescription.IsTournament)
                {
                    // Tournament amounts are chips, so they print as bare numbers.
                    this._MoneySign = string.Empty;

                    // The hand time is converted from UTC to Eastern time and printed with a
                    // literal "ET" suffix, for example "2020/01/31 18:05:00 ET".
                    handHistoryTextRepresentation.AppendLine(
                        string.Format(
                            Res.HH_PokerStars_Tournament_Hand, 
                            handHistory.HandId, 
                            handHistory.GameDescription.Tournament.TournamentId, 
                            handHistory.GameDescription.Tournament.BuyIn.PrizePoolValue, 
                            handHistory.GameDescription.Tournament.BuyIn.Rake,
                            GetGameTypeName(handHistory.GameDescription.GameType), 
                            handHistory.GameDescription.Limit.SmallBlind,
                            handHistory.GameDescription.Limit.BigBlind,
                            TimeZoneInfo.ConvertTimeFromUtc(handHistory.DateOfHandUtc, EasternTime).ToString("yyyy/MM/dd HH:mm:ss \"ET\"")));

                    handHistoryTextRepresentation.AppendLine(
                        string.Format(
                            Res.HH_PokerStars_TableInfoForTournament, 
                            handHistory.GameDescription.Tournament.TournamentId, 
                            handHistory.GameDescription.SeatType.MaxPlayers, 
                            handHistory.DealerButtonPosition));
                }
                else
                {
                    this._MoneySign = "$";

                    handHistoryTextRepresentation.AppendLine(
                        string.Format(
                            Res.HH_PokerStars_NormalGameHand,
                            handHistory.HandId,
                            GetGameTypeName(handHistory.GameDescription.GameType),
                            handHistory.GameDescription.Limit.SmallBlind,
                            handHistory.GameDescription.Limit.BigBlind,
                            TimeZoneInfo.ConvertTimeFromUtc(handHistory.DateOfHandUtc, EasternTime).ToString("yyyy/MM/dd HH:mm:ss \"ET\"")));

                    handHistoryTextRepresentation.AppendLine(
                        string.Format(
                            Res.HH_PokerStars_TableInfo, 
                            handHistory.TableName, 
                            handHistory.GameDescription.SeatType.MaxPlayers, 
                            handHistory.DealerButtonPosition));
                }

                // Seat playes

                foreach (Player player in handHistory.Players)
                {
                    // One line per seat: seat number, display name and starting stack with the
                    // money sign.
                    handHistoryTextRepresentation.AppendLine(
                        string.Format(Res.HH_SeatLayOut, player.SeatNumber, GetPlayerName(player), ToMoneyFormat(player.StartingStack)));
                }

                // Kto placil blindy

                string smallBlindPlayerName = string.Empty;
                string bigBlindPlayerName = string.Empty;

                // Ensures the hole-cards header is written once, just before the first action that
                // is not a blind. Example: SB, BB, then a raise puts the header between the BB
                // line and the raise line.
                bool firstLoop = true;

                // Starts at Preflop so that blinds and preflop actions do not produce a board
                // line.
                Street street = Street.Preflop;

                // Amount each player has put in on the current street. The RAISE branch uses it to
                // work out the raise size.
                var committed = new Dictionary<string, decimal>();

                foreach (HandAction action in handHistory.HandActions)
                {
                    // Summary actions end the walk, so they never print as action lines.
                    if (action.Street == Street.Summary) break;

                    if (firstLoop && !action.IsBlinds)
                    {
                        firstLoop = false;

                        handHistoryTextRepresentation.AppendLine(Res.HH_HoleCards);

                        // Hero cards print only when HeroName is set. A HeroName that matches no
                        // player throws, and the outer catch wraps that error.
                        if (handHistory.HeroName != null)
                        {
                            Player player = handHistory
                                .Players
                                .FirstOrDefault(p => p.PlayerName == handHistory.HeroName);

                            if (player == null)
                            {
                                throw new ArgumentException(Res.HH_Exception_HeroName_not_Found + handHistory.HeroName + Res.HH_Exception_in_Players);
                            }

                            handHistoryTextRepresentation.AppendLine(
                                Res.HH_YourCards_Part1 + GetPlayerName(player) + Res.HH_YourCards_Part2 + player.HoleCards.ToString(Res.HH_Comma) + Res.HH_ClosingBracket);
                        }
                    }

                    // On a street change the board line for the new street is written first. A
                    // fresh dictionary then makes raises compare only money committed on that
                    // street.
                    if (street != action.Street)
                    {
                        // Ulica zmienila sie
                        handHistoryTextRepresentation.AppendLine(GetStreetDealInfo(action.Street, handHistory));

                        street = action.Street;

                        committed = new Dictionary<string, decimal>();
                    }

                    // Remembers the blind posters for the summary position labels. If several
                    // actions post the same blind, the last one wins.
                    if (action.HandActionType == HandActionType.SMALL_BLIND)
                    {
                        smallBlindPlayerName = action.PlayerName;
                    }
                    else if (action.HandActionType == HandActionType.BIG_BLIND)
                    {
                        bigBlindPlayerName = action.PlayerName;
                    }

                    // Save in the dictionary the commited sum!
                    handHistoryTextRepresentation.AppendLine(
                        ConvertHandActionToHandHistory(action, committed));
                }

                // Adds board lines for streets dealt after the last action, as when players are
                // all in preflop. Example: street is Preflop and the board reaches River, so the
                // Flop, Turn and River lines are written in enum order.
                if (handHistory.CommunityCards.Street > street)
                {
                    for (Street iStreet = street + 1; iStreet <= handHistory.CommunityCards.Street; iStreet++)
                    {
                        handHistoryTextRepresentation.AppendLine(
                            GetStreetDealInfo(iStreet, handHistory));
                    }
                }

                // The showdown header is always written, even when nobody shows cards.
                handHistoryTextRepresentation.AppendLine(Res.HH_ShowDown);

                // Reveal cards for all players

                Dictionary<string, Street> actedUntilStreet = handHistory
                    .HandActions
                    .Where(a => a.IsFold)
                    .Select(a => new { PlayerName = a.PlayerName, Street = a.Street })
                    .ToDictionary(x => x.PlayerName, x => x.Street);

                // The map above records the street of each player's fold; ToDictionary throws if a
                // player has two fold actions. Players not in that map are treated as reaching
                // showdown.
                var showdownPlayers = handHistory
                    .Players
                    .Where(e => !actedUntilStreet.ContainsKey(e.PlayerName))
                    .ToArray();

                foreach (Player player in showdownPlayers)
                {
                    // With two or more remaining players, each shows known hole cards or mucks. A
                    // lone remaining player is written as not showing.
                    string holeCards = showdownPlayers.Length > 1 ?
                        (player.hasHoleCards ?
                            Res.HH_HoleCardDealt_Part1 + player.HoleCards.ToString(Res.HH_Comma) + Res.HH_ClosingBracket : Res.HH_mucks)
                        : Res.HH_doesntShow;

                    handHistoryTextRepresentation.AppendLine(
                        GetPlayerName(player) + Res.HH_Punctuation_Colon2Spaces + holeCards);
                }

                // One "collected" line per winning action, so a player who wins several pots gets
                // several lines.
                foreach (HandAction action in handHistory.WinningActions)
                {
                    handHistoryTextRepresentation.AppendLine(
                        GetOnlyPlayerName(action.PlayerName) + Res.HH_collectedBet + ToMoneyFormat(action.Amount) + Res.HH_fromPot);
                }

                handHistoryTextRepresentation.AppendLine(Res.HH_Summary);

                // A missing total pot or rake prints as zero.
                handHistoryTextRepresentation.AppendLine(
                    Res.HH_TotalPot + ToMoneyFormat(handHistory.TotalPot ?? 0) + Res.HH_Rake + ToMoneyFormat(handHistory.Rake ?? 0));

                foreach (Player player in handHistory.Players)
                {
                    string cardDescription;
                    // Position label priority is button, then small blind, then big blind. A
                    // player on the button who also posted the small blind is therefore labelled
                    // button only.
                    string position = player.SeatNumber == handHistory.DealerButtonPosition ? Res.HH_Punctuation_OpeningBracket + Res.HH_Button + Res.HH_Punctuation_ClosingBracket : player.PlayerName == smallBlindPlayerName ? Res.HH_Punctuation_OpeningBracket + Res.HH_SmallBlind + Res.HH_Punctuation_ClosingBracket : player.PlayerName == bigBlindPlayerName ? Res.HH_Punctuation_OpeningBracket + Res.HH_BigBlind + Res.HH_Punctuation_ClosingBracket : string.Empty;

                    Street streetCardsShown;

                    // A folded player is described by the fold street. Without a real showdown
                    // (fewer than two left) the survivor is shown winning without showing.
                    // Otherwise the text depends on whether Win is zero and whether hole cards are
                    // known.
                    if (actedUntilStreet.TryGetValue(player.PlayerName, out streetCardsShown))
                    {
                        cardDescription = GetPlayerGoneToShowdown(player, streetCardsShown);
                    }
                    else if (showdownPlayers.Length < 2)
                    {
                        cardDescription = Res.HH_didntShowDownForceWin_Part1 +
                                      ToMoneyFormat(player.Win) +
                                      Res.HH_didntShowDownForceWin_Part2;
                    }
                    else if (player.Win == 0)
                    {
                        cardDescription = player.hasHoleCards ?
                                      Res.HH_showsCards_Part1 + player.HoleCards.ToString(Res.HH_Comma) + Res.HH_showsCards_Part2_Shows :
                                      Res.HH_showsCards_Part2_Muck;
                    }
                    else
                    {
                        cardDescription = player.hasHoleCards ?
                                          Res.HH_showsCards_Part1 + player.HoleCards.ToString(Res.HH_Comma) + Res.HH_showsCards_Part2_Wins + ToMoneyFormat(player.Win) + Res.HH_didntShowDownForceWin_Part2 :
                                          Res.HH_showsCards_Part2_Muck;
                    }

                    // Summary line per seat: seat, display name, position label and card
                    // description.
                    handHistoryTextRepresentation.AppendLine(
                        string.Format(Res.HH_Summary_Seat_Player_Position_Details, player.SeatNumber, GetPlayerName(player), position, cardDescription));
                }


                return handHistoryTextRepresentation.ToString();
            }
            catch (Exception ex)
            {
                // Keeps the original error as the inner exception and adds the hand id to the
                // message.
                throw new RDCCInternalException(
                    new NonLocalizableString(string.Format(Res.ExHandConversion, handHistory.HandId)),
                    ex);
            }
            finally
            {
                // Change it back
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Returns a hand history line corresponding to the serialized player action
        /// </summary>
        /// <param name="action"></param>
        /// <param name="commited">Communicates previous commits from this user</param>
        /// <returns></returns>
        private string ConvertHandActionToHandHistory(HandAction action, Dictionary<string, decimal> commited)
        {
            // Creates a zero entry on the player's first action of the street so the += below
            // works.
            if (!commited.ContainsKey(action.PlayerName)) commited[action.PlayerName] = 0;

            // Antes are left out of the street commitment, so later raise amounts ignore them.
            // Math.Abs makes the stored sign irrelevant.
            if (action.HandActionType != HandActionType.ANTE)
            {
                commited[action.PlayerName] += Math.Abs(action.Amount);
            }

            bool isAllIn = action.HandActionType == HandActionType.ALL_IN;

            HandActionType handActionType;

            AllInAction allInAction;

            // An all-in is printed as the action it came from, with the all-in marker appended at
            // the end. If the action is not an AllInAction, the type stays ALL_IN and falls to the
            // default case, leaving the action text empty.
            if (isAllIn && (allInAction = action as AllInAction) != null)
            {
                handActionType = allInAction.SourceActionType;
            }
            else
            {
                handActionType = action.HandActionType;
            }

            string actionPartialString = string.Empty;

            switch (handActionType)
            {
                case HandActionType.ANTE:
                    actionPartialString = Res.HH_ant + ToMoneyFormat(action.Amount);
                    break;

                case HandActionType.SMALL_BLIND:
                    actionPartialString = Res.HH_SBs + ToMoneyFormat(action.Amount);
                    break;
                case HandActionType.BIG_BLIND:
                    actionPartialString = Res.HH_BBs + ToMoneyFormat(action.Amount);
                    break;
                case HandActionType.STRADDLE:
                    actionPartialString = Res.HH_straddles + ToMoneyFormat(action.Amount);
                    break;
                case HandActionType.POSTS:

                    // A post is classed by size against the blinds. Above the big blind it is a
                    // dead post, and the small-blind part is taken back out of the commitment.
                    // Example with 1/2 blinds and a post of 3: commitment goes from 3 to 2. A post
                    // above the small blind and up to the big blind reads as a big blind; smaller
                    // posts read as a small blind.
                    if (Math.Abs(action.Amount) > _HandHistory.GameDescription.Limit.BigBlind)
                    {
                        // Adjust amount committed
                        commited[action.PlayerName] -= Math.Abs(_HandHistory.GameDescription.Limit.SmallBlind);

                        actionPartialString = Res.HH_additionallyPostsDead + ToMoneyFormat(action.Amount);
                    }
                    else if (Math.Abs(action.Amount) > _HandHistory.GameDescription.Limit.SmallBlind)
                    {
                        actionPartialString = Res.HH_BBs + ToMoneyFormat(action.Amount);
                    }
                    else
                    {
                        actionPartialString = Res.HH_SBs + ToMoneyFormat(action.Amount);
                    }
                    break;
                case HandActionType.FOLD:
                    actionPartialString = Res.HH_folds;
                    break;
                case HandActionType.CHECK:
                    actionPartialString = Res.HH_checks;
                    break;
                case HandActionType.CALL:
                    actionPartialString = Res.HH_calls + ToMoneyFormat(action.Amount);
                    break;

                case HandActionType.BET:
                    actionPartialString = Res.HH_bets + ToMoneyFormat(action.Amount);
                    break;
                case HandActionType.RAISE:
                    // Determine how much it was previously committed

                    decimal betAmount = commited.Where(e => e.Key != action.PlayerName).Select(e => e.Value).MaxOrDefault();

                    // The player's street total, which already includes this raise. The line above
                    // takes the largest other commitment as the bet faced. Example: the opponent
                    // has 6 in, and the player had 2 in and raises by 16. newAmount is 18 and
                    // betAmount is 6, giving "raises 12 to 18".
                    decimal newAmount = commited[action.PlayerName];

                    decimal toCall = (newAmount - betAmount);

                    actionPartialString = Res.HH_raisesTo_Part1 + ToMoneyFormat(toCall) + Res.HH_raisesTo_Part2 + ToMoneyFormat(newAmount);
                    break;
                case HandActionType.UNCALLED_BET:
                    // Returns a complete line of its own: no player-name prefix and no all-in
                    // marker.
                    return Res.HH_UncalledBet_Total + ToMoneyFormat(action.Amount) + Res.HH_UncalledBet_Returned + GetOnlyPlayerName(action.PlayerName);
                default:
                    break;
            }

            // Every other action becomes "name: action". A default case with empty text leaves
            // only the name and the separator.
            actionPartialString = GetOnlyPlayerName(action.PlayerName) + Res.HH_Punctuation_Colon2Spaces + actionPartialString;

            if (!isAllIn)
            {
                return actionPartialString;
            }
            else
            {
                return (actionPartialString + Res.HH_AllIn);
            }
        }

        private string GetStreetDealInfo(Street street, HandHistory handHistory)
        {
            // The first three board cards form the flop part of every street line. The turn adds
            // card four in its own brackets, and the river adds cards four and five.
            string commonCards = string.Join(Res.HH_Comma, handHistory.CommunityCards.Take(3).Select(e => e.ToString()));

            if (street == Street.Flop)
            {
                return Res.HH_Punctuation_Asterisks3 + Res.HH_Flop + commonCards + Res.HH_ClosingBracket;
            }
            if (street == Street.Turn)
            {
                // A turn line needs at least four board cards, and a river line needs five. Any
                // street other than flop, turn or river reaches the ArgumentException at the end.
                if (handHistory.CommunityCards.Count < 4)
                {
                    throw new ArgumentOutOfRangeException(Res.Hh_TurnCountError);
                }

                return Res.HH_Punctuation_Asterisks3 + Res.HH_Turn + commonCards + Res.HH_BracketColon + handHistory.CommunityCards[3].ToString() +
                       Res.HH_ClosingBracket;
            }
            if (street == Street.River)
            {
                if (handHistory.CommunityCards.Count < 5)
                {
                    throw new ArgumentOutOfRangeException(Res.Hh_TurnCountError);
                }

                return Res.HH_Punctuation_Asterisks3 + Res.HH_River + commonCards + Res.HH_BracketColon +
                       handHistory.CommunityCards[3].ToString() + Res.HH_BracketColon +
                       handHistory.CommunityCards[4].ToString() + Res.HH_ClosingBracket;
            }

            throw new ArgumentException(string.Format(Res.HH_Exception_Invalid_Street, street));
        }

        /// <summary>
        /// Public and static, so it needs no instance state. A game type missing from the map
        /// throws, with the type in the message.
        /// </summary>
        public static string GetGameTypeName(GameType gameType)
        {
            string translatedGameType;

            if (!GameTypeToLocalizableGameTypeName.TryGetValue(gameType, out translatedGameType))
            {
                throw new ArgumentException(string.Format(Res.Error_UnknownGameType, gameType));
            }

            return translatedGameType;
        }

        /// <summary>
        /// The display-name choice made by _UsePlayerNames, used for every name printed.
        /// </summary>
        private string GetPlayerName(Player player)
        {
            if (_UsePlayerNames)
                return player.PlayerName;

            return player.PlayerNick;
        }

        /// <summary>
        /// Converts a raw action name into the display name by finding the player. A name not among
        /// the hand's players throws.
        /// </summary>
        private string GetOnlyPlayerName(string playerName)
        {
            Player player = _HandHistory.Players.FirstOrDefault(e => e.PlayerName == playerName);

            if (player == null)
            {
                throw new ArgumentException(
                    Res.HH_Exception_PlayerName_not_Found + playerName + Res.HH_Exception_in_HandPlayers);
            }

            return GetPlayerName(player);
        }

        /// <summary>
        /// Always prints the absolute value. FormatHand sets the invariant culture, so the decimal
        /// point is a dot and the decimal's scale is kept: -2.50 prints as "$2.50".
        /// </summary>
        private string ToMoneyFormat(decimal amount)
        {
            return this._MoneySign + Math.Abs(amount).ToString();
        }

        private string GetPlayerGoneToShowdown(Player player, Street street)
        {
            // Counts any non-ante action with a nonzero amount, blinds included, as a
            // contribution. The "and lost" suffix is appended only when there was none.
            bool playerContributed = _HandHistory.HandActions.Any(action => action.PlayerName == player.PlayerName
                && action.HandActionType != HandActionType.ANTE
                && action.Amount != 0);

            // A preflop fold uses the mucked wording; later folds put the street into the
            // showed-cards format.
            string streetWord = street == Street.Preflop ? Res.HH_mucked : String.Format(Res.HH_showedCards, street);

            return Res.HH_folded + streetWord + (playerContributed ? string.Empty : Res.HH_andLost);
        }

        /// <summary>
        /// Only these eight game types can be named. Any other type makes GetGameTypeName, and so
        /// FormatHand, throw.
        /// </summary>
        private static readonly Dictionary<GameType, string> GameTypeToLocalizableGameTypeName = new Dictionary<GameType, string>
        {
            {GameType.NoLimitHoldem, Res.HH_noLimitHoldem},
            {GameType.FixedLimitHoldem, Res.HH_fixLimitHoldem},
            {GameType.PotLimitHoldem, Res.HH_potLimitHoldem},
            {GameType.NoLimitOmahaHiLo, Res.HH_noLimitOmahaHiLo},
            {GameType.NoLimitOmaha, Res.HH_noLimitOmaha},
            {GameType.PotLimitOmahaHiLo, Res.HH_potLimitOmahaHiLo},
            {GameType.PotLimitOmaha, Res.HH_potLimitOmaha},
            {GameType.FixedLimitOmaha, Res.HH_fixLimitOmaha},
        };
    }

}
