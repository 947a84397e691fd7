namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Minimal team item used by team selection lists.
    /// </summary>
    public class Team
    {
        public string LTUID { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }

        //Note: this property is getting set when the teams are being bound to the SuperContest join contest screen and it's only used in the mobile apps.
        public string ContestShortName { get; set; }

        //Note: this property is getting set when the teams are being bound to the SuperContest join contest screen and it's only used in the mobile apps.
        public int EntryFee { get; set; }

        /// <summary>
        /// Example: "Hawks", "WC1", 25 gives "Hawks (WC1 $25)". When ContestShortName is unset the
        /// label shows empty parentheses text, and EntryFee 0 shows "$0".
        /// </summary>
        public string WeeklyChallengeTeamLabel
        {
            get
            {
                return this.TeamName + " (" + this.ContestShortName + " $" + this.EntryFee.ToString() + ")";
            }
        }

        //Note: this property is set anytime this class is bound to a UI for selecting a team. It persists only while
        //that UI is in scope and sort of a dirty hack to keep users from being able to add the same team to the export
        //list more than once.
        public bool AddedToExportList { get; set; }

        /// <summary>
        /// AddedToExportList starts false for each new instance and is not serialized differently
        /// from the other properties.
        /// </summary>
        public Team()
        {

        }

        public Team(int teamID, string teamName)
        {
            this.TeamID = teamID;
            this.TeamName = teamName;
        }
    }
}
