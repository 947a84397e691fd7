namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// cached variables for a mobile device session
    /// </summary>
    public class SessVars
    {
        /// <summary>
        /// the unique identifier for this session
        /// </summary>
        public string SessionID { get; set; }

        /// <summary>
        /// indicates whether or not the user is logged in
        /// </summary>
        public bool IsLoggedIn { get; set; }

        /// <summary>
        /// the user's SiteUserID
        /// </summary>
        public int SiteUserID { get; set; }

        /// <summary>
        /// the user's email address
        /// </summary>
        public string UserEmailAddress { get; set; }

        /// <summary>
        /// the user's nickname on the site that's displayed for him in places.
        /// </summary>
        public string UserNickname { get; set; }

        /// <summary>
        /// the unique identifier for the user in the aspnet tables.
        /// </summary>
        public string DbID { get; set; }

        /// <summary>
        /// the id of the league the user is currently working with
        /// </summary>
        public int LeagueID { get; set; }

        /// <summary>
        /// The id of the team the user is currently working with.
        /// </summary>
        public int TeamID { get; set; }

        /// <summary>
        /// the name of the team the user is currently working with.
        /// </summary>
        public string TeamName { get; set; }

        /// <summary>
        /// the number of the NFL Week that's selected.
        /// </summary>
        public int NFLWeek { get; set; }

        /// <summary>
        /// the username of the user the admin is impersonating
        /// </summary>
        public string ImpersonatingUser { get; set; }

        /// <summary>
        /// Strings start empty rather than null so bindings and comparisons need no null checks;
        /// zero IDs mean no league, team or user is selected yet.
        /// </summary>
        public SessVars()
        {
            this.SessionID = "";
            this.IsLoggedIn = false;
            this.SiteUserID = 0;
            this.UserEmailAddress = "";
            this.UserNickname = "";
            this.DbID = "";
            this.LeagueID = 0;
            this.TeamID = 0;
            this.TeamName = "";
            this.NFLWeek = 0;
            // Empty means no impersonation is active.
            this.ImpersonatingUser = "";
        }
    }
}
