/*
 * Pairs a league's chat channel with a list of direct-message channels, and the constructor starts
 * that list empty.
 */
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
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
}
