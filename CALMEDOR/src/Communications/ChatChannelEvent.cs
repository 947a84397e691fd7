/*
 * Plain record of one event in a chat channel, linking the channel, an event type and a message
 * with the time it happened.
 */
using System;

namespace CALMEDOR.Communications
{
    public class ChatChannelEvent
    {
        public int ChatChannelEventID { get; set; }

        public int ChatChannelID { get; set; }

        public int EventTypeID { get; set; }

        public int ChatChannelMessageID { get; set; }

        public DateTime EventDateTime { get; set; } 
    }
}
