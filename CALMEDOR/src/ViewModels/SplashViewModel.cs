/*
 * Decides where the app starts. Appearing records network state, subscribes to connectivity
 * changes and checks for a system outage, routing to SiteOutagePage if there is one; otherwise it
 * reads the locally stored app settings and runs Launch. Launch needs a network connection: it
 * validates the stored session with the web API, adds or updates the local session record
 * depending on whether the settings store was empty, copies session values into static App fields,
 * and navigates to the teams page or the login page. Regaining Internet access reruns Launch.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CALMEDOR.ViewModels
{
    public class SplashViewModel : ViewModelBase
    {
        private AppSettings appSettings;
        /// <summary>
        /// Starts true and is set in Appearing from the record count; Launch reads it to choose
        /// between adding and updating the stored session, so Appearing must run first.
        /// </summary>
        private bool appSettingsEmpty = true;

        public string DebugInfo
        {
            get { return debugInfo; }
            set { SetProperty(ref debugInfo, value); }
        }

        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set { SetProperty(ref networkConnectionFound, value); }
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }

        private bool networkConnectionFound = true;
        private string debugInfo = "Marker A";

        public SplashViewModel()
        {
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
        }

        private async Task Appearing()
        {
            // Written to the field, not the property, so no change notification fires; Launch
            // returns early while this is false.
            networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            // check for outages
            var sysStatus = await CALMEDORWebAPIService.GetSystemOutageStatus();
            // A true Status means an outage: the app goes to the outage page and the session steps
            // below are skipped.
            if (sysStatus.Status)
            {
                var route = $"{nameof(SiteOutagePage)}";
                await Shell.Current.GoToAsync(route);
                return;
            }

            // read appsetting table and add a blank record if its empty
            var numRecsInAppSetting = await SessionService.GetNumRecsInAppSettings();
            appSettingsEmpty = numRecsInAppSetting == 0;

            // pull appsetting record
            appSettings = await SessionService.GetSessionInfo();
            // Set from the stored settings so a session id exists before validation; Launch
            // replaces it with the id the server returns.
            App.sessionID = appSettings.SessionID;

            // initialize the app
            await Launch();
        }

        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        private async Task Launch()
        {
            if (!networkConnectionFound)
                return;

            await Task.Delay(1000);

            // validate user's session vars
            var sessVars = await CALMEDORWebAPIService.GetSessVars(appSettings);

            // store or update user's session in Sqlite
            if (appSettingsEmpty)
            {
                await SessionService.AddSessionInfo(sessVars.SessionID);
            }
            else
            {
                await SessionService.UpdateSessionInfo(sessVars.SessionID);
                // Dark mode is applied only when a stored record already existed; a newly added
                // record leaves the current theme unchanged.
                App.darkMode = appSettings.DarkMode;
                DependencyService.Get<IChangeTheme>().EnableDarkTheme(appSettings.DarkMode);
            }
            App.sessionID = sessVars.SessionID;
            App.siteUserID = sessVars.SiteUserID;
            App.nflWeek = sessVars.NFLWeek;

            // route user to the appropriate page
            if (sessVars.IsLoggedIn == true)
            {
                // go to teams page
                var route = $"//{nameof(MyTeamsPage)}";
                try
                {
                    await Shell.Current.GoToAsync(route);
                }
                catch (Exception ex) { }
            }
            else
            {
                var route = $"{nameof(LoginPage)}";
                // go to login page
                try
                {
                    await Shell.Current.GoToAsync(route);
                }
                catch (Exception ex) { }
            };
        }

        private void Connectivity_ConnectivityChanged(System.Object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
                // Lets a splash screen that appeared offline carry on to the session check once
                // Internet access returns.
                Launch();
            }
            else
            {
                networkConnectionFound = false;
            }
        }
    }
}
