namespace CALMEDOR.Communications
{
    /// <summary>
    /// A reply to a Message; MessageID holds the ID of the message it replies to.
    /// </summary>
    public class MessageReply
    {
        public int MessageID { get; set; } // reply's ParentID
        public string Author { get; set; }
        public string ReplyBody { get; set; } // reply's MessageBody
        public DateTime ReplyDate { get; set; } // reply's MessageDate
        public int AuthorSiteUserID { get; set; }
        public int AuthorTeamID { get; set; }
        public string AuthorTeamName { get; set; }
        public int RecipientTeamID { get; set; }
        public string AuthorTeamNameLabel 
        { 
            get
            {
                // Same format as Message.TeamNameLabel, e.g. "[Team A]: ", so replies and opening
                // posts line up.
                return "[" + this.AuthorTeamName + "]: ";
            }
        }
    }
}
