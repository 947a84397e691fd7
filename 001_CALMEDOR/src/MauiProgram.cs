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
            builder.UseMauiApp<App>().UseMauiCommunityToolkit();

            var services = builder.Services;
            services.AddSingleton<HttpClient>();
            services.AddSingleton<IFFPCWebService, CALMEDORWebService>();
            services.AddSingleton(Preferences.Default);

            services.AddSingleton<AppShell>();
            services.AddSingleton<AppShellViewModel>();

            // Start
            services.AddTransient<LoadingPage>();
            services.AddTransient<LoadingPageViewModel>();
            services.AddTransient<SiteOutagePage>();
            services.AddTransient<SiteOutageViewModel>();
            Routing.RegisterRoute(RouteNames.SiteOutagePage, typeof(SiteOutagePage));

            // Sign-in, sign-out, forgot password, registration and profile
            services.AddTransient<LoginPage>();
            services.AddTransient<LoginPageViewModel>();
            Routing.RegisterRoute(RouteNames.LoginPage, typeof(LoginPage));

            // Funds, purchases, activity, More menu and admin
            services.AddTransient<UserActivityPage>();
            services.AddTransient<UserActivityPageViewModel>();
            services.AddTransient<UserMoreMenuPage>();
            services.AddTransient<UserMoreMenuPageViewModel>();
            services.AddTransient<BrowserWrapperPopupViewModel>();

            // My Teams
            services.AddTransient<MyTeamsPage>();
            services.AddTransient<MyTeamsPageViewModel>();

            // League menu, standings, transactions, leaderboard, FAAB balances, team settings, future picks

            // Lobby, league categories, joining leagues and contests, PlayerOne league creation
            services.AddTransient<LobbyPage>();
            services.AddTransient<LobbyPageViewModel>();

            // League chat, direct messages, lobby chat and league messages

            // Draft entry and draft room

            // Draft room admin mode and the PlayerOne draft room
            services.AddTransient<DraftRoomPlayerOnePage>();
            services.AddTransient<DraftRoomPlayerOnePageViewModel>();
            Routing.RegisterRoute(RouteNames.DraftRoomPlayerOnePage, typeof(DraftRoomPlayerOnePage));
            services.AddTransient<DraftRoomAdminModePage>();
            services.AddTransient<DraftRoomAdminModePageViewModel>();
            Routing.RegisterRoute(RouteNames.DraftRoomAdminModePage, typeof(DraftRoomAdminModePage));

            // Set lineup, edit lineup, moves, player card, lineup import and export

            // Weekly and playoff challenge lineups, adding players, the PlayerOne lineup

            // Scoreboards and playoff brackets

            // League bid groups

            // Global bid groups

            // Trades

            // Dynasty renewals, future season deposits and teams for sale

            return builder;
        }
    }
}
