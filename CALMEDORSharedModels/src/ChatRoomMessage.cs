/*
 * Holds one chat message with its sender's details and builds display text from them: ChatNickname
 * wraps Nickname in brackets with a trailing colon, and ChatNicknameAndText joins that label and
 * MessageText as HTML.
 */
namespace CALMEDOR.Shared.Models
{
    public class ChatRoomMessage
    {
        public int ChatID { get; set; }
        public int SiteUserID { get; set; }
        public string DateSubmittedLabel { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Nickname { get; set; }
        public string EmailAddress { get; set; }
        public string MessageText { get; set; }

        public string ChatText { get { return (this.MessageText); } }

        /// <summary>
        /// A Nickname of "abc" gives "[abc]: "; a null Nickname concatenates as empty, giving "[]:
        /// ".
        /// </summary>
        public string ChatNickname { get { return "[" + Nickname + "]: "; } }

        /// <summary>
        /// Builds HTML markup with a bold nickname; the nickname and message text are inserted
        /// HTML-encoded.
        /// </summary>
        public string ChatNicknameAndText { get { return ("<b>" + System.Net.WebUtility.HtmlEncode(this.ChatNickname) + "</b>" + System.Net.WebUtility.HtmlEncode(this.ChatText)); } }

    }
}
