namespace CALMEDOR.Communications
{
    /// <summary>
    /// The activity feed's ActivityTypeID: 1 is a chat message, 2 a trade offer.
    /// </summary>
    public enum UserActivityTypes
    {
        NewChatMessage = 1,
        NewTradeOffer = 2,
        TradeOfferAccepted = 3,
        TradeOfferDeclined = 4,
    }
}
