namespace CALMEDOR.Communications
{
    /// <summary>
    /// This is what is sent to the server when wanting to interact with the server for getting the list of future draft picks
    /// </summary>
    public class FutureDraftPicksInputModel
    {
        public string SessionID { get; set; } = default!;
        public string LTUID { get; set; } = default!;

        /// <summary>
        /// Takes ltuid before sessionID, in the same order as the other league models.
        /// </summary>
        public FutureDraftPicksInputModel(string ltuid, string sessionID)
        {
            LTUID = ltuid;
            SessionID = sessionID;
        }
    }
}
