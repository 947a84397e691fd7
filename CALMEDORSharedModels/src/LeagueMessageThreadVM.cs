/*
 * Pairs a thread's opening message with its replies and derives the board title and text colour
 * from the two zombie flags.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace CALMEDOR.Shared.Models
{
    public class LeagueMessageThreadVM
    {
        public bool ZombieLeague { get; set; }
        public bool ViewingTeamIsZombie { get; set; }

        public Message OpeningMessage { get; set; }
        public List<MessageReply> Replies { get; set; }

        public string MessageBoardTitle
        {
            get
            {
                // ViewingTeamIsZombie is read only inside a zombie league; other leagues always
                // get the plain title.
                if (this.ZombieLeague)
                {
                    if (this.ViewingTeamIsZombie)
                        return ("Zombies' Message Board");
                    else
                        return ("Humans' Message Board");
                }
                else
                {
                    return ("Message Board");
                }
            }
        }

        public string MessageBoardTextColor
        {
            get
            {
                // Navy as hex is the default; the green literal is used only when both flags are
                // true, the same case that yields the Zombies' title.
                string textColor = Color.Navy.GetHexString();
                if (this.ZombieLeague && this.ViewingTeamIsZombie)
                    textColor = "#70c947"; // ZOMBIE GREEN!!!
                return (textColor);
            }
        }
    }
}
