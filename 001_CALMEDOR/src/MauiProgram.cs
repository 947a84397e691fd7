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

            services.AddTransient<LoadingPage>();
            services.AddTransient<LoadingPageViewModel>();
            services.AddTransient<SiteOutagePage>();
            services.AddTransient<SiteOutageViewModel>();
            services.AddTransient<LoginPage>();
            services.AddTransient<LoginPageViewModel>();
            services.AddTransient<MyTeamsPage>();
            services.AddTransient<MyTeamsPageViewModel>();
            services.AddTransient<LobbyPage>();
            services.AddTransient<LobbyPageViewModel>();
            services.AddTransient<UserActivityPage>();
            services.AddTransient<UserActivityPageViewModel>();
            services.AddTransient<UserMoreMenuPage>();
            services.AddTransient<UserMoreMenuPageViewModel>();
            services.AddTransient<BrowserWrapperPopupViewModel>();

            Routing.RegisterRoute(RouteNames.SiteOutagePage, typeof(SiteOutagePage));
            Routing.RegisterRoute(RouteNames.LoginPage, typeof(LoginPage));

            return builder;
        }
    }
}
