namespace CALMEDOR.Communications
{
    /// <summary>
    /// This is what is sent to the server when wanting to interact with the server for chat messages
    /// </summary>
    public class SiteChatMessagesInputModel
    {
        /// <summary>
        /// Identifies the user by SiteUserID alone and carries no session ID.
        /// </summary>
        public int SiteUserID { get; set; }
        public string? Message { get; set; } = default!;

        /// <summary>
        /// Kept for serializers that create the object before setting its properties.
        /// </summary>
        public SiteChatMessagesInputModel() { }

        public SiteChatMessagesInputModel(
            int siteUserID,
            string message)
        {
            SiteUserID = siteUserID;
            Message = message;
        }
    }
}
