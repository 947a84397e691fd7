/*
 * Snapshot of session values: login state, user identity, selected league and team, and week.
 */
namespace CALMEDOR.Communications
{
    public class SessVars
    {
        public string SessionID { get; set; }
        public bool IsLoggedIn { get; set; }
        public int SiteUserID { get; set; }
        public string UserEmailAddress { get; set; }
        public string UserNickname { get; set; }
        public string DbID { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int NFLWeek { get; set; }
        public string ImpersonatingUser { get; set; } = default!;

        /// <summary>
        /// Sets every string to empty and every number to 0, so a fresh instance holds no null
        /// strings.
        /// </summary>
        public SessVars()
        {
            SessionID = "";
            IsLoggedIn = false;
            SiteUserID = 0;
            UserEmailAddress = "";
            UserNickname = "";
            DbID = "";
            LeagueID = 0;
            TeamID = 0;
            TeamName = "";
            NFLWeek = 0;
            ImpersonatingUser = "";
        }

    }
}
