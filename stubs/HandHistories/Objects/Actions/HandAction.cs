// Stand-in for the action objects of the HandHistories parsing library, which is not served here.
namespace HandHistories.Objects.Actions
{
    using HandHistories.Objects.Cards;

    public enum HandActionType
    {
        ANTE,
        SMALL_BLIND,
        BIG_BLIND,
        STRADDLE,
        POSTS,
        FOLD,
        CHECK,
        CALL,
        BET,
        RAISE,
        UNCALLED_BET,
        ALL_IN
    }

    public class HandAction
    {
        public HandAction(string playerName, HandActionType handActionType, decimal amount, Street street)
        {
            PlayerName = playerName;
            HandActionType = handActionType;
            Amount = amount;
            Street = street;
        }

        public string PlayerName { get; set; }

        public HandActionType HandActionType { get; set; }

        public decimal Amount { get; set; }

        public Street Street { get; set; }

        /// <summary>
        /// Blinds, posts and antes: what is put in before the hole cards are dealt.
        /// </summary>
        public bool IsBlinds => HandActionType == HandActionType.SMALL_BLIND || HandActionType == HandActionType.BIG_BLIND
            || HandActionType == HandActionType.POSTS || HandActionType == HandActionType.ANTE;

        public bool IsFold => HandActionType == HandActionType.FOLD;
    }

    /// <summary>
    /// An all-in, remembering the action (call, bet or raise) that put the player all in.
    /// </summary>
    public class AllInAction : HandAction
    {
        public AllInAction(string playerName, decimal amount, Street street, HandActionType sourceActionType)
            : base(playerName, HandActionType.ALL_IN, amount, street)
        {
            SourceActionType = sourceActionType;
        }

        public HandActionType SourceActionType { get; set; }
    }
}
