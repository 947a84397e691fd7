/*
 * Pairs a site user ID with message text for a site chat request.
 */
namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// model for inputting parameters for SiteChatMessages API
    /// </summary>
    public class SiteChatMessagesInputModel
    {
        public int SiteUserID { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Leaves SiteUserID at 0 and Message null until the caller assigns them.
        /// </summary>
        public SiteChatMessagesInputModel()
        { }

        public SiteChatMessagesInputModel(int siteUserID, string message)
        {
            SiteUserID = siteUserID;
            Message = message;
        }
    }
}
