/*
 * Holds one chat message with its author details and builds display strings from them: the
 * nickname in brackets, and an HTML line with that label bolded before the text.
 */
namespace CALMEDOR.Communications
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
        public string ChatText { get { return this.MessageText; } }
        /// <summary>
        /// For example, Nickname "Sam" gives "[Sam]: ", and a null Nickname gives "[]: ".
        /// </summary>
        public string ChatNickname { get { return "[" + this.Nickname + "]: "; } }
        /// <summary>
        /// Bolds the nickname label, e.g. "&lt;b&gt;[Sam]: &lt;/b&gt;hi". Nickname and MessageText are
        /// inserted HTML-encoded.
        /// </summary>
        public string ChatNicknameAndText { get { return "<b>" + System.Net.WebUtility.HtmlEncode(ChatNickname) + "</b>" + System.Net.WebUtility.HtmlEncode(ChatText); } }
    }
}
