/*
 * Carries a team's settings together with the session and identifiers that select the team. The
 * settings cover the name, email visibility, two optional co-managers, notification switches and a
 * logo file.
 */
namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// model for inputting parameters for Team Settings API
    /// </summary>
    public class TeamSettingsInputModel
    {
        public string SessionID { get; set; }

        public string LTUID { get; set; }

        public int LeagueID { get; set; }

        public int TeamID { get; set; }

        public string TeamName { get; set; }

        public bool HideEmail { get; set; }

        /// <summary>
        /// Each co-manager flag is a separate property from that co-manager's name and email, and
        /// nothing here keeps them consistent.
        /// </summary>
        public bool CoManager { get; set; }

        public string CoManagerName { get; set; }

        public string CoManagerEmailAddress { get; set;}

        public bool SecondCoManager { get; set; }

        public string SecondCoManagerName { get; set; }

        public string SecondCoManagerEmailAddress { get; set; }

        public bool NotifyTrade { get; set; }

        public bool NotifyTradeBlock { get; set; }

        public bool NotifyMessages { get; set; }

        public bool DisableSlowDraftPickEmails { get; set; }

        public bool DisableAllChatNotifications { get; set; }

        public string TeamLogoFilename { get; set; }

        /// <summary>
        /// Selects the team by league and team ID; every setting stays null or false until
        /// assigned.
        /// </summary>
        public TeamSettingsInputModel(string sessionID, int leagueID, int teamID)
        {
            SessionID = sessionID;
            LeagueID = leagueID;
            TeamID = teamID;
        }

        /// <summary>
        /// Selects by LTUID and sets only the logo file name, so LeagueID and TeamID stay 0.
        /// </summary>
        public TeamSettingsInputModel(string sessionID, string ltuid, string teamLogoFilename)
        {
            SessionID = sessionID;
            LTUID = ltuid;
            TeamLogoFilename = teamLogoFilename;
        }
    }
}
