/*
 * One message thread made up of its opening message and its replies. It also provides a board
 * title and text color chosen by the two zombie flags. Replies stays null until assigned.
 */
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class LeagueMessageThreadVM
    {
        public bool ZombieLeague { get; set; }
        public bool ViewingTeamIsZombie { get; set; }
        public Message OpeningMessage { get; set; }
        public List<MessageReply> Replies { get; set; }

        /// <summary>
        /// When ZombieLeague is false, the plain title is returned whatever ViewingTeamIsZombie
        /// holds. In a zombie league, the viewing team's flag picks the humans' or the zombies'
        /// board.
        /// </summary>
        public string MessageBoardTitle
        {
            get
            {
                if (this.ZombieLeague == false)
                {
                    return "Message Board";
                }
                else
                {
                    if (this.ViewingTeamIsZombie == false)
                    {
                        return "Humans' Message Board";
                    }
                    else
                    {
                        return "Zombies' Message Board";
                    }
                }
            }
        }

        public string MessageBoardTextColor
        {
            get
            {
                // Navy by default, as a "#RRGGBB" string without alpha.
                string color = Microsoft.Maui.Graphics.Colors.Navy.ToArgbHex(false);

                // Only a zombie league viewed by a zombie team switches to lime. For example,
                // ZombieLeague true with ViewingTeamIsZombie false stays navy.
                if (this.ZombieLeague == true)
                {
                    if (this.ViewingTeamIsZombie == true)
                    {
                        color = "#70c947"; // lime 500

                    }
                    
                }

                return color;
            }
        }
    }
}
