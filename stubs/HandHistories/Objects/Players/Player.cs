// Stand-in for the player object of the HandHistories parsing library, which is not served here.
namespace HandHistories.Objects.Players
{
    using HandHistories.Objects.Cards;

    public class Player
    {
        public string PlayerName { get; set; }

        public string PlayerNick { get; set; }

        public int SeatNumber { get; set; }

        public decimal StartingStack { get; set; }

        public decimal Win { get; set; }

        public HoleCards HoleCards { get; set; }

        public bool hasHoleCards => HoleCards != null && HoleCards.Count > 0;
    }
}
