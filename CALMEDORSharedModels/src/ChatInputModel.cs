/*
 * Carries the inputs of a chat request: session and LTUID identity, channel, message and event
 * IDs, message text and a participant list held in one string. Each constructor fills a larger
 * leading subset of these, and any field it skips stays null or 0.
 */
namespace CALMEDOR.Shared.Models
{
    public class ChatInputModel
    {
        public string SessionID { get; set; }
        public string LTUID { get; set; }
        public int ChatChannelID { get; set; }
        public int ChatMessageID { get; set; }
        public int ChatEventID { get; set; }
        public string Message { get; set; }
        public string ChatParticipantsSiteUserIDList { get; set; }

        public ChatInputModel()
        {

        }
        public ChatInputModel(string sessionID)
        {
            this.SessionID = sessionID;
        }
        public ChatInputModel(string sessionID, string ltuid)
        {
            this.SessionID = sessionID;
            this.LTUID = ltuid;
        }
        public ChatInputModel(string sessionID, string ltuid, int chatChannelID, string message)
        {
            this.SessionID = sessionID;
            this.LTUID = ltuid;
            this.ChatChannelID = chatChannelID;
            this.Message = message;
        }
    }
}
