// Stand-in for the iPoker converter of the HandHistories library, which is not served here. It writes the
// hand as iPoker-style XML: a session with the table, one game whose code is the hand id, its players, each
// round's cards and actions.
namespace HandHistories.Converters
{
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using HandHistories.Objects.Cards;
    using HandHistories.Objects.Hand;

    public class IpokerConverter
    {
        public IpokerHandHistory Convert(HandHistory handHistory)
        {
            return new IpokerHandHistory(handHistory);
        }
    }

    public class IpokerHandHistory
    {
        private readonly HandHistory hand;

        public IpokerHandHistory(HandHistory hand)
        {
            this.hand = hand;
        }

        public XmlDocument ToHandHistoryXmlDocument()
        {
            var document = new XmlDocument();
            var session = Add(document, document, "session", "sessioncode", hand.GameDescription.Tournament?.TournamentId ?? hand.TableName);
            var general = Add(document, session, "general");
            Add(document, general, "tablename").InnerText = hand.TableName;
            Add(document, general, "gametype").InnerText = hand.GameDescription.GameType.ToString();
            Add(document, general, "smallblind").InnerText = Amount(hand.GameDescription.Limit.SmallBlind);
            Add(document, general, "bigblind").InnerText = Amount(hand.GameDescription.Limit.BigBlind);

            var game = Add(document, session, "game", "gamecode", hand.HandId.ToString(CultureInfo.InvariantCulture));
            var gameGeneral = Add(document, game, "general");
            Add(document, gameGeneral, "startdate").InnerText = hand.DateOfHandUtc.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            var players = Add(document, gameGeneral, "players");
            foreach (var player in hand.Players)
            {
                Add(document, players, "player", "seat", player.SeatNumber.ToString(CultureInfo.InvariantCulture), "name", player.PlayerName,
                    "chips", Amount(player.StartingStack), "win", Amount(player.Win),
                    "dealer", player.SeatNumber == hand.DealerButtonPosition ? "1" : "0");
            }

            // Round 0 holds the blinds and antes; rounds 1 to 4 follow the streets.
            var actionNumber = 0;
            for (var round = 0; round <= 4; round++)
            {
                var actions = hand.HandActions.Where(a => a.Street != Street.Summary && (round == 0 ? a.IsBlinds : !a.IsBlinds && (int)a.Street == round - 1)).ToList();
                var boardCount = round == 2 ? 3 : round > 2 ? 1 : 0;
                var dealt = round > 1 && hand.CommunityCards.Count >= round + 1;
                if (actions.Count == 0 && round != 1 && !dealt)
                {
                    continue;
                }

                var roundElement = Add(document, game, "round", "no", round.ToString(CultureInfo.InvariantCulture));
                if (round == 1)
                {
                    foreach (var player in hand.Players.Where(p => p.hasHoleCards))
                    {
                        Add(document, roundElement, "cards", "type", "Pocket", "player", player.PlayerName).InnerText = player.HoleCards.ToString(" ");
                    }
                }
                else if (boardCount > 0)
                {
                    var cards = hand.CommunityCards.Skip(round == 2 ? 0 : round).Take(boardCount);
                    Add(document, roundElement, "cards", "type", ((Street)(round - 1)).ToString()).InnerText = string.Join(" ", cards);
                }

                foreach (var action in actions)
                {
                    Add(document, roundElement, "action", "no", (++actionNumber).ToString(CultureInfo.InvariantCulture), "player", action.PlayerName,
                        "type", action.HandActionType.ToString(), "sum", Amount(action.Amount));
                }
            }

            return document;
        }

        private static string Amount(decimal amount)
        {
            return amount.ToString(CultureInfo.InvariantCulture);
        }

        private static XmlElement Add(XmlDocument document, XmlNode parent, string name, params string[] attributes)
        {
            var element = document.CreateElement(name);
            for (var i = 0; i < attributes.Length; i += 2)
            {
                element.SetAttribute(attributes[i], attributes[i + 1]);
            }

            parent.AppendChild(element);
            return element;
        }
    }
}
