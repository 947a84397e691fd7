/*
 * Describes a fantasy team with its contest and entry fee, and builds the label used for weekly
 * challenge teams.
 */
using System.Net.NetworkInformation;

namespace CALMEDOR.Communications
{
    public class Team
    {
        public string LTUID { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }

        public string ContestShortName { get; set; }

        public int EntryFee { get; set; }

        public string WeeklyChallengeTeamLabel
        {
            get
            {
                // Example: "Hawks", "WC" and 25 give "Hawks (WC $25)".
                return TeamName + " (" + ContestShortName + " $" + EntryFee.ToString() + ")";
            }
        }

        //For using for custom weekly challenge export list
        public bool AddedToExportList { get; set; }



        public Team()
        {

        }

        public Team(int teamID, string teamName)
        {
            TeamID = teamID; TeamName = teamName;
        }
    } //class
}
