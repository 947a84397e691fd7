using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.ViewModels;
using CALMEDOR.Views;
using CommunityToolkit.Maui;
using Microsoft.Extensions.DependencyInjection;

namespace CALMEDOR
{
    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp() => CreateMauiAppBuilder().Build();

        /// <summary>
        /// Registers the app, its shell, pages, view models and services, and the routes of the
        /// pages that are pushed by name. A host may add its own services before it builds.
        /// </summary>
        public static MauiAppBuilder CreateMauiAppBuilder()
        {
            var builder = MauiApp.CreateBuilder();
            // Pages use toolkit types such as EventToCommandBehavior, so the toolkit has to be
            // registered with the app.
            builder.UseMauiApp<App>().UseMauiCommunityToolkit();

            var services = builder.Services;
            // One HttpClient lives for the whole app, and every service that takes HttpClient gets
            // this same instance.
            services.AddSingleton<HttpClient>();
            // Consumers ask for IFFPCWebService, and one CALMEDORWebService instance serves every
            // page and view model.
            services.AddSingleton<IFFPCWebService, CALMEDORWebService>();
            // The service type is inferred from the declared type of Preferences.Default, so
            // consumers ask for IPreferences.
            services.AddSingleton(Preferences.Default);

            // The shell and its view model are singletons, so one shell and one view model last
            // for the app's lifetime.
            services.AddSingleton<AppShell>();
            services.AddSingleton<AppShellViewModel>();

            // Start
            services.AddTransient<LoadingPage>();
            // Pages and their view models are transient, so each resolve builds a fresh pair and
            // nothing carries over from an earlier visit.
            services.AddTransient<LoadingPageViewModel>();
            services.AddTransient<SiteOutagePage>();
            services.AddTransient<SiteOutageViewModel>();
            // SiteOutagePage is pushed by name. LoadingPage, MyTeamsPage, LobbyPage,
            // UserActivityPage and UserMoreMenuPage get no route here, so these route names can't
            // reach them.
            Routing.RegisterRoute(RouteNames.SiteOutagePage, typeof(SiteOutagePage));

            // Sign-in, sign-out, forgot password, registration and profile
            services.AddTransient<LoginPage>();
            services.AddTransient<LoginPageViewModel>();
            Routing.RegisterRoute(RouteNames.LoginPage, typeof(LoginPage));
            services.AddTransient<ForgotPasswordPage>();
            services.AddTransient<ForgotPasswordPageViewModel>();
            Routing.RegisterRoute(RouteNames.ForgotPasswordPage, typeof(ForgotPasswordPage));
            services.AddTransient<RegistrationPage>();
            services.AddTransient<RegistrationPageViewModel>();
            Routing.RegisterRoute(RouteNames.RegistrationPage, typeof(RegistrationPage));
            services.AddTransient<UserVerificationPendingPage>();
            services.AddTransient<UserVerificationPendingPageViewModel>();
            Routing.RegisterRoute(RouteNames.UserVerificationPendingPage, typeof(UserVerificationPendingPage));
            services.AddTransient<ProfilePage>();
            services.AddTransient<ProfilePageViewModel>();
            Routing.RegisterRoute(RouteNames.ProfilePage, typeof(ProfilePage));
            // Unlike the page services around it, LocationService is a singleton and keeps one
            // instance for the app's lifetime.
            services.AddSingleton<CALMEDOR.Services.ILocationService, CALMEDOR.Services.LocationService>();

            // Funds, purchases, activity, More menu and admin
            services.AddTransient<UserActivityPage>();
            services.AddTransient<UserActivityPageViewModel>();
            services.AddTransient<UserMoreMenuPage>();
            services.AddTransient<UserMoreMenuPageViewModel>();
            // This popup view model has no page or route registered here and is resolved on its
            // own.
            services.AddTransient<BrowserWrapperPopupViewModel>();
            services.AddTransient<AddFundsPage>();
            services.AddTransient<AddFundsPageViewModel>();
            Routing.RegisterRoute(RouteNames.AddFundsPage, typeof(AddFundsPage));
            services.AddTransient<WithdrawFundsPage>();
            services.AddTransient<WithdrawFundsPageViewModel>();
            Routing.RegisterRoute(RouteNames.WithdrawFundsPage, typeof(WithdrawFundsPage));
            services.AddTransient<IncompletePurchasesPage>();
            services.AddTransient<IncompletePurchasesPageViewModel>();
            Routing.RegisterRoute(RouteNames.IncompletePurchasesPage, typeof(IncompletePurchasesPage));
            services.AddTransient<AdminMenuPage>();
            services.AddTransient<AdminMenuPageViewModel>();
            Routing.RegisterRoute(RouteNames.AdminMenuPage, typeof(AdminMenuPage));
            services.AddTransient<LeagueAdminPage>();
            services.AddTransient<LeagueAdminPageViewModel>();
            Routing.RegisterRoute(RouteNames.LeagueAdminPage, typeof(LeagueAdminPage));

            // My Teams
            services.AddTransient<MyTeamsPage>();
            services.AddTransient<MyTeamsPageViewModel>();
            services.AddTransient<UserAwardPrizeSelectionPage>();
            services.AddTransient<UserAwardPrizeSelectionPageViewModel>();
            Routing.RegisterRoute(RouteNames.UserAwardPrizeSelectionPage, typeof(UserAwardPrizeSelectionPage));

            // League menu, standings, transactions, leaderboard, FAAB balances, team settings, future picks
            services.AddTransient<LeagueMenuPage>();
            services.AddTransient<LeagueMenuPageViewModel>();
            Routing.RegisterRoute(RouteNames.LeagueMenuPage, typeof(LeagueMenuPage));
            services.AddTransient<StandingsPage>();
            services.AddTransient<StandingsPageViewModel>();
            Routing.RegisterRoute(RouteNames.StandingsPage, typeof(StandingsPage));
            services.AddTransient<TransactionsPage>();
            services.AddTransient<TransactionsPageViewModel>();
            Routing.RegisterRoute(RouteNames.TransactionsPage, typeof(TransactionsPage));
            services.AddTransient<LeaderboardPage>();
            services.AddTransient<LeaderboardPageViewModel>();
            Routing.RegisterRoute(RouteNames.LeaderboardPage, typeof(LeaderboardPage));
            services.AddTransient<FAABBalancesPage>();
            // Note the name: FAABBalancesViewModel, without the Page suffix its neighbours use.
            services.AddTransient<FAABBalancesViewModel>();
            Routing.RegisterRoute(RouteNames.FAABBalancesPage, typeof(FAABBalancesPage));
            services.AddTransient<TeamSettingsPage>();
            services.AddTransient<TeamSettingsPageViewModel>();
            Routing.RegisterRoute(RouteNames.TeamSettingsPage, typeof(TeamSettingsPage));
            services.AddTransient<FutureDraftPicksPage>();
            services.AddTransient<FutureDraftPicksPageViewModel>();
            Routing.RegisterRoute(RouteNames.FutureDraftPicksPage, typeof(FutureDraftPicksPage));

            // Lobby, league categories, joining leagues and contests, PlayerOne league creation
            services.AddTransient<LobbyPage>();
            services.AddTransient<LobbyPageViewModel>();
            services.AddTransient<LobbyLeaguesPage>();
            services.AddTransient<LobbyLeaguesPageViewModel>();
            Routing.RegisterRoute(RouteNames.LobbyLeaguesPage, typeof(LobbyLeaguesPage));
            services.AddTransient<LeagueCategoryInfoPage>();
            // LeagueCategoryInfoPage is the only routed page here with no view model registered
            // next to it.
            Routing.RegisterRoute(RouteNames.LeagueCategoryInfoPage, typeof(LeagueCategoryInfoPage));
            services.AddTransient<JoinLeaguePage>();
            services.AddTransient<JoinLeaguePageViewModel>();
            Routing.RegisterRoute(RouteNames.JoinLeaguePage, typeof(JoinLeaguePage));
            services.AddTransient<JoinPlayoffChallengeContestPage>();
            services.AddTransient<JoinPlayoffChallengeContestPageViewModel>();
            Routing.RegisterRoute(RouteNames.JoinPlayoffChallengeContestPage, typeof(JoinPlayoffChallengeContestPage));
            services.AddTransient<TestPage>();
            services.AddTransient<TestPageViewModel>();
            Routing.RegisterRoute(RouteNames.TestPage, typeof(TestPage));
            services.AddTransient<PlayerOneCreateLeaguePage>();
            services.AddTransient<PlayerOneCreateLeaguePageViewModel>();
            Routing.RegisterRoute(RouteNames.PlayerOneCreateLeaguePage, typeof(PlayerOneCreateLeaguePage));

            // League chat, direct messages, lobby chat and league messages
            services.AddTransient<LobbyChatPage>();
            services.AddTransient<LobbyChatPageViewModel>();
            Routing.RegisterRoute(RouteNames.LobbyChatPage, typeof(LobbyChatPage));
            services.AddTransient<LeagueChatPage>();
            services.AddTransient<LeagueChatPageViewModel>();
            Routing.RegisterRoute(RouteNames.LeagueChatPage, typeof(LeagueChatPage));
            services.AddTransient<LeagueChatChannelPage>();
            services.AddTransient<LeagueChatChannelPageViewModel>();
            Routing.RegisterRoute(RouteNames.LeagueChatChannelPage, typeof(LeagueChatChannelPage));
            services.AddTransient<CreateDirectMessageChatChannelPage>();
            services.AddTransient<CreateDirectMessageChatChannelPageViewModel>();
            Routing.RegisterRoute(RouteNames.CreateDirectMessageChatChannelPage, typeof(CreateDirectMessageChatChannelPage));
            services.AddTransient<LeagueMessagesPage>();
            services.AddTransient<LeagueMessagesPageViewModel>();
            Routing.RegisterRoute(RouteNames.LeagueMessagesPage, typeof(LeagueMessagesPage));
            services.AddTransient<ViewMessageThreadPage>();
            services.AddTransient<ViewMessageThreadPageViewModel>();
            Routing.RegisterRoute(RouteNames.ViewMessageThreadPage, typeof(ViewMessageThreadPage));
            // DependencyService is separate from builder.Services. IMessage is found through
            // DependencyService, not through constructor injection.
            DependencyService.Register<IMessage, ToastMessage>();

            // Draft entry and draft room
            services.AddSingleton<Plugin.Maui.Audio.IAudioManager, Plugin.Maui.Audio.AudioManager>();
            // The draft pages are transient, while the audio manager registered above is a
            // singleton, so every visit shares one manager.
            services.AddTransient<DraftEntryPage>();
            services.AddTransient<DraftEntryPageViewModel>();
            Routing.RegisterRoute(RouteNames.DraftEntryPage, typeof(DraftEntryPage));
            services.AddTransient<DraftRoomPage>();
            services.AddTransient<DraftRoomPageViewModel>();
            Routing.RegisterRoute(RouteNames.DraftRoomPage, typeof(DraftRoomPage));

            // Draft room admin mode and the PlayerOne draft room
            services.AddTransient<DraftRoomPlayerOnePage>();
            services.AddTransient<DraftRoomPlayerOnePageViewModel>();
            Routing.RegisterRoute(RouteNames.DraftRoomPlayerOnePage, typeof(DraftRoomPlayerOnePage));
            services.AddTransient<DraftRoomAdminModePage>();
            services.AddTransient<DraftRoomAdminModePageViewModel>();
            Routing.RegisterRoute(RouteNames.DraftRoomAdminModePage, typeof(DraftRoomAdminModePage));

            // Set lineup, edit lineup, moves, player card, lineup import and export
            services.AddTransient<SetLineupPage>();
            services.AddTransient<SetLineupPageViewModel>();
            Routing.RegisterRoute(RouteNames.SetLineupPage, typeof(SetLineupPage));
            services.AddTransient<EditLineupPage>();
            services.AddTransient<EditLineupPageViewModel>();
            Routing.RegisterRoute(RouteNames.EditLineupPage, typeof(EditLineupPage));
            services.AddTransient<EditLineupMovePlayerPage>();
            services.AddTransient<EditLineupMovePlayerPageViewModel>();
            Routing.RegisterRoute(RouteNames.EditLineupMovePlayerPage, typeof(EditLineupMovePlayerPage));
            services.AddTransient<EditLineupMoveStartingSlotPage>();
            services.AddTransient<EditLineupMoveStartingSlotPageViewModel>();
            Routing.RegisterRoute(RouteNames.EditLineupMoveStartingSlotPage, typeof(EditLineupMoveStartingSlotPage));
            services.AddTransient<PlayerCardPage>();
            services.AddTransient<PlayerCardPageViewModel>();
            Routing.RegisterRoute(RouteNames.PlayerCardPage, typeof(PlayerCardPage));

            // Weekly and playoff challenge lineups, adding players, the PlayerOne lineup
            services.AddTransient<WeeklyChallengeSetLineupPage>();
            services.AddTransient<WeeklyChallengeSetLineupPageViewModel>();
            Routing.RegisterRoute(RouteNames.WeeklyChallengeSetLineupPage, typeof(WeeklyChallengeSetLineupPage));
            services.AddTransient<WeeklyGameAddPlayerPage>();
            services.AddTransient<WeeklyChallengeAddPlayerPageViewModel>();
            // The route is named WeeklyChallengeAddPlayerPage but opens WeeklyGameAddPlayerPage,
            // whose view model is WeeklyChallengeAddPlayerPageViewModel.
            Routing.RegisterRoute(RouteNames.WeeklyChallengeAddPlayerPage, typeof(WeeklyGameAddPlayerPage));
            services.AddTransient<PlayoffChallengeSetLineupPage>();
            services.AddTransient<PlayoffChallengeSetLineupPageViewModel>();
            Routing.RegisterRoute(RouteNames.PlayoffChallengeSetLineupPage, typeof(PlayoffChallengeSetLineupPage));
            services.AddTransient<PlayoffChallengeAddPlayerPage>();
            services.AddTransient<PlayoffChallengeAddPlayerPageViewModel>();
            Routing.RegisterRoute(RouteNames.PlayoffChallengeAddPlayerPage, typeof(PlayoffChallengeAddPlayerPage));
            services.AddTransient<SetLineupPlayerOnePage>();
            services.AddTransient<SetLineupPlayerOnePageViewModel>();
            Routing.RegisterRoute(RouteNames.SetLineupPlayerOnePage, typeof(SetLineupPlayerOnePage));

            // Scoreboards and playoff brackets
            services.AddTransient<ScoreboardPage>();
            services.AddTransient<ScoreboardPageViewModel>();
            Routing.RegisterRoute(RouteNames.ScoreboardPage, typeof(ScoreboardPage));
            services.AddTransient<ScoreboardChopPage>();
            services.AddTransient<ScoreboardChopPageViewModel>();
            Routing.RegisterRoute(RouteNames.ScoreboardChopPage, typeof(ScoreboardChopPage));
            services.AddTransient<ScoreboardPlayerOnePage>();
            services.AddTransient<ScoreboardPlayerOnePageViewModel>();
            Routing.RegisterRoute(RouteNames.ScoreboardPlayerOnePage, typeof(ScoreboardPlayerOnePage));
            services.AddTransient<Playoffs4T2WPage>();
            services.AddTransient<Playoffs4T2WPageViewModel>();
            Routing.RegisterRoute(RouteNames.Playoffs4T2WPage, typeof(Playoffs4T2WPage));
            services.AddTransient<Playoffs6T3WPage>();
            services.AddTransient<Playoffs6T3WPageViewModel>();
            Routing.RegisterRoute(RouteNames.Playoffs6T3WPage, typeof(Playoffs6T3WPage));
            services.AddTransient<PlayoffsDYNCONPage>();
            services.AddTransient<PlayoffsDYNCONPageViewModel>();
            Routing.RegisterRoute(RouteNames.PlayoffsDYNCONPage, typeof(PlayoffsDYNCONPage));
            services.AddTransient<PlayoffsVP6T3WPage>();
            services.AddTransient<PlayoffsVP6T3WPageViewModel>();
            Routing.RegisterRoute(RouteNames.PlayoffsVP6T3WPage, typeof(PlayoffsVP6T3WPage));

            // League bid groups
            services.AddTransient<BidGroupsLandingPage>();
            services.AddTransient<BidGroupsLandingPageViewModel>();
            Routing.RegisterRoute(RouteNames.BidGroupsLandingPage, typeof(BidGroupsLandingPage));
            services.AddTransient<BidGroupsAddPlayerPage>();
            services.AddTransient<BidGroupsAddPlayerPageViewModel>();
            Routing.RegisterRoute(RouteNames.BidGroupsAddPlayerPage, typeof(BidGroupsAddPlayerPage));
            services.AddTransient<BidGroupsDropPlayerPage>();
            services.AddTransient<BidGroupsDropPlayerPageViewModel>();
            Routing.RegisterRoute(RouteNames.BidGroupsDropPlayerPage, typeof(BidGroupsDropPlayerPage));
            services.AddTransient<BidGroupsReportPage>();
            services.AddTransient<BidGroupsReportPageViewModel>();
            Routing.RegisterRoute(RouteNames.BidGroupsReportPage, typeof(BidGroupsReportPage));

            // Global bid groups
            services.AddTransient<GlobalBidGroupAddRequestedPlayersPage>();
            services.AddTransient<GlobalBidGroupAddRequestedPlayersPageViewModel>();
            Routing.RegisterRoute(RouteNames.GlobalBidGroupAddRequestedPlayersPage, typeof(GlobalBidGroupAddRequestedPlayersPage));
            services.AddTransient<GlobalBidGroupAddDropPlayersPage>();
            services.AddTransient<GlobalBidGroupAddDropPlayersPageViewModel>();
            Routing.RegisterRoute(RouteNames.GlobalBidGroupAddDropPlayersPage, typeof(GlobalBidGroupAddDropPlayersPage));
            services.AddTransient<GlobalBidGroupReviewPage>();
            services.AddTransient<GlobalBidGroupReviewPageViewModel>();
            Routing.RegisterRoute(RouteNames.GlobalBidGroupReviewPage, typeof(GlobalBidGroupReviewPage));

            // Trades
            services.AddTransient<TradesLandingPage>();
            services.AddTransient<TradesLandingPageViewModel>();
            Routing.RegisterRoute(RouteNames.TradesLandingPage, typeof(TradesLandingPage));
            services.AddTransient<TradeCreationOtherTeamAssetsPage>();
            services.AddTransient<TradeCreationOtherTeamAssetsPageViewModel>();
            Routing.RegisterRoute(RouteNames.TradeCreationOtherTeamAssetsPage, typeof(TradeCreationOtherTeamAssetsPage));
            services.AddTransient<TradeCreationMyAssetsPage>();
            services.AddTransient<TradeCreationMyAssetsPageViewModel>();
            Routing.RegisterRoute(RouteNames.TradeCreationMyAssetsPage, typeof(TradeCreationMyAssetsPage));
            services.AddTransient<TradeCreationConfirmPage>();
            services.AddTransient<TradeCreationConfirmPageViewModel>();
            Routing.RegisterRoute(RouteNames.TradeCreationConfirmPage, typeof(TradeCreationConfirmPage));
            services.AddTransient<TradeDropPlayerPage>();
            services.AddTransient<TradeDropPlayerPageViewModel>();
            Routing.RegisterRoute(RouteNames.TradeDropPlayerPage, typeof(TradeDropPlayerPage));

            // Dynasty renewals, future season deposits and teams for sale
            services.AddTransient<DynastyTeamsRenewalPage>();
            services.AddTransient<DynastyTeamsRenewalPageViewModel>();
            Routing.RegisterRoute(RouteNames.DynastyTeamsRenewalPage, typeof(DynastyTeamsRenewalPage));
            services.AddTransient<DynastyForSalePage>();
            services.AddTransient<DynastyForSalePageViewModel>();
            Routing.RegisterRoute(RouteNames.DynastyForSalePage, typeof(DynastyForSalePage));
            services.AddTransient<DynastyForSalePurchasePage>();
            services.AddTransient<DynastyForSalePurchasePageViewModel>();
            Routing.RegisterRoute(RouteNames.DynastyForSalePurchasePage, typeof(DynastyForSalePurchasePage));

            // RegisterRoute is static and takes effect as soon as it runs, so the routes exist
            // whether or not the builder is ever built.
            return builder;
        }
    }
}
