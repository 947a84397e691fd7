/*
 * Models a league's chat as one league-wide channel plus a list of direct message channels, each
 * holding participants and its last posted message. ChatChannel derives a preview and an unread
 * flag from that last message. ChatChannelState holds per-channel IDs for the last read message,
 * the last posted message and the last event.
 */
using CALMEDOR.Communications;
using System.ComponentModel.DataAnnotations;

namespace CALMEDOR.Communications
{
    public class LeagueChatVM
    {
        public ChatChannel LeagueChatChannel { get; set; }

        public List<ChatChannel> DirectMessageChannels { get; set; }

        public LeagueChatVM()
        {
            DirectMessageChannels = new List<ChatChannel>();
        }
    }
    
    public class ChatChannel
    {
        public int ChatChannelID { get; set; }

        public int CreatedBySiteUserID { get; set; }

        public DateTime CreationDateTime { get; set; }

        public bool LeagueChannel { get; set; }

        public int LeagueID { get; set; }

        public int CreatorLeagueTeamID { get; set; }

        public ChatChannelMessage LastPostedMessage { get; set; }

        public List<ChatChannelParticipant> Participants { get; set; }

        public string ParticipantsList { get; set; }

        /// <summary>
        /// Returns italic placeholder markup when nothing has been posted; otherwise it returns the
        /// message's HTML label with the team name in bold.
        /// </summary>
        public string LastPostedMessagePreview
        {
            get
            {
                if (LastPostedMessage == null)
                    return "<i>Add the first message</i>";
                else
                    return LastPostedMessage.TeamAndMessageLabel;
            }
        }

        public bool ShowUnreadMessageIndicator
        {
            get
            {
                // A channel with no messages never shows the indicator, and one whose last message
                // is read does not show it either.
                return LastPostedMessage != null && !LastPostedMessage.ReadByUser;
            }
        }

		public bool ChannelMuted { get; set; }

		public bool ChannelHidden { get; set; }

		/// <summary>
		/// Participants starts as an empty list, but LastPostedMessage stays null until set, a case
		/// the two properties above handle.
		/// </summary>
		public ChatChannel()
        {
            Participants = new List<ChatChannelParticipant>();
        }
    }

    public class ChatChannelState
    {
        public int ChatChannelID { get; set; }

        public bool LeagueChannel { get; set; }

        public int LastReadChatChannelMessageID { get; set; }

        public int LastPostedChatChannelMessageID { get; set; }

        public int LastChatChannelEventID { get; set; }

        /// <summary>
        /// Only the channel and the last read message ID are set here, so LeagueChannel starts
        /// false and the other IDs start at zero.
        /// </summary>
        public ChatChannelState(int chatChannelID, int lastReadChatChannelMessageID)
        {
            ChatChannelID = chatChannelID;
            LastReadChatChannelMessageID = lastReadChatChannelMessageID; 
        }
    }
}
