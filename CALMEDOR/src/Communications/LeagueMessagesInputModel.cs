/*
 * Request body for league message calls, keyed by LTUID and SessionID, which every constructor
 * takes first and second. The other constructors add a message ID, a recipient with subject and
 * body, or a message ID with body.
 */
namespace CALMEDOR.Communications
{
    /// <summary>
    /// This is what is sent to the server when wanting to interact with the server for Messages
    /// </summary>
    public class LeagueMessagesInputModel
    {
        public string LTUID { get; set; } = default!;
        public string SessionID { get; set; } = default!;
        public int MessageID { get; set; }
        public int RecipientTeamID { get; set; }
        public string MessageSubject { get; set; } = default!;
        public string MessageBody { get; set; } = default!;

        public LeagueMessagesInputModel(
            string ltuid,
            string sessionID)
        {
            LTUID = ltuid;
            SessionID = sessionID;
        }

        public LeagueMessagesInputModel(
            string ltuid,
            string sessionID,
            int messageID)
        {
            LTUID = ltuid;
            SessionID = sessionID;
            MessageID = messageID;
        }

        /// <summary>
        /// This overload and the four-argument one both take an int third: here it becomes
        /// RecipientTeamID, there MessageID, so the argument count decides how that number is read.
        /// </summary>
        public LeagueMessagesInputModel(
            string ltuid,
            string sessionID,
            int recipientTeamID,
            string messageSubject,
            string messageBody)
        {
            LTUID = ltuid;
            SessionID = sessionID;
            RecipientTeamID = recipientTeamID;
            MessageSubject = messageSubject;
            MessageBody = messageBody;
        }

        public LeagueMessagesInputModel(
            string ltuid,
            string sessionID,
            int messageID,
            string messageBody)
        {
            LTUID = ltuid;
            SessionID = sessionID;
            MessageID = messageID;
            MessageBody = messageBody;
        }
    }
}
