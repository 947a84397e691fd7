/*
 * Team settings request payload covering the team name, email visibility, up to two co-managers,
 * notification switches and a logo file name. It also defines integer result codes for the update.
 * One constructor targets a team by league and team ID, and the other carries the session, the
 * LTUID and the logo file name.
 */
namespace CALMEDOR.Communications
{
    public class TeamSettingsInputModel
    {
        public string SessionID { get; set; }
        public string LTUID { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public bool HideEmail { get; set; }
        public bool CoManager { get; set; }
        public string CoManagerName { get; set; }
        public string CoManagerEmailAddress { get; set; }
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
        /// Sets the league and team IDs but not LTUID, and all flags start false and all strings
        /// null until assigned.
        /// </summary>
        public TeamSettingsInputModel(string sessionID,  int leagueID, int teamID) 
        {
            SessionID = sessionID;
            LeagueID = leagueID;
            TeamID = teamID;
        }


        //constructor that's used when uploading a custom team logo
        public TeamSettingsInputModel(string sessionID, string ltuid, string teamLogoFilename)
        {
            // LeagueID and TeamID stay zero here, so LTUID is the only team identifier this
            // overload supplies.
            SessionID = sessionID;
            LTUID = ltuid;
            TeamLogoFilename = teamLogoFilename;
        }
    }

    /// <summary>
    /// Codes 1 to 4 cover success and specific failures, and 100 is reserved for unexpected
    /// exceptions.
    /// </summary>
    public class UpdateTeamSettingsResultCode
    {
        public const int TeamSettingsUpdateSuccessful = 1;

        public const int InvalidSessionID = 2;

        public const int TeamOwnerInformationNotFound = 3;
        public const int InvalidLTUID = 4;

        public const int UnknownException = 100;
    }
}
