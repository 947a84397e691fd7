/*
 * Groups one chat channel's ID and title with its list of messages.
 */
namespace CALMEDOR.Communications
{
    public class ChatChannelVM
    {
        public int ChatChannelID { get; set; }

        public string Title { get; set; }

        public List<ChatChannelMessage> Messages { get; set; }
    }
}
