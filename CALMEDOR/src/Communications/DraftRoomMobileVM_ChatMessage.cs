namespace CALMEDOR.Communications
{
    /// <summary>
    /// One chat line; the label properties split it into a prefix and a body so status messages can
    /// read as a sentence.
    /// </summary>
    public class DraftRoomMobileVM_ChatMessage
    {
        public DateTime DateSubmitted { get; set; }
        public string TeamName { get; set; }  //For OTHER/Status messages (not MSG_TYPE_TEXT)... TeamName will instead contain the UserName of the user (their email) to allow us to look up their actual team name if we want ot include it in the actual message
        public string MessageText { get; set; }
        public int MessageTypeID { get; set; }

        /// <summary>
        /// Every type except 1 and 2 trims TeamName, so a null TeamName throws for text, entrance,
        /// exit and unknown types.
        /// </summary>
        public string TeamNameLabel
        {
            get
            {
                string teamNameLabel;
                switch (MessageTypeID)
                {
                    case 0: //Text
                        teamNameLabel = TeamName.Trim() + ": ";
                        break;

                    case 1: //Commish generated
                        teamNameLabel = "CALMEDOR Commish: ";
                        break;

                    case 2: //System alert
                        teamNameLabel = "System Alert: ";
                        break;

                    case 4: //Entrance notice
                        teamNameLabel = TeamName.Trim() + ": ";
                        break;

                    case 5: //Exit notice
                        teamNameLabel = TeamName.Trim() + ": ";
                        break;

                    default:
                        teamNameLabel = TeamName.Trim() + ": ";
                        break;
                }
                return teamNameLabel;

            }
        }

        /// <summary>
        /// For entrance and exit notices MessageText is ignored and the body begins with a space,
        /// so TeamNameLabel followed by this reads as one sentence.
        /// </summary>
        public string MessageLabel
        {
            get
            {
                string messageLabel;
                switch (MessageTypeID)
                {
                    case 0: //Text
                    case 1: //Commish generated
                    case 2: //System alert
                        messageLabel = MessageText.Trim();
                        break;

                    case 4: //Entrance notice
                        messageLabel = " has entered the draft room";
                        break;

                    case 5: //Exit notice
                        messageLabel = " has left the draft room";
                        break;

                    default:
                        messageLabel = MessageText.Trim();
                        break;
                }
                return messageLabel;

            }
        }

        /// <summary>
        /// Twelve-hour clock with AM/PM, formatted with the current culture.
        /// </summary>
        public string MessageTime
        {
            get{ return DateSubmitted.ToString("hh:mm tt"); }
        }
    }
}
