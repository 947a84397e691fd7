using System.Collections.Generic;
using System.Linq;

namespace CALMEDOR.Communications
{
    /// <summary>
    /// One slot in the upcoming pick order.
    /// </summary>
    public class DraftingTeam
    {
        public int OverallPick { get; set; }
        public int DraftRound { get; set; }
        public int DraftRoundPick { get; set; }


        public int TeamID { get; set; }
        public string TeamName { get; set; }

        /// <summary>
        /// Throws on a null TeamName. Names over 25 characters are cut to the first 25 with no
        /// ellipsis.
        /// </summary>
        public string TeamNameTruncated
        {
            get
            {
                string teamNameVal = TeamName;
                if (TeamName.Length > 25)
                {
                    teamNameVal = TeamName.Remove(25);
                }
                return teamNameVal;
             } 
        }
        
        public string IconName { get; set; }  //This is a selection from a list of available icon options

        //LoggedIntoDraftRoom - used to determine red 'Offline' color for teams that haven't actively joined the room
        public bool LoggedIntoDraftRoom { get; set; }
        public bool OnTheClock { get; set; }

        //Traded Draft Pick Members
        public bool TradedPick { get; set; }
        public int TradedPickOriginalTeamID { get; set; }
        public string TradedPickOriginalTeamName { get; set; }

    }
}
