/*
 * A reply tied to its parent post through MessageID, carrying author and team details and a team
 * label in the same bracketed form as Message.
 */
using System;

namespace CALMEDOR.Shared.Models {
    public class MessageReply {
        public int MessageID { get; set; }
        public string Author { get; set; }
        public string ReplyBody { get; set; }
        public DateTime ReplyDate { get; set; }
        public int AuthorSiteUserID { get; set; }
        public int AuthorTeamID { get; set; }
        public string AuthorTeamName { get; set; }
        public int RecipientTeamID { get; set; }

        public string AuthorTeamNameLabel => $"[{AuthorTeamName}]: ";
    }
}
