/*
 * Holds one chat message as it is shown on screen. The stored Base64 body is decoded on each read,
 * and display labels are derived from it and from the author. The observable read flag lets bound
 * views update when a message is marked read.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CALMEDOR.Communications;
using CALMEDOR.Services;

namespace CALMEDOR.Communications
{
    public partial class ChatChannelMessage: ObservableObject
    {
        public int ChatChannelMessageID { get; set; }

        public int ChatChannelID { get; set; }

        public int AuthorSiteUserID { get; set; }

        public DateTime PostedDateTime {  get; set; }

        public string SincePosted { get; set; }

        public string MessageBody { get; set; } 

        public string MessageBodyDecoded
        {
            get
            {
                return Utilities.Base64Decode(MessageBody);
            }
        }

        public ChatLeagueMember Author { get; set; }

        public bool PostedByUsersTeam { get; set; }

        public bool PostedByOtherTeam
        {
            get
            {
                // A separator row belongs to neither team, so it is excluded here even when
                // PostedByUsersTeam is false.
                return !PostedByUsersTeam && !NewMessageSeparator;
            }
        }

        public string PostedDateTimeLabel
        {
            get
            {
                // The slash in this custom format is replaced by the current culture's date
                // separator, giving two-digit month, day and year.
                return PostedDateTime.ToString("MM/dd/yy");
            }
        }

        public string TeamAndMessageLabel
        {
            get
            {
                // The team name and the decoded body are each HTML-encoded before being wrapped in
                // bold markup, so angle brackets in either show as text. Author must be set, or
                // reading this throws.
                return "<b>" + System.Net.WebUtility.HtmlEncode(Author.TeamName) + "</b>: " + System.Net.WebUtility.HtmlEncode(MessageBodyDecoded); 
            }
        }

        public bool NewMessageSeparator { get; set; }

        /// <summary>
        /// The toolkit's source generator turns this field into a public ReadByUser property that
        /// raises change notifications.
        /// </summary>
        [ObservableProperty]
        private bool readByUser;
    }
}
