/*
 * Runs the bid groups management page. On appearing it records the connection state, subscribes to
 * connectivity changes, fetches the team's FAAB state from the web API and opens the pending tab.
 * The pending and report tabs are switched by swapping button styles, underline flags and section
 * visibility together. The pending tab's flags are derived from FAABStateVM in one of three ways:
 * bidding allowed, bidding disabled for the team, or bidding closed. The create, edit and delete
 * commands first require a connection and a loaded FAABStateVM, then require system bidding to be
 * open, and otherwise show the system status message. Each Appearing adds the connectivity handler
 * and each Disappearing removes it, so the two must be called in pairs or the handler is added
 * more than once.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using CALMEDOR.Shared.Models;
using CALMEDOR.Services;
using CALMEDOR.Views;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using MvvmHelpers.Commands;


namespace CALMEDOR.ViewModels
{
    public class BidGroupsLandingViewModel : ViewModelBase
    {
        /// <summary>
        /// The setter also raises a change for NetworkConnectionNotFound, because that property has
        /// no field of its own and is computed from the same one.
        /// </summary>
        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set
            {
                SetProperty(ref networkConnectionFound, value, nameof(NetworkConnectionFound));
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }

        /// <summary>
        /// This is the negation of networkConnectionFound, so bindings see it change only when the
        /// NetworkConnectionFound setter announces it.
        /// </summary>
        public bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }

        /// <summary>
        /// This is null until the fetch in Appearing succeeds, and every command that reads it
        /// checks for null first. It holds the system and team bidding states and the pending bid
        /// groups list, which DeleteBidGroup replaces in place.
        /// </summary>
        FAABStateForLeagueTeam faabStateVM;
        public FAABStateForLeagueTeam FAABStateVM
        {
            get { return faabStateVM; }
            set { SetProperty(ref faabStateVM, value, nameof(FAABStateVM)); }
        }

        /// <summary>
        /// The starting styles and the flags below describe the pending tab as active with the "no
        /// bid groups created" section shown, which matches what ShowPendingBidGroupsSection sets.
        /// </summary>
        Style pendingBidGroupsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
        public Style PendingBidGroupsButtonStyle
        {
            get { return pendingBidGroupsButtonStyle; }
            set { SetProperty(ref pendingBidGroupsButtonStyle, value, nameof(PendingBidGroupsButtonStyle)); }
        }

        Style bidGroupsReportButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        public Style BidGroupsReportButtonStyle
        {
            get { return bidGroupsReportButtonStyle; }
            set { SetProperty(ref bidGroupsReportButtonStyle, value, nameof(BidGroupsReportButtonStyle)); }
        }

        bool pendingBidGroupsUnderlineVisible = true;
        public bool PendingBidGroupsUnderlineVisible
        {
            get { return pendingBidGroupsUnderlineVisible; }
            set { SetProperty(ref pendingBidGroupsUnderlineVisible, value, nameof(PendingBidGroupsUnderlineVisible)); }
        }

        bool bidGroupsReportUnderlineVisible = false;
        public bool BidGroupsReportUnderlineVisible
        {
            get { return bidGroupsReportUnderlineVisible; }
            set { SetProperty(ref bidGroupsReportUnderlineVisible, value, nameof(BidGroupsReportUnderlineVisible)); }
        }

        bool showBiddingStatusMessage = false;
        public bool ShowBiddingStatusMessage
        {
            get { return showBiddingStatusMessage; }
            set { SetProperty(ref showBiddingStatusMessage, value, nameof(ShowBiddingStatusMessage)); }
        }

        bool allowCreateNewBidGroup = false;
        public bool AllowCreateNewBidGroup
        {
            get { return allowCreateNewBidGroup; }
            set { SetProperty(ref allowCreateNewBidGroup, value, nameof(AllowCreateNewBidGroup)); }
        }

        bool showPendingBidGroups = true;
        public bool ShowPendingBidGroups
        {
            get { return showPendingBidGroups; }
            set { SetProperty(ref showPendingBidGroups, value, nameof(ShowPendingBidGroups)); }
        }

        bool showBidGroupsReport = false;
        public bool ShowBidGroupsReport
        {
            get { return showBidGroupsReport; }
            set { SetProperty(ref showBidGroupsReport, value, nameof(ShowBidGroupsReport)); }
        }

        bool showNoBidGroupsCreatedSection = true;
        public bool ShowNoBidGroupsCreatedSection
        {
            get { return showNoBidGroupsCreatedSection; }
            set { SetProperty(ref showNoBidGroupsCreatedSection, value, nameof(ShowNoBidGroupsCreatedSection)); }
        }

        bool showCreatedBidGroupsSection = false;
        public bool ShowCreatedBidGroupsSection
        {
            get { return showCreatedBidGroupsSection; }
            set { SetProperty(ref showCreatedBidGroupsSection, value, nameof(ShowCreatedBidGroupsSection)); }
        }

        string biddingStatusMessage = string.Empty;
        public string BiddingStatusMessage
        {
            get { return biddingStatusMessage; }
            set { SetProperty(ref biddingStatusMessage, value, nameof(BiddingStatusMessage)); }
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand ShowPendingBidGroupsCommand { get; }
        public AsyncCommand ShowBidGroupsReportCommand { get; }
        public AsyncCommand<BidGroup> EditBidGroupCommand { get; }
        public AsyncCommand<BidGroup> DeleteBidGroupCommand { get; }
        public AsyncCommand CreateBidGroupCommand { get; }
        public AsyncCommand CreateGlobalBidGroupCommand { get; }
        public AsyncCommand ShowFAABBalancesCommand { get; }

        /// <summary>
        /// Appearing and the connectivity handler write this field directly rather than through
        /// NetworkConnectionFound, so those updates raise no property-change notification.
        /// </summary>
        bool networkConnectionFound = true;

        /// <summary>
        /// The constructor only wires commands to private methods, and nothing is loaded until
        /// PageAppearingCommand runs.
        /// </summary>
        public BidGroupsLandingViewModel()
        {
            Title = "Manage Bid Groups";

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            CloseCommand = new AsyncCommand(Close);
            ShowPendingBidGroupsCommand = new AsyncCommand(ShowPendingBidGroupsSection);
            ShowBidGroupsReportCommand = new AsyncCommand(ShowBidGroupsReportSection);
            EditBidGroupCommand = new AsyncCommand<BidGroup>(EditBidGroup);
            DeleteBidGroupCommand = new AsyncCommand<BidGroup>(DeleteBidGroup);
            CreateBidGroupCommand = new AsyncCommand(CreateBidGroup);
            CreateGlobalBidGroupCommand = new AsyncCommand(CreateGlobalBidGroup);
            ShowFAABBalancesCommand = new AsyncCommand(ShowFAABBalances);
        }

        /// <summary>
        /// Any failure here, including the web call, is reported with an alert and leaves the page
        /// as it was, so FAABStateVM may stay null. The later commands return early while
        /// FAABStateVM is null.
        /// </summary>
        async Task Appearing()
        {
            try
            {
                // The handler is subscribed before the web call, so a drop in connection during
                // the fetch still updates the flag.
                networkConnectionFound = (Connectivity.NetworkAccess == NetworkAccess.Internet);
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // If this call throws, FAABStateVM keeps its previous value and the pending tab is
                // not selected or refreshed.
                FAABStateVM = await CALMEDORWebAPIService.GetFAABStateForLeagueTeam(new FAABStateInputModel(App.sessionID, (int)App.ltuid));

                // This selects the pending tab and then derives its section flags from the
                // FAABStateVM just loaded.
                await ShowPendingBidGroupsSection();
            }
            catch (Exception)
            {
                DependencyService.Get<IMessage>().LongAlert("Unable to load bid groups. Please try again.");
            }
        }

        /// <summary>
        /// The method sets section visibility only from data already held and makes no web call.
        /// For example, with BiddingOpen true, BiddingDisabled false and 0 pending groups, the "no
        /// bid groups" section shows; with 3 pending groups, the created section shows instead.
        /// </summary>
        async Task RefreshPendingBidGroups()
        {
            if (!networkConnectionFound || FAABStateVM == null) return;

            if (FAABStateVM.BiddingStateForSystem.BiddingOpen && !FAABStateVM.BiddingStateForTeam.BiddingDisabled)
            {
                ShowBiddingStatusMessage = false;

                AllowCreateNewBidGroup = true;

                if (FAABStateVM.PendingBidGroups.Count == 0)
                {
                    ShowNoBidGroupsCreatedSection = true;
                    ShowCreatedBidGroupsSection = false;
                }
                else
                {
                    ShowNoBidGroupsCreatedSection = false;
                    ShowCreatedBidGroupsSection = true;
                }
            }
            else if (FAABStateVM.BiddingStateForTeam.BiddingDisabled)
            {
                string disabledReasonMessage = "Bidding is currently disabled for your team";
                // Codes 1 to 7 each pick a fixed message. Any other value, including 0, keeps the
                // generic message.
                switch (FAABStateVM.BiddingStateForTeam.DisabledReasonCode)
                {
                    case 1:
                        disabledReasonMessage = "Bidding is disabled in this league type after weeek 13"; break;
                    case 2:
                        disabledReasonMessage = "Bidding is currently disabled for your team - Playoff eligible teams can only bid after week 11"; break;
                    case 3:
                        disabledReasonMessage = "Bidding is disabled in this league type after week 11"; break;
                    case 4:
                        disabledReasonMessage = "Bidding is currently disabled for your team - Playoff eligible teams can only bid after week 13"; break;
                    case 5:
                        disabledReasonMessage = "Bidding is disabled until the league draft is complete"; break;
                    case 6:
                        disabledReasonMessage = "Bidding is disabled in this league type after week 16"; break;
                    case 7:
                        disabledReasonMessage = "Bidding is currently disabled for your team - Ineligible players on IR"; break;
                    default:
                        disabledReasonMessage = "Bidding is currently disabled for your team"; break;
                }
                BiddingStatusMessage = disabledReasonMessage;
                ShowBiddingStatusMessage = true;

                AllowCreateNewBidGroup = false;
                ShowNoBidGroupsCreatedSection = false;
                ShowCreatedBidGroupsSection = false;
            }
            else
            {
                BiddingStatusMessage = "Bidding is currently closed";
                ShowBiddingStatusMessage = true;

                AllowCreateNewBidGroup = false;
                ShowNoBidGroupsCreatedSection = false;
                ShowCreatedBidGroupsSection = false;
            }
        }

        /// <summary>
        /// This runs when the report tab is selected, after the tab flags have already switched.
        /// </summary>
        async Task RefreshBidGroupsReport()
        {
            if (!networkConnectionFound) return;
        }

        /// <summary>
        /// Styles, underlines and section flags are all set before the refresh, so the tab visibly
        /// switches even when offline or when FAABStateVM is null.
        /// </summary>
        async Task ShowPendingBidGroupsSection()
        {
            PendingBidGroupsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            BidGroupsReportButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

            PendingBidGroupsUnderlineVisible = true;
            BidGroupsReportUnderlineVisible = false;

            ShowPendingBidGroups = true;
            ShowBidGroupsReport = false;

            await RefreshPendingBidGroups();
        }

        async Task ShowBidGroupsReportSection()
        {
            PendingBidGroupsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            BidGroupsReportButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];

            PendingBidGroupsUnderlineVisible = false;
            BidGroupsReportUnderlineVisible = true;

            ShowPendingBidGroups = false;
            ShowBidGroupsReport = true;

            await RefreshBidGroupsReport();
        }

        /// <summary>
        /// A delete popup is given the group's ID and awaited until it closes. Its result string is
        /// compared in lowercase, so "SingleBidGroupDeleted" matches. Any result other than the two
        /// deletion outcomes, such as a cancel, returns without reloading. After a deletion the
        /// team's bid groups are fetched again and the section flags are recomputed. For example,
        /// deleting the last group gives a count of 0, and the "no bid groups" section appears.
        /// </summary>
        async Task DeleteBidGroup(BidGroup bidGroup)
        {
            if (!networkConnectionFound || FAABStateVM == null) return;

            if (bidGroup == null) return;

            if (FAABStateVM.BiddingStateForSystem.BiddingOpen)
            {
                var bidGroupDeletePopup = new BidGroupDeletePopup();
                var bidGroupDeletePopupVM = new BidGroupDeletePopupViewModel();

                // Only the ID is passed, so the popup's view model performs the deletion, and this
                // method learns the outcome only from the returned string.
                bidGroupDeletePopupVM.BidGroupID = bidGroup.BidGroupID;

                bidGroupDeletePopup.BindingContext = bidGroupDeletePopupVM;

                await PopupNavigation.Instance.PushAsync(bidGroupDeletePopup);
                var result = await bidGroupDeletePopup.PopupClosedTask;

                switch (result.ToLower())
                {
                    case "singlebidgroupdeleted":
                        DependencyService.Get<IMessage>().ShortAlert("Bid group deleted.");
                        break;
                    case "globalbidgroupdeleted":
                        DependencyService.Get<IMessage>().ShortAlert("Global Bid group deleted.");
                        break;
                    default:
                        return;
                }

                var bgs = await CALMEDORWebAPIService.GetBidGroupsForTeam(new FAABBidGroupInputModel(App.sessionID, (int)App.ltuid));
                // Mutating a property of FAABStateVM does not go through SetProperty, so the
                // change is raised by hand on the next line for bindings to the nested list to
                // update.
                FAABStateVM.PendingBidGroups = bgs.ToList();

                OnPropertyChanged("FAABStateVM");

                await RefreshPendingBidGroups();
            }
            else
            {
                DependencyService.Get<IMessage>().LongAlert(FAABStateVM.BiddingStateForSystem.StatusMessage);
            }
        }

        /// <summary>
        /// No popup or data is passed here; the add-player route opens without a BidGroupSerialized
        /// parameter, unlike the edit path.
        /// </summary>
        async Task CreateBidGroup()
        {
            if (!networkConnectionFound || FAABStateVM == null) return;

            if (FAABStateVM.BiddingStateForSystem.BiddingOpen)
            {
                var pushToPage = "BidGroupsAddPlayerPage";
                await Shell.Current.GoToAsync(pushToPage);
            }
            else
            {
                DependencyService.Get<IMessage>().LongAlert(FAABStateVM.BiddingStateForSystem.StatusMessage);
            }
        }

        /// <summary>
        /// The popup returns a code. An empty or null result, or "X", does nothing. "D" requests
        /// PrimaryPurposeCode 2, and any other non-empty value requests 1. The created global group
        /// is stored in App.CurrentGlobalBidGroup for the next page to read. That page is chosen
        /// from the code in the returned group rather than the requested one: 2 opens the
        /// drop-players page, and anything else opens the requested-players page.
        /// </summary>
        async Task CreateGlobalBidGroup()
        {
            if (!networkConnectionFound || FAABStateVM == null) return;

            if (FAABStateVM.BiddingStateForSystem.BiddingOpen)
            {
                var globalBidGroupSelectGoalPopup = new GlobalBidGroupSelectGoalPopup();
                var globalBidGroupSelectGoalPopupVM = new GlobalBidGroupSelectGoalPopupViewModel();
                
                globalBidGroupSelectGoalPopup.BindingContext = globalBidGroupSelectGoalPopupVM;

                await PopupNavigation.Instance.PushAsync(globalBidGroupSelectGoalPopup);
                var result = await globalBidGroupSelectGoalPopup.PopupClosedTask;

                if (!string.IsNullOrEmpty(result) && result != "X")
                {
                    GlobalBidGroupInputModel globalBGInput = new GlobalBidGroupInputModel();
                    globalBGInput.SessionID = App.sessionID;

                    if (result == "D")
                    {
                        globalBGInput.PrimaryPurposeCode = 2;
                    }
                    else
                    {
                        globalBGInput.PrimaryPurposeCode = 1;
                    }

                    GlobalBidGroup globalBR = await CALMEDORWebAPIService.SetupGlobalBidGroup(globalBGInput);
                    App.CurrentGlobalBidGroup = globalBR;

                    var pageToOpen = "GlobalBidGroupAddRequestedPlayersPage";
                    if (globalBR.PrimaryPurposeCode == 2)
                    {
                        pageToOpen = "GlobalBidGroupAddDropPlayersPage";
                    }

                    await Shell.Current.GoToAsync(pageToOpen);
                }
            }
            else
            {
                DependencyService.Get<IMessage>().LongAlert(FAABStateVM.BiddingStateForSystem.StatusMessage);
            }
        }

        /// <summary>
        /// Groups created from a global bid group are reopened through that global group. It is
        /// fetched by GlobalBidGroupRef into App.CurrentGlobalBidGroup, and then the review page
        /// opens. Other groups are handed to the add-player page as the BidGroupSerialized query
        /// parameter.
        /// </summary>
        async Task EditBidGroup(BidGroup bidGroup)
        {
            if (!networkConnectionFound || FAABStateVM == null) return;

            if (bidGroup == null) return;

            if (FAABStateVM.BiddingStateForSystem.BiddingOpen)
            {
                if (bidGroup.CreatedFromGlobalBidGroup)
                {
                    CALMEDOR.Shared.Models.GlobalBidGroupInputModel globalBGInput = new CALMEDOR.Shared.Models.GlobalBidGroupInputModel(App.sessionID, bidGroup.GlobalBidGroupRef);

                    App.CurrentGlobalBidGroup = await CALMEDORWebAPIService.GetGlobalBidGroupUsingRef(globalBGInput);

                    var pageToOpen = "GlobalBidGroupReviewPage";
                    await Shell.Current.GoToAsync(pageToOpen);
                }
                else
                {
                    string pushToPage = $"BidGroupsAddPlayerPage?BidGroupSerialized={bidGroup.BidGroupSerialized}";
                    await Shell.Current.GoToAsync(pushToPage);
                }
            }
            else
            {
                DependencyService.Get<IMessage>().LongAlert(FAABStateVM.BiddingStateForSystem.StatusMessage);
            }
        }

        /// <summary>
        /// Unlike the other navigation commands, this one checks neither the connection nor
        /// FAABStateVM.
        /// </summary>
        async Task ShowFAABBalances()
        {
            var pageToOpen = "FAABBalancesPage";
            await Shell.Current.GoToAsync(pageToOpen);
        }

        /// <summary>
        /// ".." pops one level back in the Shell navigation stack.
        /// </summary>
        async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// This removes the handler added in Appearing, so a page that is no longer shown stops
        /// tracking connectivity.
        /// </summary>
        async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Only the flag is updated here and the sections are not recomputed; the new value takes
        /// effect the next time a command or refresh reads it.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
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
    }
}
