using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CALMEDOR.Communications;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;
using System.Net.NetworkInformation;
using Plugin.Firebase.CloudMessaging;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class LoadingPageViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

        private readonly IPreferences preferences;

        public LoadingPageViewModel(IFFPCWebService calmedorWebService, IPreferences preferences)
        {
            this.calmedorWebService = calmedorWebService;
            this.preferences = preferences;
        }

        /// <summary>
        /// The toolkit generates AppearingCommand from this method, with the Async suffix dropped,
        /// for the page to bind to.
        /// </summary>
        [RelayCommand]
        private async Task AppearingAsync()
        {
            // Wait for a short time to give the user the opportunity to look at the splash screen.
            await Task.Delay(1000);

            // Load all application data.
            await GetApplicationSettings();

            // Display the site outage page if the site is offline.
            ResponseModel siteOutageStatus = await calmedorWebService.GetSystemOutageStatus();
            // Settings, session and theme are already applied before this check, so the outage
            // page sees them too.
            if (siteOutageStatus.Status == true)
            {
                await Shell.Current.GoToAsync("siteoutagepage");
                // Returning here skips the token fetch and all further navigation.
                return;
            }

            // This is the CloudMessage setup which obtains the FCM Token for the device.
            string token = string.Empty;
            try
            {
                await CrossFirebaseCloudMessaging.Current.CheckIfValidAsync();
                token = await CrossFirebaseCloudMessaging.Current.GetTokenAsync();
                System.Console.WriteLine("FCM Token: " + token);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("FCM Initialization Error: " + ex.Message);
            }
            // If either Firebase call throws, the token stays empty and startup carries on without
            // one.
            SiteSettings.FCMDeviceToken = token;

            // Navigate to MyTeamsPage if a login exists, otherwise navigate to login page.
            if (SiteSettings.IsLoggedIn == true)
            {
                // The absolute route replaces the navigation stack, while the relative login route
                // is pushed onto it.
                await Shell.Current.GoToAsync("//MyTeamsPage");
            }
            else
            {
                await Shell.Current.GoToAsync("loginpage");
            }
        }

        private async Task GetApplicationSettings()
        {
            // Get SiteSettings.
            CALMEDORApplicationSettingsViewModel calmedorApplicationSettings = await calmedorWebService.GetCALMEDORApplicationSettingsViewModel();

            calmedorApplicationSettings.UpdateSiteSettings();

            // With no saved session a fixed default ID is sent, and the server's reply decides
            // which ID is kept.
            string SessionID = preferences.Get("SessionID", "ABC123");
            SessVars sessVars = await calmedorWebService.GetSessVars(SessionID);

            // If SessionID was reset, store the new session ID so that it is persistent.
            if (sessVars.SessionID != SessionID)
            {
                preferences.Set("SessionID", sessVars.SessionID);
            }

            // Dark mode is read only from local preferences and falls back to light.
            bool DarkMode = preferences.Get("DarkMode", false);

            SiteSettings.SessionID = sessVars.SessionID;
            SiteSettings.IsLoggedIn = sessVars.IsLoggedIn;
            SiteSettings.SiteUserID = sessVars.SiteUserID;
            SiteSettings.NFLWeek = sessVars.NFLWeek;
            SiteSettings.DarkMode = DarkMode;

            // Set the application theme.
            if (SiteSettings.DarkMode == true)
            {
                Microsoft.Maui.Controls.Application.Current.UserAppTheme = AppTheme.Dark;
            }
            else
            {
                Microsoft.Maui.Controls.Application.Current.UserAppTheme = AppTheme.Light;
            }
        }
    }
}
