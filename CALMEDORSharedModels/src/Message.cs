/*
 * A message board post with its author's team, its recipient team and its reply count, plus two
 * derived values for display.
 */
using System;

namespace CALMEDOR.Shared.Models {
    public class Message {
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
        /// Brackets the author's team name and adds a colon, e.g. "[Eagles]: ".
        /// </summary>
        public string TeamNameLabel => $"[{AuthorTeamName}]: ";
        public int NumReplies { get; set; }
        /// <summary>
        /// Counts the opening message plus its replies, so 3 replies give 4 posts.
        /// </summary>
        public int NumPosts => NumReplies + 1;
    }
}
