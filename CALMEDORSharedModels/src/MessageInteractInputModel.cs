/*
 * Holds a user, a league, message text and a message type for a message interaction request.
 */
namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// model for inputting parameters for MessageInteract API
    /// </summary>
    public class MessageInteractInputModel
    {
        public int SiteUserID { get; set; }
        public int LeagueID { get; set; }
        public int SiteMessageID { get; set; }
        public string MessageText { get; set; }
        public int MessageType { get; set; }

        /// <summary>
        /// Parameters share the property names, so "this." is needed to assign the properties
        /// rather than the parameters. SiteMessageID is left at 0.
        /// </summary>
        public MessageInteractInputModel(int SiteUserID, int LeagueID, string MessageText, int MessageType)
        {
            this.SiteUserID = SiteUserID;
            this.LeagueID = LeagueID;
            this.MessageText = MessageText;
            this.MessageType = MessageType;
        }
    }
}
