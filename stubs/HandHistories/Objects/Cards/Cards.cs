// Stand-in for the card objects of the HandHistories parsing library, which is not served here.
namespace HandHistories.Objects.Cards
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Ordered as the hand is played; the summary comes after every street.
    /// </summary>
    public enum Street
    {
        Preflop,
        Flop,
        Turn,
        River,
        Summary
    }

    /// <summary>
    /// A card as rank then suit, for example "Ah".
    /// </summary>
    public class Card
    {
        private readonly string text;

        public Card(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class HoleCards : List<Card>
    {
        public HoleCards(params Card[] cards) : base(cards)
        {
        }

        public string ToString(string separator)
        {
            return string.Join(separator, this);
        }
    }

    public class BoardCards : IEnumerable<Card>
    {
        private readonly List<Card> cards;

        public BoardCards(params Card[] cards)
        {
            this.cards = new List<Card>(cards);
        }

        public int Count => cards.Count;

        public Card this[int index] => cards[index];

        /// <summary>
        /// The last street the board reaches: three cards are the flop, four the turn, five the river.
        /// </summary>
        public Street Street => Count >= 5 ? Street.River : Count == 4 ? Street.Turn : Count == 3 ? Street.Flop : Street.Preflop;

        public IEnumerator<Card> GetEnumerator()
        {
            return cards.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
