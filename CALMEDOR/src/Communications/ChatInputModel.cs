/*
 * Carries the session ID, the LTUID and the channel, message, event and text values for chat
 * requests. Each constructor sets a longer run of these fields, and anything it skips stays null
 * or zero for the caller to set.
 */
namespace CALMEDOR.Communications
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

        public ChatInputModel() { }

        public ChatInputModel(string sessionID) 
        {
            SessionID = sessionID;
        }

        public ChatInputModel(string sessionID, string ltuid)
        {
            SessionID = sessionID;
            LTUID = ltuid;
        }

        /// <summary>
        /// Sets the target channel and the text, while ChatMessageID and ChatEventID stay zero.
        /// </summary>
        public ChatInputModel(string sessionID, string ltuid, int chatChannelID, string message)
        {
            SessionID = sessionID;
            LTUID = ltuid;
            ChatChannelID = chatChannelID;
            Message = message;
        }

    }
}
