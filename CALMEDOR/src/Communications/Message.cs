/*
 * Defines a message board post and LeagueMessagesVM. LeagueMessagesVM holds a list of posts with a
 * fixed board title and navy text color.
 */
namespace CALMEDOR.Communications
{
    public class Message
    {
        public int AuthorSiteUserID { get; set; }
        public int AuthorTeamID { get; set; }
        public string AuthorTeamName { get; set; }
        public int RecipientTeamID { get; set; }
        public int MessageID { get; set; }
        public string MessageAuthor { get; set; }
        public string MessageTopic { get; set; }
        public string MessageBody { get; set; }
        public DateTime MessageDate { get; set; }
        /// <summary>
        /// For example, AuthorTeamName "Hawks" gives "[Hawks]: ", the same bracket format used for
        /// replies and chat nicknames.
        /// </summary>
        public string TeamNameLabel
        {
            get
            {
                return "[" + this.AuthorTeamName + "]: ";
            }
        }
        public int NumReplies { get; set; }
        /// <summary>
        /// Counts the opening post plus its replies; for example, NumReplies 3 gives 4.
        /// </summary>
        public int NumPosts
        {
            get
            {
                return this.NumReplies + 1;
            }
        }
    }

    public class LeagueMessagesVM
    {
        public List<Message> Messages { get; set; }

        public LeagueMessagesVM()
        {
            this.Messages = new List<Message>();
        }
        public string MessageBoardTitle 
        { 
            get
            {
                return "Message Board";
            }
        }

        /// <summary>
        /// Same navy hex as LeagueMessageThreadVM's default color.
        /// </summary>
        public string MessageBoardTextColor
        {
            get
            {
                return Microsoft.Maui.Graphics.Colors.Navy.ToArgbHex(false);
            }
        }

    }
}
