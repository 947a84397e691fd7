/*
 * Sets up the app at startup: it stores the injected shell and web service, publishes the service
 * provider statically, registers the Syncfusion license and loads the XAML resources. Every window
 * it creates hosts the same shell instance. OnSleep and OnResume work as a pair over shared
 * SiteSettings state. Going to the background sets a flag there and disposes the polling timers
 * held there. Coming back clears the flag and asks the view model of whichever page is current to
 * restart its own timers.
 */
using System;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.ViewModels;
using Syncfusion.Licensing;

namespace CALMEDOR
{
    public partial class App : Microsoft.Maui.Controls.Application
    {
        /// <summary>
        /// The one shell for the app's lifetime: CreateWindow hands it to each new window, and
        /// OnResume reads its CurrentPage.
        /// </summary>
        private readonly AppShell appShell;
        private readonly IFFPCWebService calmedorWebService;

        /// <summary>
        /// The app's services, for pages that resolve their view model themselves.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; private set; }

        /// <summary>
        /// Whether the on-screen keyboard is shown, and the app's full height, for pages that
        /// compare their own height with it.
        /// </summary>
        public static bool KeyboardVisible { get; set; }
        public static double Height { get; set; }

        /// <summary>
        /// ServiceProvider is static, so it holds the provider passed to the most recently
        /// constructed App.
        /// </summary>
        public App(AppShell appShell,IFFPCWebService calmedorWebService, IServiceProvider serviceProvider)
        {
            this.appShell = appShell;
            this.calmedorWebService = calmedorWebService;
            ServiceProvider = serviceProvider;

            try
            {
                // The license is registered before InitializeComponent so that any Syncfusion
                // controls created while the XAML loads are already licensed.
                SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
                InitializeComponent();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The same injected shell instance is reused for every window that gets created,
        /// after it is taken off any window that still holds it.
        /// </summary>
        protected override Microsoft.Maui.Controls.Window CreateWindow(Microsoft.Maui.IActivationState? activationState)
        {
            if (appShell.Window is Microsoft.Maui.Controls.Window oldWindow)
            {
                // A page can be hosted by only one window at a time, so the shell is detached from
                // its previous window before the new window below takes it.
                oldWindow.Page = null;
            }
            return new Microsoft.Maui.Controls.Window(appShell);
        }

        protected override void OnSleep()
        {
            try
            {
                // Marks the app as backgrounded in the shared settings; OnResume sets it back to
                // false.
                SiteSettings.appIsInBackground = true;

                // Each timer is disposed only when its field is non-null, so this runs even if the
                // page that creates a timer was never opened. The timers live in SiteSettings, not
                // in any view model, which lets them all be stopped here at once.
                if (SiteSettings._updateTeamStatusTimer != null) { SiteSettings._updateTeamStatusTimer.Dispose(); }
                if (SiteSettings._refreshDraftStateTimer != null) { SiteSettings._refreshDraftStateTimer.Dispose(); }
                if (SiteSettings._refreshDraftEntryStateTimer != null) { SiteSettings._refreshDraftEntryStateTimer.Dispose(); }
                if (SiteSettings._refreshExitLeagueStateTimer != null) { SiteSettings._refreshExitLeagueStateTimer.Dispose(); }
                if (SiteSettings._refreshChatMessagesTimer != null) { SiteSettings._refreshChatMessagesTimer.Dispose(); }
                if (SiteSettings._refreshDraftOrderTimer != null) { SiteSettings._refreshDraftOrderTimer.Dispose(); }
                if (SiteSettings._refreshLobbyChatTimer != null) { SiteSettings._refreshLobbyChatTimer.Dispose(); }
                if (SiteSettings._refreshUnreadChatMessagesOnSetLineupStatusTimer != null) { SiteSettings._refreshUnreadChatMessagesOnSetLineupStatusTimer.Dispose(); }
                if (SiteSettings._refreshScoreboardTimer != null) { SiteSettings._refreshScoreboardTimer.Dispose(); }
                if (SiteSettings._refreshLeagueLobbyOpenSpotsTimer != null) { SiteSettings._refreshLeagueLobbyOpenSpotsTimer.Dispose(); }
            }
            catch (Exception ex)
            {
            }
        }

        protected override void OnResume()
        {
            try
            {

                SiteSettings.appIsInBackground = false;

                // Only the page currently on screen gets its timers restarted; pages further back
                // in the navigation stack are left alone. Each check is a separate if, so a page
                // matching more than one of these types would restart each matching view model.
                // Each cast assumes the page's BindingContext is the view model paired with that
                // page type.
                if (appShell.CurrentPage is DraftRoomPage)
                {
                    ((DraftRoomPageViewModel)(appShell.CurrentPage).BindingContext).restartTimerFunctions();
                }

                if (appShell.CurrentPage is DraftRoomPlayerOnePage)
                {
                    ((DraftRoomPlayerOnePageViewModel)(appShell.CurrentPage).BindingContext).restartTimerFunctions();
                }

                if (appShell.CurrentPage is DraftEntryPage)
                {
                    ((DraftEntryPageViewModel)(appShell.CurrentPage).BindingContext).restartTimerFunctions();
                }

                if (appShell.CurrentPage is MyTeamsPage)
                {
                    ((MyTeamsPageViewModel)(appShell.CurrentPage).BindingContext).restartTimerFunctions();
                }

                if (appShell.CurrentPage is LobbyChatPage)
                {
                    ((LobbyChatPageViewModel)(appShell.CurrentPage).BindingContext).restartTimerFunctions();
                }

                if (appShell.CurrentPage is SetLineupPage)
                {
                    ((SetLineupPageViewModel)(appShell.CurrentPage).BindingContext).restartTimerFunctions();
                }

                if (appShell.CurrentPage is ScoreboardChopPage)
                {
                    ((ScoreboardChopPageViewModel)(appShell.CurrentPage).BindingContext).restartTimerFunctions();
                }

                if (appShell.CurrentPage is ScoreboardPage)
                {
                    ((ScoreboardPageViewModel)(appShell.CurrentPage).BindingContext).restartTimerFunctions();
                }

                if (appShell.CurrentPage is ScoreboardPlayerOnePage)
                {
                    ((ScoreboardPlayerOnePageViewModel)(appShell.CurrentPage).BindingContext).restartTimerFunctions();
                }

                if (appShell.CurrentPage is LobbyLeaguesPage)
                {
                    ((LobbyLeaguesPageViewModel)(appShell.CurrentPage).BindingContext).restartTimerFunctions();
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
