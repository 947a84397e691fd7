/*
 * Backs the bid groups landing page, deciding which sections, buttons and status messages the page
 * shows from the team's FAAB state. AppearingAsync loads that state from the web service and then
 * switches to the pending tab, whose refresh turns the system and team bidding flags into
 * visibility flags. The delete, create and edit commands read the stored state and act only while
 * system bidding is open; otherwise they show a toast with the system status message. Deleting
 * waits on a popup's result, reloads the team's bid groups and runs the refresh again. Session and
 * team IDs come from SiteSettings, and SiteSettings.CurrentGlobalBidGroup carries the chosen
 * global group to the pages navigated to.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using Microsoft.Maui.Controls;
using Mopups.Services;

namespace CALMEDOR.ViewModels
{
    [ObservableObject]
    public partial class BidGroupsLandingPageViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Injected through the constructor and also handed to each popup view model this class
        /// creates, so the popups call the same service.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;
        #endregion

        #region Observable Properties
        /// <summary>
        /// Set by AppearingAsync and read by the refresh and by every bid command; DeleteBidGroup
        /// replaces its PendingBidGroups list in place.
        /// </summary>
        [ObservableProperty]
        FAABStateForLeagueTeam fAABStateVM;

        /// <summary>
        /// Starts as the active style because the pending tab is the one shown first;
        /// ShowPendingBidGroupsSection assigns the same pair of styles again.
        /// </summary>
        [ObservableProperty]
        Style pendingBidGroupsButtonStyle = (Style)(Application.Current!.Resources["TransparentNavLinkButtonActive"]);

        [ObservableProperty]
        Style bidGroupsReportButtonStyle = (Style)(Application.Current!.Resources["TransparentNavLinkButtonInactive"]);

        /// <summary>
        /// Together with the fields below, these defaults describe the pending tab with no status
        /// message, creating not allowed and the empty-groups section visible, until the refresh
        /// runs.
        /// </summary>
        [ObservableProperty]
        bool pendingBidGroupsUnderlineVisible = true;

        [ObservableProperty]
        bool bidGroupsReportUnderlineVisible = false;

        [ObservableProperty]
        bool showBiddingStatusMessage = false;

        [ObservableProperty]
        bool allowCreateNewBidGroup = false;

        [ObservableProperty]
        bool showPendingBidGroups = true;

        [ObservableProperty]
        bool showBidGroupsReport = false;

        [ObservableProperty]
        bool showNoBidGroupsCreatedSection = true;

        [ObservableProperty]
        bool showCreatedBidGroupsSection = false;

        /// <summary>
        /// The refresh and the load failure handler overwrite this before ShowBiddingStatusMessage
        /// is set to true.
        /// </summary>
        [ObservableProperty]
        string biddingStatusMessage = string.Empty; //Initialized to avoid CS8618 warning
        #endregion

        #region Constructor
        public BidGroupsLandingPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }
        #endregion

        #region Commands
        [RelayCommand]
        async Task AppearingAsync()
        {
            try
            {
                // The state must be loaded before the section is shown, because the refresh reads
                // it. If this call throws, both sections are hidden, creating is not allowed and a
                // status message is shown instead.
                this.FAABStateVM = await calmedorWebService.GetFAABStateForLeagueTeam(
                    new FAABStateInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

                // Also inside the try, so an exception raised while refreshing is handled by the
                // same catch as a failed load.
                await this.ShowPendingBidGroupsSection();
            }
            catch (Exception)
            {
                // Any exception type is caught, and the flags are set so that no section is shown
                // and only this message is visible.
                BiddingStatusMessage = "Unable to load bidding information. Please try again.";
                ShowBiddingStatusMessage = true;
                AllowCreateNewBidGroup = false;
                ShowNoBidGroupsCreatedSection = false;
                ShowCreatedBidGroupsSection = false;
            }
        }

        [RelayCommand]
        async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Branches are checked in order, so a team with bidding disabled gets its reason message
        /// even when system bidding is also closed; the "closed" message appears only when the
        /// system is closed and the team is not disabled. Example: open, not disabled, 0 pending
        /// groups gives ShowNoBidGroupsCreatedSection true and ShowCreatedBidGroupsSection false.
        /// </summary>
        async Task RefreshPendingBidGroups()
        {
            if (FAABStateVM.BiddingStateForSystem.BiddingOpen && !FAABStateVM.BiddingStateForTeam.BiddingDisabled)
            {
                ShowBiddingStatusMessage = false;
                AllowCreateNewBidGroup = true;
                // These two conditions are complements, so exactly one of the two sections is
                // visible in this branch.
                ShowNoBidGroupsCreatedSection = FAABStateVM.PendingBidGroups.Count == 0;
                ShowCreatedBidGroupsSection = FAABStateVM.PendingBidGroups.Count > 0;
            }
            else if (FAABStateVM.BiddingStateForTeam.BiddingDisabled)
            {
                string disabledMessage = "Bidding is currently disabled for your team";
                // Codes 1 to 7 each pick their own text; any other value falls to default, which
                // repeats the text the variable already holds.
                switch (FAABStateVM.BiddingStateForTeam.DisabledReasonCode)
                {
                    case 1:
                        disabledMessage = "Bidding is disabled in this league type after weeek 13";
                        break;
                    case 2:
                        disabledMessage = "Bidding is currently disabled for your team - Playoff eligible teams can only bid after week 11";
                        break;
                    case 3:
                        disabledMessage = "Bidding is disabled in this league type after week 11";
                        break;
                    case 4:
                        disabledMessage = "Bidding is currently disabled for your team - Playoff eligible teams can only bid after week 13";
                        break;
                    case 5:
                        disabledMessage = "Bidding is disabled until the league draft is complete";
                        break;
                    case 6:
                        disabledMessage = "Bidding is disabled in this league type after week 16";
                        break;
                    case 7:
                        disabledMessage = "Bidding is currently disabled for your team - Ineligible players on IR";
                        break;
                    default:
                        disabledMessage = "Bidding is currently disabled for your team";
                        break;
                }
                // In both non-open branches the sections are hidden and creating is blocked,
                // leaving the message as the only content.
                BiddingStatusMessage = disabledMessage;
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
        /// Switches the tab styles, underlines and section flags to the pending tab, then
        /// recomputes the pending section from the stored state.
        /// </summary>
        [RelayCommand]
        async Task ShowPendingBidGroupsSection()
        {
            this.PendingBidGroupsButtonStyle = (Style)(Application.Current!.Resources["TransparentNavLinkButtonActive"]);
            this.BidGroupsReportButtonStyle = (Style)(Application.Current!.Resources["TransparentNavLinkButtonInactive"]);

            this.PendingBidGroupsUnderlineVisible = true;
            this.BidGroupsReportUnderlineVisible = false;

            this.ShowPendingBidGroups = true;
            this.ShowBidGroupsReport = false;

            await this.RefreshPendingBidGroups();
        }

        [RelayCommand]
        async Task DeleteBidGroup(BidGroup bidGroup)
        {
            // A null command parameter is ignored, so no popup opens and nothing changes.
            if (bidGroup == null)
                return;

            //Show delete bid group modal page:
            if (FAABStateVM.BiddingStateForSystem.BiddingOpen)
            {
                BidGroupDeletePopupViewModel bidGroupDeletePopupViewModel = new BidGroupDeletePopupViewModel(calmedorWebService);
                bidGroupDeletePopupViewModel.BidGroupID = bidGroup.BidGroupID;
                var modalPage = new BidGroupDeletePopup(bidGroupDeletePopupViewModel);
                // PopupClosedTask completes only when the popup closes, so the code below runs
                // after the user has finished with it.
                await MopupService.Instance.PushAsync(modalPage);
                var result = await modalPage.PopupClosedTask;

                // The result is lowercased before matching; a result matching neither case leaves
                // the state and the list unchanged.
                switch(result.ToLower())
                {
                    case "singlebidgroupdeleted":
                        //Display a toast message that the bid group has been deleted:
                        var cancellationTokenSource = new CancellationTokenSource();
                        // The third argument to Toast.Make is the text size.
                        var toast = CommunityToolkit.Maui.Alerts.Toast.Make(
                            "Bid group deleted.",
                            CommunityToolkit.Maui.Core.ToastDuration.Short,
                            14);
                        await toast.Show(cancellationTokenSource.Token);

                        //Update the current list of bid groups for the team:
                        var singleBidGroupsForTeam = await calmedorWebService.GetBidGroupsForTeam(
                            new FAABBidGroupInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
                        // Assigning to the inner list does not go through the generated
                        // FAABStateVM setter, so the explicit notification is needed for bindings
                        // to re-read it; the refresh then recomputes the section flags from the
                        // new count.
                        this.FAABStateVM.PendingBidGroups = singleBidGroupsForTeam.ToList();
                        OnPropertyChanged(nameof(FAABStateVM));
                        await RefreshPendingBidGroups();
                        break;
                    case "globalbidgroupdeleted":
                        //Display a toast message that the bid group has been deleted:
                        var globalCancellationTokenSource = new CancellationTokenSource();
                        var globalToast = CommunityToolkit.Maui.Alerts.Toast.Make(
                            "Global Bid group deleted.",
                            CommunityToolkit.Maui.Core.ToastDuration.Short,
                            14);
                        await globalToast.Show(globalCancellationTokenSource.Token);

                        //Update the current list of bid groups for the team:
                        var globalBidGroupsForTeam = await calmedorWebService.GetBidGroupsForTeam(
                            new FAABBidGroupInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
                        // Same reload, notification and refresh as the single case, so both kinds
                        // of deletion leave the list in the same state.
                        this.FAABStateVM.PendingBidGroups = globalBidGroupsForTeam.ToList();
                        OnPropertyChanged(nameof(FAABStateVM));
                        await RefreshPendingBidGroups();
                        break;
                }
            }
            else
            {
                // Only the system flag is checked here; the toast text comes from the
                // server-supplied status message.
                var cancellationTokenSource = new CancellationTokenSource();
                var toast = CommunityToolkit.Maui.Alerts.Toast.Make(
                    FAABStateVM.BiddingStateForSystem.StatusMessage,
                    CommunityToolkit.Maui.Core.ToastDuration.Short,
                    14);
                await toast.Show(cancellationTokenSource.Token);
            }
        }

        [RelayCommand]
        async Task CreateBidGroup()
        {
            if (FAABStateVM.BiddingStateForSystem.BiddingOpen)
            {
                // Opens the add-player page without a query, unlike editing, which passes the
                // serialized group.
                await Shell.Current.GoToAsync($"bidgroupsaddplayerpage");
            }
            else
            {
                var cancellationTokenSource = new CancellationTokenSource();
                var toast = CommunityToolkit.Maui.Alerts.Toast.Make(
                    FAABStateVM.BiddingStateForSystem.StatusMessage,
                    CommunityToolkit.Maui.Core.ToastDuration.Short,
                    14);
                await toast.Show(cancellationTokenSource.Token);
            }
        }

        [RelayCommand]
        async Task CreateGlobalBidGroup()
        {
            if (FAABStateVM.BiddingStateForSystem.BiddingOpen)
            {
                // A new popup view model is created for each call, so no goal choice carries over
                // from an earlier one.
                GlobalBidGroupSelectGoalPopupViewModel globalBidGroupSelectGoalPopupViewModel = new GlobalBidGroupSelectGoalPopupViewModel(calmedorWebService);
                var modalPage = new GlobalBidGroupSelectGoalPopup(globalBidGroupSelectGoalPopupViewModel);
                await MopupService.Instance.PushAsync(modalPage);
                var result = await modalPage.PopupClosedTask;
                // A null or empty result, or "X", ends the command with nothing set up and no
                // navigation.
                if (!string.IsNullOrEmpty(result) && (result != "X"))
                {
                    GlobalBidGroupInputModel globalBidGroupInputModel = new GlobalBidGroupInputModel();
                    globalBidGroupInputModel.SessionID = SiteSettings.SessionID;
                    // "D" maps to purpose code 2; any other accepted result maps to 1.
                    if(result == "D")
                    {
                        globalBidGroupInputModel.PrimaryPurposeCode = 2;
                    }
                    else
                    {
                        globalBidGroupInputModel.PrimaryPurposeCode = 1;
                    }

                    // The group returned by the server is stored in SiteSettings so the next pages
                    // can read it.
                    GlobalBidGroup globalBidGroup = await calmedorWebService.SetupGlobalBidGroup(globalBidGroupInputModel);

                    SiteSettings.CurrentGlobalBidGroup = globalBidGroup;

                    string nextPage = "globalbidgroupaddrequestedplayerspage";
                    // The next page follows the purpose code on the returned group, not the value
                    // requested above.
                    if(globalBidGroup.PrimaryPurposeCode == 2)
                    {
                        nextPage = "globalbidgroupadddropplayerspage";
                    }

                    await Shell.Current.GoToAsync($"{nextPage}");
                }
            }
            else
            {
                var cancellationTokenSource = new CancellationTokenSource();
                var toast = CommunityToolkit.Maui.Alerts.Toast.Make(
                    FAABStateVM.BiddingStateForSystem.StatusMessage,
                    CommunityToolkit.Maui.Core.ToastDuration.Short,
                    14);
                await toast.Show(cancellationTokenSource.Token);
            }
        }

        [RelayCommand]
        async Task EditBidGroup(BidGroup bidGroup)
        {
            if (bidGroup == null)
                return;

            if (FAABStateVM.BiddingStateForSystem.BiddingOpen)
            {
                // Groups made from a global group are fetched again by their reference and stored
                // in SiteSettings before the review page opens; regular groups travel in the query
                // string instead.
                if (bidGroup.CreatedFromGlobalBidGroup)
                {
                    //This is a global bid group:
                    GlobalBidGroupInputModel globalBidGroupInputModel = new GlobalBidGroupInputModel(
                        SiteSettings.SessionID, bidGroup.GlobalBidGroupRef);
                    SiteSettings.CurrentGlobalBidGroup = await calmedorWebService.GetGlobalBidGroupUsingRef(globalBidGroupInputModel);

                    await Shell.Current.GoToAsync($"globalbidgroupreviewpage");
                }
                else
                {
                    //This is a regular bid group:
                    string url = $"bidgroupsaddplayerpage?BidGroupSerialized={bidGroup.BidGroupSerialized}";
                    // The serialized group is inserted into the route as it is, with no encoding
                    // step here.
                    await Shell.Current.GoToAsync($"{url}");
                }
            }
            else
            {
                // As with the other commands, a closed system shows its status message instead of
                // navigating.
                var cancellationTokenSource = new CancellationTokenSource();
                var toast = CommunityToolkit.Maui.Alerts.Toast.Make(
                    FAABStateVM.BiddingStateForSystem.StatusMessage,
                    CommunityToolkit.Maui.Core.ToastDuration.Short,
                    14);
                await toast.Show(cancellationTokenSource.Token);
            }
        }

        [RelayCommand]
        async Task ShowFAABBalances()
        {
            // Navigates without any check on bidding state, so the balances page opens whether
            // bidding is open or not.
            await Shell.Current.GoToAsync($"faabbalancespage");
        }
        #endregion
    }
}
