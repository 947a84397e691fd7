/*
 * Holds a league's messages in a list the constructor creates empty, with a fixed board title and
 * a Navy text colour given as a hex string.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace CALMEDOR.Shared.Models
{
    public class LeagueMessagesVM
    {
        public List<Message> Messages { get; set; }
        public string MessageBoardTitle { get { return ("Message Board"); } }
        public string MessageBoardTextColor { get { return (Color.Navy.GetHexString()); } }

        public LeagueMessagesVM()
        {
            this.Messages = new List<Message>();
        }
    }
}
