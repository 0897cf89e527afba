// Stand-in for the hand history object of the HandHistories parsing library, which is not served here.
// Settable so a caller can build a hand.
namespace HandHistories.Objects.Hand
{
    using System;
    using System.Collections.Generic;
    using HandHistories.Objects.Actions;
    using HandHistories.Objects.Cards;
    using HandHistories.Objects.GameDescription;
    using HandHistories.Objects.Players;

    public class HandHistory
    {
        public long HandId { get; set; }

        public string TableName { get; set; }

        public DateTime DateOfHandUtc { get; set; }

        public int DealerButtonPosition { get; set; }

        public string HeroName { get; set; }

        public GameDescriptor GameDescription { get; set; }

        public List<Player> Players { get; set; } = new List<Player>();

        public List<HandAction> HandActions { get; set; } = new List<HandAction>();

        public List<HandAction> WinningActions { get; set; } = new List<HandAction>();

        public BoardCards CommunityCards { get; set; } = new BoardCards();

        public decimal? TotalPot { get; set; }

        public decimal? Rake { get; set; }
    }
}
