/*
 * Backs a menu page that shows the signed-in user's nickname, the app version and an optional
 * admin entry, and offers legal pages, a theme toggle and logout. On appearing it reads the
 * current network state, subscribes to connectivity changes, sets the version text and, when
 * online, loads the nickname and role list from the web API. The networkConnectionFound flag gates
 * the API reads, logout and the admin route, so none of them run while offline. The static App
 * fields sessionID, darkMode and appVersion are shared state that this view model reads, and it
 * writes darkMode.
 */
using System;
using System.Threading.Tasks;
using CALMEDOR.Components;
using CALMEDOR.Services;
using CALMEDOR.Shared.GoogleAnalyticsHelper;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using Humanizer;
using MvvmHelpers.Commands;
using Plugin.GoogleAnalytics;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class MoreMenuViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts true so the page shows the connected state until Appearing reads the real network
        /// access.
        /// </summary>
        private bool networkConnectionFound = true;
        private string userDisplayName;
        private string accountBalance;
        private string appVersionInfo;
        private bool showAdminMenuItem;
        private bool currentDarkModeSetting;

        public string UserDisplayName
        {
            get { return userDisplayName; }
            set { SetProperty(ref userDisplayName, value); }
        }

        public string AccountBalance
        {
            get { return accountBalance; }
            set { SetProperty(ref accountBalance, value); }
        }

        public bool ShowAdminMenuItem
        {
            get { return showAdminMenuItem; }
            set { SetProperty(ref showAdminMenuItem, value); }
        }

        public bool CurrentDarkModeSetting
        {
            get { return currentDarkModeSetting; }
            set { SetProperty(ref currentDarkModeSetting, value); }
        }

        public string AppVersionInfo
        {
            get { return appVersionInfo; }
            set { SetProperty(ref appVersionInfo, value); }
        }

        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound has no field of its own, so its change must be raised
                // here or bindings to it would keep the old value.
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }

        /// <summary>
        /// Always the inverse of the same field, so it is only correct for bindings while every
        /// write goes through the NetworkConnectionFound setter.
        /// </summary>
        public bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand ShowTermsCommand { get; }
        public AsyncCommand ShowPrivacyCommand { get; }
        public AsyncCommand ShowResponsiblePlayCommand { get; }
        public AsyncCommand LogoutCommand { get; }
        public AsyncCommand AdminCommand { get; }
        public AsyncCommand ChangeLightDarkModeCommand { get; }

        public MoreMenuViewModel()
        {
            Title = "More Menu";
            PageAppearingCommand = new AsyncCommand(Appearing);
            ShowTermsCommand = new AsyncCommand(ShowTerms);
            ShowPrivacyCommand = new AsyncCommand(ShowPrivacy);
            ShowResponsiblePlayCommand = new AsyncCommand(ShowResponsiblePlay);
            LogoutCommand = new AsyncCommand(Logout);
            AdminCommand = new AsyncCommand(OpenAdminMenu);
            ChangeLightDarkModeCommand = new AsyncCommand(ChangeLightDarkMode);
            // Seeds the toggle from the app-wide flag so the switch matches the theme already
            // applied when the page is built.
            CurrentDarkModeSetting = App.darkMode;
        }

        async Task Appearing()
        {
            // Uses the setter, so NetworkConnectionNotFound bindings are notified too.
            NetworkConnectionFound = (Connectivity.NetworkAccess == NetworkAccess.Internet);
            // Disappearing removes this same handler, so the handler does not outlive the page.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            // For example, a version that prints as 1.2 gives the label "v1.2".
            AppVersionInfo = "v" + App.appVersion.ToString();
            await Refresh();
        }

        async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// The setter is used, so the guards see the new state and bound views are notified.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }

        /// <summary>
        /// When offline it returns at once, so the nickname and admin flag keep whatever the last
        /// successful call set.
        /// </summary>
        async Task Refresh()
        {
            if (!networkConnectionFound)
                return;
            var sessVars = await CALMEDORWebAPIService.GetSessVars(App.sessionID);
            UserDisplayName = sessVars.UserNickname;
            var userRoles = await CALMEDORWebAPIService.GetMembershipRolesForUser(App.sessionID);
            foreach (MembershipRole mr in userRoles)
            {
                // Lowercasing makes the match case-insensitive, so "ManualDraftAdmin" also turns
                // the item on; any one match among several roles is enough, and nothing here sets
                // it back to false.
                if (mr.RoleName.ToLower() == "manualdraftadmin")
                {
                    ShowAdminMenuItem = true;
                }
            }
        }

        async Task Close()
        {
        }

        async Task ShowTerms()
        {
            // Each of the three legal-page commands pushes the same kind of popup with a fixed
            // title, animated, then awaits PopupClosedTask, so the command does not complete until
            // the user dismisses the popup.
            string url = @"https://portal.example/cms/public/trust/terms-and-conditions/?device=mobile";
            var modalPage = new BrowserWrapperPopup("CALMEDOR", url, 1);
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(modalPage, true);
            await modalPage.PopupClosedTask;
        }

        async Task ShowPrivacy()
        {
            string url = @"https://portal.example/cms/public/trust/privacy-policy/?device=mobile";
            var modalPage = new BrowserWrapperPopup("CALMEDOR", url, 1);
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(modalPage, true);
            await modalPage.PopupClosedTask;
        }

        async Task ShowResponsiblePlay()
        {
            string url = @"https://portal.example/cms/public/trust/responsible-play/?device=mobile";
            var modalPage = new BrowserWrapperPopup("CALMEDOR", url, 1);
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(modalPage, true);
            await modalPage.PopupClosedTask;
        }

        async Task ChangeLightDarkMode()
        {
            // The branch is chosen from the global App.darkMode: the theme is applied through the
            // platform service first, then the global flag is flipped, then the choice is
            // persisted.
            if (App.darkMode)
            {
                DependencyService.Get<IChangeTheme>().EnableDarkTheme(false);
                App.darkMode = false;
                await SessionService.UpdateDarkModeSetting(false);
            }
            else
            {
                DependencyService.Get<IChangeTheme>().EnableDarkTheme(true);
                App.darkMode = true;
                await SessionService.UpdateDarkModeSetting(true);
            }
        }

        async Task Logout()
        {
            // When offline, logout does nothing and the user stays on the page with no message.
            if (!networkConnectionFound)
                return;
            var logoutOutput = await CALMEDORWebAPIService.Logout(new LogoutInputModel(App.sessionID));
            if (logoutOutput.Status)
            {
                string backRoute = "//SplashPage";
                // A route starting with "//" is absolute in Shell, so the navigation stack is
                // replaced by the splash page rather than pushed on top of this menu.
                await Shell.Current.GoToAsync(backRoute);
            }
        }

        async Task OpenAdminMenu()
        {
            if (!networkConnectionFound)
                return;
            string backRoute = "AdminMenuPage";
            // A relative route pushes the admin page onto the current stack, so going back returns
            // to this menu.
            await Shell.Current.GoToAsync(backRoute);
        }
    }
}
