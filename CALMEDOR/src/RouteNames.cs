/*
 * String constants naming the app's pages, grouped by area, so navigation code can refer to a page
 * by a compile-time name rather than a literal. Most values are the constant's name in lowercase.
 * No two constants share a value; keep it that way when adding one, since a duplicate would make
 * two names point at the same string. Being const, the values are copied into any assembly that
 * uses them at compile time, so a changed value reaches other assemblies only after they are
 * rebuilt.
 */
namespace CALMEDOR
{
    public static class RouteNames
    {
        public const string LoadingPage = "loadingpage";
        public const string SiteOutagePage = "siteoutagepage";
        public const string LoginPage = "loginpage";
        public const string ForgotPasswordPage = "forgotpasswordpage";
        public const string RegistrationPage = "registrationpage";
        public const string UserVerificationPendingPage = "userverificationpendingpage";

        // Users / Profile
        public const string ProfilePage = "profilepage";
        public const string AddFundsPage = "addfundspage";
        public const string WithdrawFundsPage = "withdrawfundspage";
        public const string IncompletePurchasesPage = "incompletepurchasespage";

        // Draft
        public const string DraftEntryPage = "draftentrypage";
        /// <summary>
        /// Lineup pages have separate constants for the standard, weekly challenge, playoff
        /// challenge and PlayerOne versions; use the one that matches the contest being shown.
        /// </summary>
        public const string SetLineupPage = "setlineuppage";
        public const string EditLineupMovePlayerPage = "editlineupmoveplayerpage";
        public const string EditLineupMoveStartingSlotPage = "editlineupmovestartingslotpage";
        public const string EditLineupPage = "editlineuppage";
        public const string PlayerCardPage = "playercardpage";
        public const string WeeklyChallengeSetLineupPage = "weeklychallengesetlineuppage";
        public const string PlayoffChallengeSetLineupPage = "playoffchallengesetlineuppage";
        public const string WeeklyChallengeAddPlayerPage = "weeklychallengeaddplayerpage";
        public const string PlayoffChallengeAddPlayerPage = "playoffchallengeaddplayerpage";
        /// <summary>
        /// DraftRoomPage, DraftRoomAdminModePage and DraftRoomPlayerOnePage are three distinct
        /// keys, so admin mode is a route of its own rather than a variant of the same value.
        /// </summary>
        public const string DraftRoomPage = "draftroompage";
        public const string DraftRoomAdminModePage = "draftroomadminmodepage";

        // My Teams
        public const string UserAwardPrizeSelectionPage = "userawardprizeselectionpage";
        public const string DynastyTeamsRenewalPage = "dynastyteamsrenewalpage";
        public const string DynastyForSalePage = "dynastyforsalepage";
        public const string DynastyForSalePurchasePage = "dynastyforsalepurchasepage";

        // Trades
        public const string TradesLandingPage = "tradeslandingpage";
        public const string TradeCreationOtherTeamAssetsPage = "tradecreationotherteamassetspage";
        public const string TradeCreationMyAssetsPage = "tradecreatiomyassetspage";
        public const string TradeCreationConfirmPage = "tradecreationconfirmpage";
        public const string TradeDropPlayerPage = "tradedropplayerpage";

        // Waived Players / Bid Groups
        public const string BidGroupsLandingPage = "bidgroupslandingpage";
        public const string BidGroupsAddPlayerPage = "bidgroupsaddplayerpage";
        public const string BidGroupsDropPlayerPage = "bidgroupsdropplayerpage";
        public const string BidGroupsReportPage = "bidgroupsreportpage";
        /// <summary>
        /// Three pages for global bid groups: adding requested players, adding drop players and
        /// reviewing the group.
        /// </summary>
        public const string GlobalBidGroupAddRequestedPlayersPage = "globalbidgroupaddrequestedplayerspage";
        public const string GlobalBidGroupAddDropPlayersPage = "globalbidgroupadddropplayerspage";
        public const string GlobalBidGroupReviewPage = "globalbidgroupreviewpage";

        // League
        public const string LeagueCategoryInfoPage = "leaguecategoryinfopage";
        public const string LeagueChatPage = "leaguechatpage";
        public const string LeagueChatChannelPage = "leaguechatchannelpage";
        public const string CreateDirectMessageChatChannelPage = "createdirectmessagechatchannelpage";
        public const string LeagueMenuPage = "leaguemenupage";
        public const string StandingsPage = "standingspage";
        /// <summary>
        /// The chop standings and chop scoreboard pages are routes of their own, next to the
        /// standard standings and scoreboard.
        /// </summary>
        public const string StandingsChopPage = "standingschoppage";
        public const string TransactionsPage = "transactionspage";
        public const string TeamSettingsPage = "teamsettingspage";
        public const string LeaderboardPage = "leaderboardpage";
        public const string FAABBalancesPage = "faabbalancespage";
        public const string LeagueMessagesPage = "leaguemessagespage";
        public const string ViewMessageThreadPage = "viewmessagethreadpage";
        public const string FutureDraftPicksPage = "futuredraftpickspage";

        // Lobby
        public const string LobbyLeaguesPage = "lobbyleaguespage";
        /// <summary>
        /// Joining a league and joining a playoff challenge contest use two separate routes.
        /// </summary>
        public const string JoinLeaguePage = "joinleaguepage";
        public const string JoinPlayoffChallengeContestPage = "joinplayoffchallengecontestpage";


        // Bottom Nav Bar
        public const string MyTeamsPage = "myteamspage";
        public const string LobbyPage = "lobbypage";
        public const string LobbyChatPage = "lobbychatpage";

        public const string UserActivityPage = "useractivitypage";
        public const string UserMoreMenuPage = "usermoremenupage";
        public const string AdminMenuPage = "adminmenupage";

        // Un-Categorized
        public const string LeagueAdminPage = "leagueadminpage";

        // Scoreboard
        public const string ScoreboardPage = "scoreboardpage";
        public const string ScoreboardChopPage = "scoreboardchoppage";

        // Playoffs
        public const string Playoffs4T2WPage = "playoffs4t2wpage";
        /// <summary>
        /// Each of the four playoff layouts has its own route, with the name suffix carried into
        /// the value unchanged but lowercased.
        /// </summary>
        public const string Playoffs6T3WPage = "playoffs6t3wpage";
        public const string PlayoffsDYNCONPage = "playoffsdynconpage";
        public const string PlayoffsVP6T3WPage = "playoffsvp6t3wpage";

        // Player One
        public const string PlayerOneCreateLeaguePage = "playeronecreateleaguepage";
        public const string DraftRoomPlayerOnePage = "draftroomplayeronepage";
        public const string SetLineupPlayerOnePage = "setlineupplayeronepage";
        public const string ScoreboardPlayerOnePage = "scoreboardplayeronepage";

        /// <summary>
        /// TestPage sits outside every group.
        /// </summary>
        public const string TestPage = "testpage";
    }
}
