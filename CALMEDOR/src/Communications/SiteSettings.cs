/*
 * Process-wide static state: session details, the selected league and team, transient navigation
 * values, timer handles and base URLs for images. Every member is static, so one set of values
 * exists per process and any assignment is seen everywhere at once.
 * CALMEDORApplicationSettingsViewModel.UpdateSiteSettings overwrites the URL members with its
 * non-empty values; until then the initializers here apply.
 */
namespace CALMEDOR.Communications
{
    public class SiteSettings
    {
        // Session Vars
        public static string SessionID { get; set; } = string.Empty;
        public static bool IsLoggedIn { get; set; } = false;
        public static int SiteUserID { get; set; } = 0;

        // Site Specific Vars
        public static int NFLWeek { get; set; } = 1;
        public static bool DarkMode { get; set; } = false;
        public static string DeviceType { get; set; } = string.Empty;
        public static string FCMDeviceToken { get; set; } = string.Empty;
        public static int LaunchNotificationID { get; set; } = 0;
        public static int LatestActivityFeedEventIDViewed { get; set; } = 0;
        public static bool ShowZoomAlert { get; set; } = false;
        /// <summary>
        /// SelectedTeam, MoveOpenSlot, CurrentGlobalBidGroup and
        /// CurrentPlayoffChallengeContestJoinSettings all start null; read them only after
        /// something has assigned them.
        /// </summary>
        public static MyTeamsTeam SelectedTeam { get; set; } = default!;
        public static string LTUID { get; set; } = string.Empty;
        public static int LeagueID { get; set; } = 0;
        public static int TeamID { get; set; } = 0;
        public static bool ChopLeague { get; set; } = false;
        public static bool HideUsersTeamInPopup { get; set; } = false;
        /// <summary>
        /// MovePlayerID starts empty and the flag below starts false; being static, both keep their
        /// values until something resets them.
        /// </summary>
        public static string MovePlayerID { get; set; } = string.Empty;
        public static StartingLineupSlotViewModel MoveOpenSlot { get; set; } = default!;
        public static bool ReturningAfterAddingPlayer { get; set; } = false;
        public static GlobalBidGroup CurrentGlobalBidGroup { get; set; } = default!;
        public static PlayoffChallengeContestJoinSettings CurrentPlayoffChallengeContestJoinSettings { get; set; } = default!;

        // Timers
        public static System.Threading.Timer _updateTeamStatusTimer { get; set; } = default!;
        /// <summary>
        /// Timer handles start null. A System.Threading.Timer runs its callback on thread pool
        /// threads, and storing a new timer in one of these properties does not stop the previous
        /// one, so dispose or change the old timer first. There is no locking around these
        /// properties.
        /// </summary>
        public static System.Threading.Timer _refreshDraftStateTimer { get; set; } = default!;
        public static System.Threading.Timer _refreshDraftEntryStateTimer { get; set; } = default!;
        public static System.Threading.Timer _refreshExitLeagueStateTimer { get; set; } = default!;
        public static System.Threading.Timer _refreshChatMessagesTimer { get; set; } = default!;
        public static System.Threading.Timer _refreshDraftOrderTimer { get; set; } = default!;
        public static System.Threading.Timer _refreshLobbyChatTimer { get; set; } = default!;
        public static System.Threading.Timer _refreshUnreadChatMessagesOnSetLineupStatusTimer { get; set; } = default!;
        public static System.Threading.Timer _refreshScoreboardTimer { get; set; } = default!;
        public static System.Threading.Timer _refreshLeagueLobbyOpenSpotsTimer { get; set; } = default!;

        // Site URLs
        public static string WebSiteUrl { get; set; } = "https://fantasysite.example";
        /// <summary>
        /// The folder values end with a slash, ready for a file name to be appended, while
        /// WebSiteUrl has none.
        /// </summary>
        public static string PlayerHeadshotsFolder { get; set; } = "https://fantasysite.example/images/players/";
        public static string TeamLogosFolder { get; set; } = "https://fantasysite.example/";
        public static string BannerAdsImagesFolder { get; set; } = "https://fantasysite.example/images/ads/";
        public static string LeagueTypeCategoriesImagesFolder { get; set; } = "https://fantasysite.example/images/leagueTypeCategories/";
        public static string PlayerOneThemesFolder { get; set; } = "https://fantasysite.example/images/playerone/";

        // Global Objects
        public static decimal AppVersion { get; } = 7.10m;

        // Background / Foreground state
        public static bool appIsInBackground { get; set; } = false;
    }
}
