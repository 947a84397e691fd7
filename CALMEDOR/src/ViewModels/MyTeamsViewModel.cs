/*
 * Runs the team list screen. Each time the page appears it checks for a site outage, copies
 * session values into App-wide fields, then calls Refresh. Refresh fetches the teams model from
 * the web API, reapplies the saved league filters into FilteredTeams, and shows or collapses the
 * alert panels. After that, a five-second timer merges live draft and chat status into the visible
 * teams until the page disappears. MyTeamsViewModelModel, assigned by Refresh, is the shared state
 * that the carousel, filter, payment and popup handlers read, so those handlers expect a refresh
 * to have completed. A pending launch notification can send the user straight to a chat, draft
 * room, trades page or contest lobby instead of finishing the refresh.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModelModels;
using CALMEDOR.Views;
using Humanizer;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Plugin.GoogleAnalytics;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Panel visibility flags and their row heights are always set together, so a hidden panel also
    /// collapses to zero height in the layout.
    /// </summary>
    public class MyTeamsViewModel : ViewModelBase
    {
        #region Fields and Properties

        private string token = string.Empty;
        /// <summary>
        /// True while Refresh is running and reset in its finally block.
        /// ShowUsersDynastyTeamsForRenewal on every platform, and TeamTapped on Android only, show
        /// a toast and refuse to navigate while it is set.
        /// </summary>
        public bool loadingPage = false;
        
        private string accountBalance;
        /// <summary>
        /// Holds formatted text, not a number: Appearing sets the "0.00" placeholder and Refresh
        /// replaces it with whole-number N0 text.
        /// </summary>
        public string AccountBalance
        {
            get { return accountBalance; }
            set { SetProperty(ref accountBalance, value); }
        }

        private string nflWeek;
        /// <summary>
        /// Display text built by Refresh as "Week " plus the model's week number, e.g. "Week 5".
        /// </summary>
        public string NFLWeek
        {
            get { return nflWeek; }
            set { SetProperty(ref nflWeek, value); }
        }

        private string dynastyRenewalMessage;
        public string DynastyRenewalMesage
        {
            get { return dynastyRenewalMessage; }
            set { SetProperty(ref dynastyRenewalMessage, value); }
        }

        private string incompletePurchasesMessage;
        public string IncompletePurchasesMessage
        {
            get { return incompletePurchasesMessage; }
            set { SetProperty(ref incompletePurchasesMessage, value); }
        }

        private string dynastyTeamForSaleMessage;
        public string DynastyTeamForSaleMessage
        {
            get { return dynastyTeamForSaleMessage; }
            set { SetProperty(ref dynastyTeamForSaleMessage, value); }
        }

        private bool showByeWeekPlayersWarning;
        public bool ShowByeWeekPlayersWarning
        {
            get { return showByeWeekPlayersWarning; }
            set { SetProperty(ref showByeWeekPlayersWarning, value); }
        }

        private bool showPendingWithdrawalRequestsPanel;
        public bool ShowPendingWithdrawalRequestsPanel
        {
            get { return showPendingWithdrawalRequestsPanel; }
            set { SetProperty(ref showPendingWithdrawalRequestsPanel, value); }
        }

        private bool showUserHasUnclaimedPrizesPanel;
        public bool ShowUserHasUnclaimedPrizesPanel
        {
            get { return showUserHasUnclaimedPrizesPanel; }
            set { SetProperty(ref showUserHasUnclaimedPrizesPanel, value); }
        }

        private bool showUserHasDynastyTeamsForRenewalPanel;
        public bool ShowUserHasDynastyTeamsForRenewalPanel
        {
            get { return showUserHasDynastyTeamsForRenewalPanel; }
            set { SetProperty(ref showUserHasDynastyTeamsForRenewalPanel, value); }
        }

        private bool showDynastyTeamForSalePanel;
        public bool ShowDynastyTeamForSalePanel
        {
            get { return showDynastyTeamForSalePanel; }
            set { SetProperty(ref showDynastyTeamForSalePanel, value); }
        }

        private bool showIncompletePurchasesPanel;
        public bool ShowIncompletePurchasesPanel
        {
            get { return showIncompletePurchasesPanel; }
            set { SetProperty(ref showIncompletePurchasesPanel, value); }
        }

        private bool showUserHasNonIRPlayersOnIRPanel;
        public bool ShowUserHasNonIRPlayersOnIRPanel
        {
            get { return showUserHasNonIRPlayersOnIRPanel; }
            set { SetProperty(ref showUserHasNonIRPlayersOnIRPanel, value); }
        }

        /// <summary>
        /// Row heights for the alert panels, each 0 while its panel is hidden. Refresh sets the
        /// visible sizes: withdrawals 20 plus 30 per request, incomplete purchases 70, and the
        /// prize, renewal and NonIRPlayersOnIR panels 50.
        /// </summary>
        private int pendingWithdrawalRequestsPanelRowHeight;
        public int PendingWithdrawalRequestsPanelRowHeight
        {
            get { return pendingWithdrawalRequestsPanelRowHeight; }
            set { SetProperty(ref pendingWithdrawalRequestsPanelRowHeight, value); }
        }
        private int userHasUnclaimedPrizesPanelRowHeight;
        public int UserHasUnclaimedPrizesPanelRowHeight
        {
            get { return userHasUnclaimedPrizesPanelRowHeight; }
            set { SetProperty(ref userHasUnclaimedPrizesPanelRowHeight, value); }
        }
        private int userHasDynastyTeamsForRenewalRowHeight;
        public int UserHasDynastyTeamsForRenewalRowHeight
        {
            get { return userHasDynastyTeamsForRenewalRowHeight; }
            set { SetProperty(ref userHasDynastyTeamsForRenewalRowHeight, value); }
        }
        private int dynastyTeamForSaleRowHeight;
        public int DynastyTeamForSaleRowHeight
        {
            get { return dynastyTeamForSaleRowHeight; }
            set { SetProperty(ref dynastyTeamForSaleRowHeight, value); }
        }
        private int incompletePurchasesRowHeight;
        public int IncompletePurchasesRowHeight
        {
            get { return incompletePurchasesRowHeight; }
            set { SetProperty(ref incompletePurchasesRowHeight, value); }
        }

        private int nonIRPlayersOnIRWarningRowHeight;
        public int NonIRPlayersOnIRWarningRowHeight
        {
            get { return nonIRPlayersOnIRWarningRowHeight; }
            set { SetProperty(ref nonIRPlayersOnIRWarningRowHeight, value); }
        }

        /// <summary>
        /// Carousel height is 100 when banners are shown and 0 when collapsed. It is set on the
        /// first appearance and by HideCarouselBanner.
        /// </summary>
        private int carouselSectionHeight;
        public int CarouselSectionHeight
        {
            get { return carouselSectionHeight; }
            set { SetProperty(ref carouselSectionHeight, value); }
        }

        /// <summary>
        /// Position dots get 20 only when two or more banners are shown with DisplayCarousel set.
        /// Otherwise the height is 0.
        /// </summary>
        private int carouselPositionIndicatorHeight;
        public int CarouselPositionIndicatorHeight
        {
            get { return carouselPositionIndicatorHeight; }
            set { SetProperty(ref carouselPositionIndicatorHeight, value); }
        }
        /// <summary>
        /// Stays true until an appearance finishes without an exception. Banner ads are fetched
        /// only while it is true, so a failed first load tries the banners again on the next
        /// appearance.
        /// </summary>
        public bool firstLoad = true;
        private bool loopBannerCarousel;
        /// <summary>
        /// Looping is turned on only when the server returns at least two banners.
        /// </summary>
        public bool LoopBannerCarousel
        {
            get { return loopBannerCarousel; }
            set { SetProperty(ref loopBannerCarousel, value); }
        }

        private bool userHasAvailableCredits;
        public bool UserHasAvailableCredits
        {
            get { return userHasAvailableCredits; }
            set { SetProperty(ref userHasAvailableCredits, value); }
        }

        /// <summary>
        /// Starts true. Appearing and the ConnectivityChanged handler overwrite the backing field,
        /// and Refresh and most navigation commands return immediately while it is false.
        /// </summary>
        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set { SetProperty(ref networkConnectionFound, value); }
        }

        /// <summary>
        /// Wrapper around the last GetMyTeamsVM response, replaced on every refresh and null until
        /// the first Refresh reaches that point. Filters, teams, withdrawals, incomplete purchases,
        /// carousel display and the IR data are all read from it.
        /// </summary>
        private MyTeamsVMModel MyTeamsViewModelModel;

        /// <summary>
        /// Teams left after getFilteredTeams applies the saved filters. ReplaceRange swaps its
        /// contents in one step, and the polling timer updates its items in place.
        /// </summary>
        public ObservableRangeCollection<MyTeamsVMModelTeam> FilteredTeams { get; set; }
        public List<MyTeamsVMModelTeam> filteredMyTeams;

        public ObservableRangeCollection<WithdrawalRequest> UsersWithdrawals { get; set; }

        public List<WithdrawalRequest> usersWithdrawals;

        public ObservableRangeCollection<MobileBannerAd> BannerItems { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand AddFundsCommand { get; }
        public AsyncCommand WithdrawalFundsCommand { get; }
        public AsyncCommand JoinLeagueCommand { get; }
        public AsyncCommand<object> TeamTappedCommand { get; }
        public AsyncCommand ShowMyTeamsFiltersCommand { get; }
        public AsyncCommand ShowUsersUnclaimedPrizesCommand { get; }
        public AsyncCommand ShowUserProfileCommand { get; set; }
        public AsyncCommand ShowUsersDynastyTeamsForRenewalCommand { get; }
        public AsyncCommand ShowUsersDynastyTeamsForSaleCommand { get; }
        public AsyncCommand<Int32> ResendWithdrawalRequestConfirmationEmailCommand { get; }
        public AsyncCommand<Int32> ShowWithdrawalRequestStatusInfoCommand { get; }
        public AsyncCommand<IncompletePurchase> PayRemainingBalanceForIncompletePurchaseCommand { get; }
        public AsyncCommand ShowUsersIncompletePurchasesCommand { get; }
        public AsyncCommand<MobileBannerAd> CarouselBannerItemActionCommand { get; }
        public AsyncCommand HideCarouselBannerCommand { get; }
        public AsyncCommand ShowUsersAvailableCreditsCommand { get; }

        public AsyncCommand TestButtonOneCommand { get; }

        public AsyncCommand ShowNonIRPlayersOnIRCommand { get; }

        /// <summary>
        /// keepRunningTimerFunctions tells the five-second timer whether to keep ticking.
        /// timerFunctionsStopped records that no timer is active, so setupTimerFunctions never runs
        /// two at once.
        /// </summary>
        private bool keepRunningTimerFunctions = true;
        private bool timerFunctionsStopped = true;

        #endregion

        #region Constructor
        /// <summary>
        /// The three collections are created once here and later cleared or replaced in place, so
        /// bound views keep the same instances for the page's lifetime.
        /// </summary>
        public MyTeamsViewModel()
        {
            Title = "My Teams";

            FilteredTeams = new ObservableRangeCollection<MyTeamsVMModelTeam>();
            UsersWithdrawals = new ObservableRangeCollection<WithdrawalRequest>();
            BannerItems = new ObservableRangeCollection<MobileBannerAd>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            RefreshCommand = new AsyncCommand(Refresh);
            AddFundsCommand = new AsyncCommand(AddFunds);
            WithdrawalFundsCommand = new AsyncCommand(WithdrawalFunds);
            TeamTappedCommand = new AsyncCommand<object>(TeamTapped);
            ShowMyTeamsFiltersCommand = new AsyncCommand(ShowMyTeamsFilters);
            ShowUsersUnclaimedPrizesCommand = new AsyncCommand(ShowUsersUnclaimedPrizes);
            ShowUserProfileCommand = new AsyncCommand(ShowUserProfile);
            ShowUsersDynastyTeamsForRenewalCommand = new AsyncCommand(ShowUsersDynastyTeamsForRenewal);
            ShowUsersDynastyTeamsForSaleCommand = new AsyncCommand(ShowUsersDynastyTeamsForSale);
            ResendWithdrawalRequestConfirmationEmailCommand = new AsyncCommand<int>(ResendWithdrawalRequestConfirmationEmail);
            ShowWithdrawalRequestStatusInfoCommand = new AsyncCommand<int>(ShowWithdrawalRequestStatusInfo);
            PayRemainingBalanceForIncompletePurchaseCommand = new AsyncCommand<IncompletePurchase>(PayRemainingBalanceForIncompletePurchase);
            ShowUsersIncompletePurchasesCommand = new AsyncCommand(ShowUsersIncompletePurchases);
            CarouselBannerItemActionCommand = new AsyncCommand<MobileBannerAd>(CarouselBannerItemAction);
            HideCarouselBannerCommand = new AsyncCommand(HideCarouselBanner);
            ShowUsersAvailableCreditsCommand = new AsyncCommand(ShowUsersAvailableCredits);
            ShowNonIRPlayersOnIRCommand = new AsyncCommand(ShowNonIRPlayersOnIR);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs on each page appearance. The outage check comes first so nothing else loads while
        /// the site is down, and session values are copied into App fields before Refresh so later
        /// calls see the current week and user.
        /// </summary>
        private async Task Appearing()
        {
            try
            {
                // Records the current connection state and subscribes to changes. Disappearing
                // unsubscribes, so appearances paired with a disappearance never stack handlers.
                networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
                // Re-arms the timer flag. If the page reappears within five seconds of
                // disappearing, the old timer sees true on its next tick and keeps going.
                // setupTimerFunctions does not start a second one, because timerFunctionsStopped
                // is still false.
                keepRunningTimerFunctions = true;

                //check if app/site is in outage; if so, display outage page
                var outageStatus = await CALMEDORWebAPIService.GetSystemOutageStatus();
                // An outage ends the appearance right after navigating, before the balance,
                // session values, refresh or timer are touched.
                if (outageStatus.Status)
                {
                    string navAddress = "SiteOutagePage";
                    await Shell.Current.GoToAsync(navAddress);

                    return;
                }

                AccountBalance = "0.00";

                #region Get SiteApplication Settings and SessVars

                var calmedorAppSettings = await CALMEDORWebAPIService.GetCALMEDORApplicationSettingsViewModel();
                calmedorAppSettings.UpdateSiteSettings();

                // Session values are fetched with the app's session ID and written to App fields
                // that later calls use, such as App.siteUserID in the commissioner message check
                // inside Refresh.
                var sv = await CALMEDORWebAPIService.GetSessVars(App.sessionID);
                App.nflWeek = sv.NFLWeek;
                App.siteUserID = sv.SiteUserID;

                #endregion

                #region Check if TwoFactorConfirmation form is required

                ResponseModel rm = new ResponseModel();
                rm.Status = false;

                bool siteCookieFound = true;

                if (rm.Status && siteCookieFound == false)
                {
                    string navAddress = "TwoFactorPage";
                    await Shell.Current.GoToAsync(navAddress);
                }

                #endregion
                else
                {
                    // Refresh has to finish before the carousel block below, which reads
                    // MyTeamsViewModelModel.DisplayCarousel from the model it assigns.
                    await Refresh();

                    // The polling timer starts only after the first team list is in FilteredTeams,
                    // since each tick matches server status against that collection.
                    setupTimerFunctions();

                    // The zoom warning toast repeats on every appearance while App.showZoomAlert
                    // stays true.
                    if (App.showZoomAlert)
                    {
                        string msg = "It appears you are in zoom mode. This app is not optimized for zoom viewing and some screens may not display all content while zoomed.";
                        Xamarin.Forms.DependencyService.Get<IMessage>().LongAlert(msg);
                    }

                    string devVersion = DeviceInfo.VersionString;
                    DevicePlatform plat = DeviceInfo.Platform;
                    // The server decides whether to ask for a store review, given the session, app
                    // version, platform name and OS version. Only ResultCode 1 triggers the review
                    // request.
                    ResponseModel reviewResp = await CALMEDORWebAPIService.PromptUserForAppReview(new PromptUserForAppReviewInputModel(App.sessionID, App.appVersion, plat.ToString(), devVersion));
                    if (reviewResp.ResultCode == 1)
                    {
                        await Plugin.StoreReview.CrossStoreReview.Current.RequestReview(false);
                    }

                    // Banners load only while firstLoad is true. With 0 items, both heights
                    // collapse. With 1 item, the carousel is 100 high with no dots and no looping.
                    // With 3 items, it loops with 20-high dots. In both shown cases the heights
                    // apply only if DisplayCarousel is set.
                    if (firstLoad)
                    {
                        var bannerItems = await CALMEDORWebAPIService.GetMobileBannerAdsForCarousel(new MobileBannerAdsInputModel(1));

                        if (bannerItems.Count() == 0)
                        {
                            LoopBannerCarousel = false;
                            CarouselSectionHeight = 0;
                            CarouselPositionIndicatorHeight = 0;
                        }
                        else if (bannerItems.Count() == 1)
                        {
                            LoopBannerCarousel = false;
                            CarouselSectionHeight = MyTeamsViewModelModel.DisplayCarousel ? 100 : 0;
                            CarouselPositionIndicatorHeight = 0;
                            BannerItems.Clear();
                            BannerItems.AddRange(bannerItems);
                        }
                        else
                        {
                            LoopBannerCarousel = true;
                            CarouselSectionHeight = MyTeamsViewModelModel.DisplayCarousel ? 100 : 0;
                            CarouselPositionIndicatorHeight = MyTeamsViewModelModel.DisplayCarousel ? 20 : 0;
                            BannerItems.Clear();
                            BannerItems.AddRange(bannerItems);
                        }
                    }
                }

                // The page view is sent only when the sequence gets here without an exception and
                // without the outage redirect.
                GoogleAnalytics.Current.Tracker.SendView("Mobile - MyTeams");

                firstLoad = false;
            }
            catch (Exception ex)
            {
                // Any failure above is logged rather than shown to the user, and firstLoad stays
                // true so the banners are fetched again next time.
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("MyTeams", "Appearing", string.Empty, string.Empty, ex.Message));
            }
        }

        /// <summary>
        /// Stops the polling timer at its next tick rather than at once, clears the busy flag and
        /// removes the connectivity handler added by Appearing.
        /// </summary>
        private async Task Disappearing()
        {
            keepRunningTimerFunctions = false;
            base.IsBusy = false;
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Writes the backing field directly, so Refresh and the navigation commands pick up the
        /// new state on their next call.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
            }
            else
            {
                networkConnectionFound = false;
            }
        }

        /// <summary>
        /// Reloads from the server in a fixed order: teams model, launch notification redirect,
        /// filtered teams and withdrawals, version and commissioner alerts, then panel sizes, the
        /// targeted popup and the activity tab icon. Returns silently when offline.
        /// </summary>
        private async Task Refresh()
        {
            if (!networkConnectionFound) { return; }

            // The outer try/finally clears loadingPage even if the logging call in the inner catch
            // throws.
            try
            {
                try
                {
                    loadingPage = true;

                    // Device tokens travel with the request. The FCM token is always set. The
                    // device token field gets the APNs token when one exists; otherwise the
                    // Android field gets the FCM token.
                    var inputModel = new MyTeamsInputModel(App.sessionID);
                    inputModel.DeviceType = App.deviceType;
                    inputModel.FCMDeviceToken = App.fcmDeviceToken;
                    if (!String.IsNullOrEmpty(App.apnsDeviceToken))
                    {
                        inputModel.DeviceToken = App.apnsDeviceToken.ToString();
                    }
                    else if (!String.IsNullOrEmpty(App.fcmDeviceToken))
                    {
                        inputModel.AndroidDeviceToken = App.fcmDeviceToken.ToString();
                    }

                    MyTeamsViewModelForMobile myTeamsModel = await CALMEDORWebAPIService.GetMyTeamsVM(inputModel);
                    MyTeamsViewModelModel = new MyTeamsVMModel(myTeamsModel);


                    // N0 rounds to a whole number with group separators, e.g. 1234.56 becomes
                    // "1,235" under an en-US culture.
                    AccountBalance = MyTeamsViewModelModel.AccountBalance.ToString("N0");
                    NFLWeek = "Week " + MyTeamsViewModelModel.NFLWeek.ToString();

                    UserHasAvailableCredits = myTeamsModel.UserHasAvailableCredits;

                    // A notification that launched the app is handled once: the ID is zeroed
                    // before dispatch so later refreshes never repeat the redirect. The chat,
                    // draft and trade cases look up the team by LeagueID among all teams, not only
                    // the filtered ones. They return early, skipping the filtering, panels and
                    // alerts below.
                    if (App.launchNotificationID != 0)
                    {
                        var notification = await CALMEDORWebAPIService.GetMobileNotification(new NotificationInputModel(App.sessionID, App.launchNotificationID));

                        App.launchNotificationID = 0;

                        if (notification != null)
                        {
                            switch (notification.LaunchCategory)
                            {
                                case NotificationTypeLaunchCategory.TeamChat:
                                    MyTeamsVMModelTeam teamForChat = MyTeamsViewModelModel.Teams.Find(t => t.LeagueID == notification.LeagueID);
                                    await GoToChatChannelFromNotification(notification, teamForChat);
                                    return;
                                case NotificationTypeLaunchCategory.DraftRoom:
                                    MyTeamsVMModelTeam teamForDraft = MyTeamsViewModelModel.Teams.Find(t => t.LeagueID == notification.LeagueID);
                                    await GoToDraftRoomDoorFromNotification(teamForDraft);
                                    return;
                                case NotificationTypeLaunchCategory.Trades:
                                    MyTeamsVMModelTeam teamForTrade = MyTeamsViewModelModel.Teams.Find(t => t.LeagueID == notification.LeagueID);
                                    await GoToTradesLandingFromNotification(teamForTrade);
                                    return;
                                case NotificationTypeLaunchCategory.Custom:
                                    await RedirectFromCustomNotification(notification);
                                    return;
                                // Other launch categories fall through, and the normal refresh
                                // continues.
                                default:
                                    break;
                            }
                        }
                    }

                    // Rebuilds FilteredTeams from the new model's teams using the filters stored
                    // in that same model.
                    getFilteredTeams();

                    UsersWithdrawals.Clear();
                    UsersWithdrawals.AddRange(MyTeamsViewModelModel.UsersWithdrawals);

                    // The busy flag is cleared once the list and withdrawals are in place, before
                    // the remaining alert and panel calls.
                    base.IsBusy = false;

                    // The version alert appears on every refresh while the server reports a newer
                    // app version than App.appVersion. The message text differs on iOS.
                    if (myTeamsModel.XamarinAppVersion > App.appVersion)
                    {
                        var msg = String.Format("A new version of the app, v{0}, is available for download at https://mobile-downloads.example/AndroidApp.aspx", myTeamsModel.XamarinAppVersion);

                        if(DeviceInfo.Platform == DevicePlatform.iOS)
                        {
                            msg = String.Format("A new version of the app, v{0}, is available from the App Store.", myTeamsModel.XamarinAppVersion);
                        }

                        await Application.Current.MainPage.DisplayAlert("There is a new version of the CALMEDOR mobile app available.", msg, "OK");
                    }

                    string commishMsg = await CALMEDORWebAPIService.GetAdminMsg(inputModel);

                    // A commissioner message is shown only when it is non-empty and
                    // CommishMessageInteract returns true for it with the current user and league.
                    if (commishMsg != string.Empty)
                    {
                        bool answer = await CALMEDORWebAPIService.CommishMessageInteract(new MessageInteractInputModel(App.siteUserID, App.leagueID, commishMsg, 2));

                        if (answer)
                        {
                            await Application.Current.MainPage.DisplayAlert("Commissioner Message", commishMsg, "OK");
                        }
                    }

                    // Example: 3 pending withdrawals give a panel height of 20 + 3 × 30 = 110,
                    // while none hides the panel with height 0.
                    if (UsersWithdrawals.Count == 0)
                    {
                        ShowPendingWithdrawalRequestsPanel = false;
                        PendingWithdrawalRequestsPanelRowHeight = 0;
                    }
                    else
                    {
                        ShowPendingWithdrawalRequestsPanel = true;
                        var pendingWithdrawalRequestsPanelRowHeight = 20 + (UsersWithdrawals.Count * 30);
                        PendingWithdrawalRequestsPanelRowHeight = pendingWithdrawalRequestsPanelRowHeight;
                    }

                    // A fixed 70-high panel shows the count of purchases that still owe money. Two
                    // such purchases produce the message with "2" wrapped in bold markup.
                    if(MyTeamsViewModelModel.IncompletePurchases.Count == 0)
                    {
                        ShowIncompletePurchasesPanel = false;
                        IncompletePurchasesRowHeight = 0;
                    }
                    else
                    {
                        ShowIncompletePurchasesPanel = true;
                        int incompletePurchasesRowHeight = 70;
                        IncompletePurchasesRowHeight = incompletePurchasesRowHeight;
                        IncompletePurchasesMessage = String.Format("You have <b>{0}</b> purchases with a remaining balance to be paid.", MyTeamsViewModelModel.IncompletePurchases.Count);
                    }

                    // Unclaimed prizes and dynasty renewals each need a separate server call. A
                    // true Status shows a 50-high panel and false collapses it to 0.
                    ResponseModel resourceDisplayPopup = await CALMEDORWebAPIService.CheckIfUserHasUnclaimedPrizes(new SessVarsInputModel(App.sessionID));
                    ShowUserHasUnclaimedPrizesPanel = resourceDisplayPopup.Status;
                    UserHasUnclaimedPrizesPanelRowHeight = resourceDisplayPopup.Status == true ? 50 : 0;

                    ResponseModel dynastyRenewalResponse = await CALMEDORWebAPIService.GetDynastyTeamRenewalStatusVM(new DynastyRenewalsInputModel(App.sessionID));
                    ShowUserHasDynastyTeamsForRenewalPanel = dynastyRenewalResponse.Status;
                    UserHasDynastyTeamsForRenewalRowHeight = dynastyRenewalResponse.Status == true ? 50 : 0;
                    // The renewal message is set even while its panel is hidden. The response's
                    // ResultCode fills the placeholder.
                    DynastyRenewalMesage = String.Format("You can now secure your Dynasty league teams for {0}.", dynastyRenewalResponse.ResultCode);

                    // The NonIRPlayersOnIR panel follows the model's flag, and the data for its
                    // popup is kept in the same model for ShowNonIRPlayersOnIR.
                    ShowUserHasNonIRPlayersOnIRPanel = MyTeamsViewModelModel.NonEligiblePlayersOnIR;
                    NonIRPlayersOnIRWarningRowHeight = MyTeamsViewModelModel.NonEligiblePlayersOnIR ? 50 : 0;

                    DynastyTeamForSaleRowHeight = 0;

                    #region targeted mobile popup block

                    // The targeted popup receives the popup and campaign data straight from the
                    // response through its own view model. It is pushed on every refresh that
                    // reports one.
                    if (myTeamsModel.PresentTargetedMobilePopup)
                    {
                        TargetedMobilePopup modalPage = new TargetedMobilePopup();
                        TargetedMobilePopupViewModel vm = new TargetedMobilePopupViewModel();

                        vm.MobilePopupToDisplay = myTeamsModel.MobilePopupToDisplay;
                        vm.TargetedMobilePopupCampaignsForUser = myTeamsModel.TargetedMobilePopupCampaignsForUser;

                        modalPage.BindingContext = vm;

                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(modalPage, true);
                    }

                    #endregion

                    // Applies only when the tab bar has exactly four items. The third tab switches
                    // to the active icon while the newest activity feed event ID for the user is
                    // above the last one viewed, e.g. 120 against 118, and reverts otherwise.
                    if (((ShellItem)AppShell.mytabbar).Items.Count == 4)
                    {
                        if (myTeamsModel.LatestActivityFeedEventIDForUser > App.latestActivityFeedEventIDViewed)
                            ((ShellItem)AppShell.mytabbar).Items[2].Icon = "icon_activity_active.png";
                        else
                            ((ShellItem)AppShell.mytabbar).Items[2].Icon = "icon_activity.png";
                    }
                }
                catch (System.Exception ex)
                {
                    await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("MyTeams", "Refresh", string.Empty, string.Empty, ex.Message));
                }
            }
            finally
            {
                loadingPage = false;
            }
        }


        /// <summary>
        /// Reloads from the server when the filters popup closes, because the filter state is read
        /// from the model that Refresh fetches.
        /// </summary>
        private async Task ShowMyTeamsFilters()
        {
            MyTeamsFiltersPopup modalPage = new MyTeamsFiltersPopup();

            modalPage.Disappearing += async (sender2, e) =>
            {
                await Refresh();
            };

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(modalPage, true);
        }


        private async Task ShowUsersUnclaimedPrizes()
        {
            if (!networkConnectionFound) { return; }

            string navAddress = "UserAwardPrizeSelectionPage";
            await Shell.Current.GoToAsync(navAddress);
        }

        /// <summary>
        /// Unlike the other navigation commands, this one also waits out a running Refresh and
        /// shows a short toast instead of navigating.
        /// </summary>
        private async Task ShowUsersDynastyTeamsForRenewal()
        {
            if (!networkConnectionFound) { return; }

            if(loadingPage)
            {
                Xamarin.Forms.DependencyService.Get<IMessage>().ShortAlert("Loading team info ... please wait");
                return;
            }

            string navAddress = "DynastyTeamsRenewalPage";
            await Shell.Current.GoToAsync(navAddress);
        }

        private async Task ShowUsersDynastyTeamsForSale()
        {
            if (!networkConnectionFound) { return; }

            string navAddress = "DynastyForSalePage";
            await Shell.Current.GoToAsync(navAddress);
        }

        private async Task ShowUserProfile()
        {
            if (!networkConnectionFound) { return; }

            string navAddress = "ProfilePage";
            await Shell.Current.GoToAsync(navAddress);
        }

        /// <summary>
        /// Fetches the withdrawal request by its account transaction ID and shows the
        /// server-supplied modal text in an alert.
        /// </summary>
        private async Task ShowWithdrawalRequestStatusInfo(int accountTranID)
        {
            var inputModel = new WithdrawalRequestInputModel(App.sessionID, accountTranID);
            var withdrawalRequest = await CALMEDORWebAPIService.GetWithdrawalRequest(inputModel);

            await Application.Current.MainPage.DisplayAlert("Withdrawal Request", withdrawalRequest.WithdrawalModalText, "OK");
        }

        /// <summary>
        /// Shows the server's message under a success or failure title, chosen by the response
        /// Status.
        /// </summary>
        private async Task ResendWithdrawalRequestConfirmationEmail(int accountTranID)
        {
            var inputModel = new WithdrawalRequestInputModel(App.sessionID, accountTranID);
            var responseModel = await CALMEDORWebAPIService.ResendWithdrawalRequestConfirmationEmail(inputModel);

            if (responseModel.Status)
            {
                await Application.Current.MainPage.DisplayAlert("Withdrawal Request Sent", responseModel.Message, "OK");
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Operation Failed", responseModel.Message, "OK");
            }
        }

        /// <summary>
        /// Payment is blocked only when the balance is below a nonzero remaining balance. For
        /// example, a balance of 10 against a remainder of 25 shows the alert with 25 formatted as
        /// currency, while a zero remainder always goes to the popup. When the popup's close task
        /// yields true, the page refreshes to reload the balance and panels.
        /// </summary>
        private async Task PayRemainingBalanceForIncompletePurchase(IncompletePurchase incompletePurchase)
        {
            if (incompletePurchase == null) { return; }

            if (MyTeamsViewModelModel.AccountBalance < incompletePurchase.RemainingBalance && incompletePurchase.RemainingBalance != 0)
            {
                string alertMsg = String.Format(@"You have insufficient funds in your account to pay the remaining balance of {0}. Click your account balance at the top right to top up your account.", incompletePurchase.RemainingBalance.ToString("C2"));
                await App.Current.MainPage.DisplayAlert("Insufficient Funds", alertMsg, "OK");
            }
            else
            {
                CompletePurchasePopup modalPage = new CompletePurchasePopup();
                CompletePurchasePopupViewModel vm = new CompletePurchasePopupViewModel();
                vm.PurchaseID = incompletePurchase.PurchaseID;
                modalPage.BindingContext = vm;
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(modalPage, true);

                if (await modalPage.PopupClosedTask)
                {
                    await Refresh();
                }
            }
        }

        private async Task ShowUsersIncompletePurchases()
        {
            if (!networkConnectionFound) { return; }

            string navAddress = "IncompletePurchasesPage";
            await Shell.Current.GoToAsync(navAddress);
        }

        /// <summary>
        /// Passes the IR data captured by the last Refresh. It is not fetched again here.
        /// </summary>
        private async Task ShowNonIRPlayersOnIR()
        {
            if (!networkConnectionFound) { return; }

            NonIRPlayersOnIRPopup modalPage = new NonIRPlayersOnIRPopup();
            NonIRPlayersOnIRPopupViewModel vm = new NonIRPlayersOnIRPopupViewModel();
            vm.NonEligiblePlayersOnIRVM = MyTeamsViewModelModel.NonEligiblePlayersOnIRVM;
            modalPage.BindingContext = vm;
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(modalPage, true);
        }

        /// <summary>
        /// Each local flag, when true, removes teams of that kind from the list. The defaults hide
        /// only teams in a completed weekly challenge, and filters missing from the model keep
        /// their default.
        /// </summary>
        private void getFilteredTeams()
        {
            List<MyTeamsVMModelTeam> filteredMyTeams = new List<MyTeamsVMModelTeam>();

            bool showStandardLeagues = false;
            bool showPremiumLeagues = false;
            bool showBestBallCashLeagues = false;
            bool showDynastyLeagues = false;
            bool showHighStakesLeagues = false;
            bool showTerminatorLeagues = false;
            bool showSuperBracketLeagues = false;
            bool showIncompleteDraftLeagues = false;
            bool showCompleteDraftLeagues = false;
            bool showWeeklyChallengeLeagues = true;
            bool showBestBallTournamentLeagues = false;
            bool showSFBestBallTournamentLeagues = false;
            bool showEmpireLeagues = false;
            bool showClassicOrVPGameLeagues = false;
            bool showPlayoffChallengeLeagues = false;
            bool showTeamShareLeagues = false;

            // For every filter except WeeklyChallenge, the flag is the inverse of FilterValue, so
            // a stored false hides that kind. For example, Standard with FilterValue false sets
            // showStandardLeagues true and drops every LeagueType.Standard team. WeeklyChallenge
            // uses FilterValue directly.
            foreach (var item in MyTeamsViewModelModel.Filters)
            {
                switch (item.MyTeamsLeagueFilterID)
                {
                    case (int)MyTeamsLeagueFilter.Standard:
                        showStandardLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.Premium:
                        showPremiumLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.BestBallCash:
                        showBestBallCashLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.Dynasty:
                        showDynastyLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.HighStakes:
                        showHighStakesLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.Terminator:
                        showTerminatorLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.SuperBracket:
                        showSuperBracketLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.IncompleteDraft:
                        showIncompleteDraftLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.CompleteDraft:
                        showCompleteDraftLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.WeeklyChallenge:
                        showWeeklyChallengeLeagues = item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.BestBallTournament:
                        showBestBallTournamentLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.SFBestBallTournament:
                        showSFBestBallTournamentLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.Empire:
                        showEmpireLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.ClassicOrVPGame:
                        showClassicOrVPGameLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.PlayoffChallenge:
                        showPlayoffChallengeLeagues = !item.FilterValue;
                        break;
                    case (int)MyTeamsLeagueFilter.TeamShare:
                        showTeamShareLeagues = !item.FilterValue;
                        break;
                    default:
                        break;
                }
            }

            // A team is kept only when no enabled flag matches it, so the hidden kinds add up as a
            // union. The kept teams keep their original order.
            foreach (var team in MyTeamsViewModelModel.Teams)
            {
                if (showStandardLeagues && team.CALMEDORLeagueTypeID == (int)LeagueType.Standard) { continue; }
                if (showPremiumLeagues && team.CALMEDORLeagueTypeID == (int)LeagueType.Premium) { continue; }
                if (showBestBallCashLeagues && team.BestBallCashLeague == true) { continue; }
                if (showDynastyLeagues && team.DynastyLeagueForFilters == true) { continue; }
                if (showHighStakesLeagues && team.HighStakesLeague == true) { continue; }
                if (showTerminatorLeagues && team.TerminatorLeague == true) { continue; }
                if (showSuperBracketLeagues && team.SuperBracketLeague == true) { continue; }
                if (showIncompleteDraftLeagues && team.DraftComplete == false) { continue; }
                if (showCompleteDraftLeagues && team.DraftComplete == true) { continue; }
                if (showWeeklyChallengeLeagues && team.CompletedWeeklyChallengeLeague == true) { continue; }
                if (showBestBallTournamentLeagues && team.BestBallTournamentLeague == true) { continue; }
                if (showSFBestBallTournamentLeagues && team.SFBestBallTournamentLeague == true) { continue; }
                if (showEmpireLeagues && team.EmpireLeague == true) { continue; }
                if (showClassicOrVPGameLeagues && team.ClassicOrVPCashLeague == true) { continue; }
                if (showPlayoffChallengeLeagues && team.PlayoffChallengeLeague == true) { continue; }
                if (showTeamShareLeagues && team.WeeklyChallengeLeague == true) { continue; }
                filteredMyTeams.Add(team);
            }

            FilteredTeams.ReplaceRange(filteredMyTeams);
        }

        /// <summary>
        /// Called from the timer without awaiting. Merges live per-team state into items already in
        /// FilteredTeams, matched on both LeagueID and UsersTeamID. Status for teams filtered out
        /// or not found is ignored. Exceptions are caught and logged here because an async void
        /// method gives its caller no task to observe them.
        /// </summary>
        private async void updateTeamsStatus()
        {
            try
            {
                var teamStatuses = await CALMEDORWebAPIService.GetTeamsStateSummaryVMForMobile(new MyTeamsInputModel(App.sessionID));

                foreach (var tssi in teamStatuses)
                {
                    MyTeamsVMModelTeam myTeam = FilteredTeams.FirstOrDefault((x) => x.LeagueID == tssi.LeagueID && x.UsersTeamID == tssi.TeamID);
                    if (myTeam != null)
                    {
                        myTeam.PicksUntilTurn = tssi.PicksUntilTurn;
                        myTeam.DraftCurrState = tssi.CurrentDraftState;
                        myTeam.AutoDraftStatus = tssi.AutoDraftStatus;
                        myTeam.UnreadChatMessages = tssi.UnreadChatMessages;
                        myTeam.ShowUnreadChatMessagesAlert = tssi.ShowUnreadChatMessagesAlert;
                    }
                }
            }
            catch (Exception ex)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("MyTeams", "updateTeamsStatus", string.Empty, string.Empty, ex.Message));
            }
        }

        /// <summary>
        /// Like most navigation commands here, does nothing while offline and shows no message.
        /// </summary>
        private async Task AddFunds()
        {
            if (!networkConnectionFound) { return; }

            string navAddress = "AddFundsPage";
            await Shell.Current.GoToAsync(navAddress);
        }

        private async Task WithdrawalFunds()
        {
            if (!networkConnectionFound) { return; }

            string navAddress = "WithdrawFundsPage";
            await Shell.Current.GoToAsync(navAddress);
        }

        private async Task JoinLeague()
        {
            if (!networkConnectionFound) { return; }
        }

        /// <summary>
        /// The loading guard applies only on Android. The selected team's IDs go into App-wide
        /// fields before navigation. A weekly challenge team takes precedence over a playoff
        /// challenge one. Other teams go to the lineup page once drafted, or otherwise to the draft
        /// entry page with their LTUID in the query.
        /// </summary>
        private async Task TeamTapped(object args)
        {
            if (!networkConnectionFound) { return; }

            if (Device.RuntimePlatform == Device.Android && loadingPage)
            {
                Xamarin.Forms.DependencyService.Get<IMessage>().ShortAlert("Loading team info ... please wait");
                return;
            }

            var team = args as MyTeamsVMModelTeam;
            if (team == null) { return; }

            App.leagueID = team.LeagueID;
            App.teamID = team.UsersTeamID;
            App.ltuid = team.LTUID;
            App.selectedLeague = team;

            if (team.WeeklyChallengeLeague)
            {
                string navAddress = "WeeklyGameSetLineupPage";
                await Shell.Current.GoToAsync(navAddress);
            }
            else if (team.PlayoffChallengeLeague)
            {
                string navAddress = "PlayoffChallengeSetLineupPage";
                await Shell.Current.GoToAsync(navAddress);
            }
            else
            {
                string navAddress = team.DraftComplete ? "SetLineupPage" : "DraftEntryPage?LTUID=" + team.LTUID;
                await Shell.Current.GoToAsync(navAddress);
            }
        }

        /// <summary>
        /// Starts a five-second repeating timer only when none is active. Each tick polls team
        /// status while keepRunningTimerFunctions is true. Once it is false, the tick marks the
        /// timer stopped and returns false, which ends Device.StartTimer's repetition and lets a
        /// later appearance start a fresh timer.
        /// </summary>
        private void setupTimerFunctions()
        {
            if (timerFunctionsStopped)
            {
                Device.StartTimer(TimeSpan.FromSeconds(5.00), () =>
                {

                    if (keepRunningTimerFunctions)
                    {
                        updateTeamsStatus();
                    }

                    if (!keepRunningTimerFunctions) { timerFunctionsStopped = true; }

                    return keepRunningTimerFunctions;
               });

                timerFunctionsStopped = false;
            }
        }

        public void OpenStoreReviewPage(string appId)
        {
            String locationUrl = String.Format(@"itms-apps://itunes.apple.com/app/id{0}?action=write-review", appId);
        }

        /// <summary>
        /// A playoff challenge join banner takes priority over ActionType. Otherwise, type 1 opens
        /// the contest lobby, type 2 navigates to the route in ActionParameter1, type 3 opens
        /// ActionParameter1 in a browser popup, and other values do nothing.
        /// </summary>
        private async Task CarouselBannerItemAction(MobileBannerAd bannerItem)
        {
            if (bannerItem.OpenPlayoffChallengeJoinPage)
            {
                App.CurrentPlayoffChallengeContestJoinSettings = new PlayoffChallengeContestJoinSettings(bannerItem.PlayoffChallengeLeagueID);
                string navAddress = "JoinPlayoffChallengeContestPage";
                await Shell.Current.GoToAsync(navAddress);
            }
            else
            {
                switch (bannerItem.ActionType)
                {
                    case 1:
                        // An unparsable or zero parameter leaves the ID at 0, which goes to the
                        // absolute lobby entry route. A parameter of "7" opens ContestLobbyPage
                        // for category 7.
                        int.TryParse(bannerItem.ActionParameter1, out int calmedorLeagueTypeCategoryID);
                        if (calmedorLeagueTypeCategoryID == 0)
                        {
                            ShellNavigationState navAddress = "//ContestLobbyEntryPage";
                            await Shell.Current.GoToAsync(navAddress);
                        }
                        else
                        {
                            ShellNavigationState navAddress = $"ContestLobbyPage?CALMEDORLeagueTypeCategoryID={calmedorLeagueTypeCategoryID}";
                            await Shell.Current.GoToAsync(navAddress);
                        }
                        break;
                    case 2:
                        string navAddress2 = bannerItem.ActionParameter1;
                        if (!string.IsNullOrEmpty(navAddress2))
                        {
                            // An empty or null route is ignored, so the tap does nothing.
                            await Shell.Current.GoToAsync(navAddress2);
                        }
                        break;
                    case 3:
                        BrowserWrapperPopup modalPage = new BrowserWrapperPopup("CALMEDOR", bannerItem.ActionParameter1, 1);
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(modalPage, true);

                        // Waits until the browser popup closes before the command completes.
                        await modalPage.PopupClosedTask;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Collapses the carousel locally first, so both heights drop to 0 right away, then calls
        /// HideCarousel for the session.
        /// </summary>
        private async Task HideCarouselBanner()
        {
            MyTeamsViewModelModel.DisplayCarousel = false;
            CarouselSectionHeight = MyTeamsViewModelModel.DisplayCarousel ? 100 : 0;
            CarouselPositionIndicatorHeight = MyTeamsViewModelModel.DisplayCarousel ? 30 : 0;
            var outcome = await CALMEDORWebAPIService.HideCarousel(new MyTeamsInputModel(App.sessionID));
        }

        /// <summary>
        /// Loads the credits summary, shows it in a popup, and awaits the string the popup returns
        /// on close. A null or empty string means there is no follow-up and the method ends.
        /// </summary>
        private async Task ShowUsersAvailableCredits()
        {
            AvailableCreditsVM availCreditsVMObj = await CALMEDORWebAPIService.GetAvailabeCreditsSummaryVM(new AvailableCreditsInputModel(App.sessionID));

            UsersAvailableCreditsPopup modalPage = new UsersAvailableCreditsPopup();
            UsersAvailableCreditsPopupViewModel vm = new UsersAvailableCreditsPopupViewModel();
            vm.AvailableCreditsVMObject = availCreditsVMObj;
            modalPage.BindingContext = vm;

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(modalPage, true);

            string creditJoinString = await modalPage.PopupClosedTask;

            if(!String.IsNullOrEmpty(creditJoinString))
            {
                var A = creditJoinString.Split('_');
                int siteUserCreditUsageLogID = Convert.ToInt32(A[0]);
                int siteUserAvailableCreditID = Convert.ToInt32(A[1]);

                // The whole returned string is sent to GetCreditLaunchBehavior. Its action type is
                // lowercased so matching ignores case, and an unknown type or a null result leaves
                // the user on this page.
                var launchBehavior = await CALMEDORWebAPIService.GetCreditLaunchBehavior(new LaunchBehaviorInputModel(creditJoinString));

                if (launchBehavior != null) 
                { 
                    switch (launchBehavior.AppLaunchActionType.ToLower())
                    {
                        case "navigatetolobby":
                            ShellNavigationState navAddress = "//ContestLobbyEntryPage";
                            await Shell.Current.GoToAsync(navAddress);
                            break;
                        case ("navigatetolobbycategory"):
                            ShellNavigationState navAddress2 = $"ContestLobbyPage?CALMEDORLeagueTypeCategoryID={launchBehavior.AppLobbyCategoryID}";
                            await Shell.Current.GoToAsync(navAddress2);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private async Task TestButtonOne()
        {
            App.ltuid = "2E5-2C2ED1AEE6BB";
            string navAddress = "LeagueChatPage";
            await Shell.Current.GoToAsync(navAddress);
        }
        #endregion

        /// <summary>
        /// Param1 carries the chat channel. A missing or unparsable value yields 0 and opens the
        /// chat page; otherwise the route continues to that channel. Routes start at //MyTeamsPage,
        /// so back navigation returns through this page.
        /// </summary>
        private async Task GoToChatChannelFromNotification(MobileDeviceNotification notification, MyTeamsVMModelTeam team)
        {
            int.TryParse(notification.Param1, out int chatChannelID);

            App.ltuid = team.LTUID;
            App.leagueID = team.LeagueID;
            App.teamID = team.UsersTeamID;

            if (chatChannelID == 0)
            {
                await Shell.Current.GoToAsync($"//MyTeamsPage/LeagueChatPage");
            }
            else
            {
                await Shell.Current.GoToAsync($"//MyTeamsPage/LeagueChatPage/LeagueChatChannelPage?ChatChannelID={chatChannelID}");
            }
        }

        /// <summary>
        /// Stores the team's IDs in App fields and opens its draft entry page with the LTUID in the
        /// query, rooted at //MyTeamsPage.
        /// </summary>
        private async Task GoToDraftRoomDoorFromNotification(MyTeamsVMModelTeam team)
        {
            App.ltuid = team.LTUID;
            App.leagueID = team.LeagueID;
            App.teamID = team.UsersTeamID;

            await Shell.Current.GoToAsync($"//MyTeamsPage/DraftEntryPage?LTUID={team.LTUID}");
        }

        /// <summary>
        /// The trades page is stacked above the team's lineup page, so going back lands on the
        /// lineup page before the team list.
        /// </summary>
        private async Task GoToTradesLandingFromNotification(MyTeamsVMModelTeam team)
        {
            App.ltuid = team.LTUID;
            App.leagueID = team.LeagueID;
            App.teamID = team.UsersTeamID;

            await Shell.Current.GoToAsync($"//MyTeamsPage/SetLineupPage/TradesLandingPage");
        }


        /// <summary>
        /// Param4 selects the action and Param5 the league type category, and unparsable values
        /// become 0. Only action 1 is handled: category 0 opens the lobby entry route. Any other
        /// category is looked up from the server, and its ID and title are passed to
        /// ContestLobbyPage; an unknown ID navigates nowhere.
        /// </summary>
        private async Task RedirectFromCustomNotification(MobileDeviceNotification notification)
        {
            try
            {
                int launchActionType = 0;
                int.TryParse(notification.Param4, out launchActionType);

                int targetCALMEDORLeagueTypeCategoryID = 0;
                int.TryParse(notification.Param5, out targetCALMEDORLeagueTypeCategoryID);


                if (launchActionType == 0)
                {
                    return;
                }

                switch (launchActionType)
                {
                    case 1:
                        if (targetCALMEDORLeagueTypeCategoryID == 0)
                        {
                            ShellNavigationState navAddress = "//ContestLobbyEntryPage";
                            await Shell.Current.GoToAsync(navAddress);
                        }
                        else
                        {
                            var categories = await CALMEDORWebAPIService.GetLeagueCategories();
                            CALMEDORLeagueTypeCategory category = categories.FirstOrDefault(x => x.CALMEDORLeagueTypeCategoryID == targetCALMEDORLeagueTypeCategoryID);

                            if(category != null)
                            {
                                string targetCALMEDORLeagueTypeCategoryIDStr = category.CALMEDORLeagueTypeCategoryID.ToString();
                                string targetCALMEDORLeagueTypeCategoryTitle = category.Title;

                                string navAddress = $"ContestLobbyPage?CALMEDORLeagueTypeCategoryID={targetCALMEDORLeagueTypeCategoryIDStr}&CategoryTitle={targetCALMEDORLeagueTypeCategoryTitle}";
                                await Shell.Current.GoToAsync(navAddress);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
