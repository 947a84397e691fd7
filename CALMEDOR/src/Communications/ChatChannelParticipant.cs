/*
 * Extends a league member with the channel they belong to and when they joined it.
 */
using System;

namespace CALMEDOR.Communications
{
    public class ChatChannelParticipant: ChatLeagueMember
    {
        public int ChatChannelID { get; set; }

        public DateTime ChannelJoinDateTime { get; set; }
    }
}
