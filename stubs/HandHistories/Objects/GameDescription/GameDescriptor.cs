// Stand-in for the game description objects of the HandHistories parsing library, which is not served here.
namespace HandHistories.Objects.GameDescription
{
    public enum GameType
    {
        NoLimitHoldem,
        FixedLimitHoldem,
        PotLimitHoldem,
        NoLimitOmahaHiLo,
        NoLimitOmaha,
        PotLimitOmahaHiLo,
        PotLimitOmaha,
        FixedLimitOmaha
    }

    public class GameDescriptor
    {
        public GameType GameType { get; set; }

        public Limit Limit { get; set; }

        public SeatType SeatType { get; set; }

        /// <summary>
        /// Null for a cash game.
        /// </summary>
        public Tournament Tournament { get; set; }

        public bool IsTournament => Tournament != null;
    }

    public class Limit
    {
        public decimal SmallBlind { get; set; }

        public decimal BigBlind { get; set; }

        public decimal Ante { get; set; }

        public bool IsAnteTable => Ante > 0;
    }

    public class SeatType
    {
        public int MaxPlayers { get; set; }
    }

    public class Tournament
    {
        public string TournamentId { get; set; }

        public string TournamentName { get; set; }

        public BuyIn BuyIn { get; set; }
    }

    public class BuyIn
    {
        public decimal PrizePoolValue { get; set; }

        public decimal Rake { get; set; }
    }
}
