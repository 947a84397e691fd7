/*
 * Carries identity plus message data for league message requests. Each constructor takes the LTUID
 * and session first, then the fields for one kind of call. Fields it skips stay null or 0.
 */
namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// model for inputting parameters for LeagueMessages API
    /// </summary>
    public class LeagueMessagesInputModel
    {
        public string LTUID { get; set; }
        public string SessionID { get; set; }
        public int MessageID { get; set; }
        public int RecipientTeamID { get; set; }
        public string MessageSubject { get; set; }
        public string MessageBody { get; set; }

        public LeagueMessagesInputModel(string ltuid, string sessionID)
        {
            LTUID = ltuid;
            SessionID = sessionID;
        }

        /// <summary>
        /// Argument types pick the overload. After the two strings, one int selects this one, an
        /// int plus a string selects the reply-style overload, and an int plus two strings selects
        /// the new-message one.
        /// </summary>
        public LeagueMessagesInputModel(string ltuid, string sessionID, int messageID)
        {
            LTUID = ltuid;
            SessionID = sessionID;
            MessageID = messageID;
        }

        /// <summary>
        /// Sets recipient, subject and body but no MessageID, which stays 0.
        /// </summary>
        public LeagueMessagesInputModel(string ltuid, string sessionID, int recipientTeamID, string messageSubject, string messageBody)
        {
            LTUID = ltuid;
            SessionID = sessionID;
            RecipientTeamID = recipientTeamID;
            MessageSubject = messageSubject;
            MessageBody = messageBody;
        }

        public LeagueMessagesInputModel(string ltuid, string sessionID, int messageID, string messageBody)
        {
            LTUID = ltuid;
            SessionID = sessionID;
            MessageID = messageID;
            MessageBody = messageBody;
        }
    }
}
