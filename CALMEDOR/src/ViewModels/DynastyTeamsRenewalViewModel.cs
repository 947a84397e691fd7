/*
 * Drives a page where the user picks dynasty teams to renew, sees the teams already renewed, and
 * pays for the teams picked. On appearing it loads a renewal snapshot from the web API service
 * into RenewalsVM, copies period flags and deadlines onto each team, and sets the visibility flags
 * and row heights that the page binds to. It then totals the fees of the checked teams. Popups for
 * each team can trigger a server reload, and the purchase renews the checked teams one at a time
 * before going back. Every command except Back reads RenewalsVM, so Appearing must have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.UI.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using Humanizer;

using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using Rg.Plugins.Popup.Services;

namespace CALMEDOR.ViewModels
{
    public class DynastyTeamsRenewalViewModel : ViewModelBase
    {
        /// <summary>
        /// Latest server snapshot; Appearing and RefreshAfterTeamUpdate replace it whole, while
        /// ShowRenewedTeamActions leaves it as it is.
        /// </summary>
        private DynastyRenewalViewModel renewalsVM;
        public DynastyRenewalViewModel RenewalsVM
        {
            get => renewalsVM;
            set => SetProperty(ref renewalsVM, value);
        }

        /// <summary>
        /// Sum of NetEntryFee over the checked teams, kept by CalculatePurchaseAmount and compared
        /// against AccountBalance before any renewal call is made.
        /// </summary>
        public decimal purchaseAmount;
        public decimal PurchaseAmount
        {
            get => purchaseAmount;
            set => SetProperty(ref purchaseAmount, value);
        }

        /// <summary>
        /// This class only ever sets these two flags to true, so once a team has a deposit or a
        /// credit the section stays visible after later reloads.
        /// </summary>
        public bool showAdjustedForFirstRoundDepositSection;
        public bool ShowAdjustedForFirstRoundDepositSection
        {
            get => showAdjustedForFirstRoundDepositSection;
            set => SetProperty(ref showAdjustedForFirstRoundDepositSection, value);
        }

        public bool showLeagueCreditAppliedSection;
        public bool ShowLeagueCreditAppliedSection
        {
            get => showLeagueCreditAppliedSection;
            set => SetProperty(ref showLeagueCreditAppliedSection, value);
        }

        public bool showRenewedTeamsSection;
        public bool ShowRenewedTeamsSection
        {
            get => showRenewedTeamsSection;
            set => SetProperty(ref showRenewedTeamsSection, value);
        }

        /// <summary>
        /// Starts as "(show)" to match ShowRenewedTeamsList being false; ShowHideRenewedTeams
        /// changes both together.
        /// </summary>
        public string renewedTeamsShowHideButtonLabel = "(show)";
        public string RenewedTeamsShowHideButtonLabel
        {
            get => renewedTeamsShowHideButtonLabel;
            set => SetProperty(ref renewedTeamsShowHideButtonLabel, value);
        }

        public bool showRenewedTeamsList;
        public bool ShowRenewedTeamsList
        {
            get => showRenewedTeamsList;
            set => SetProperty(ref showRenewedTeamsList, value);
        }

        /// <summary>
        /// These two heights stay 0 until a team with a deposit or a league credit sets them to 30.
        /// </summary>
        public int adjustedForFirstRoundDepositSectionRowHeight;
        public int AdjustedForFirstRoundDepositSectionRowHeight
        {
            get => adjustedForFirstRoundDepositSectionRowHeight;
            set => SetProperty(ref adjustedForFirstRoundDepositSectionRowHeight, value);
        }

        public int leagueCreditAppliedSectionRowHeight;
        public int LeagueCreditAppliedSectionRowHeight
        {
            get => leagueCreditAppliedSectionRowHeight;
            set => SetProperty(ref leagueCreditAppliedSectionRowHeight, value);
        }

        public int teamsYetToRenewRowHeight;
        public int TeamsYetToRenewRowHeight
        {
            get => teamsYetToRenewRowHeight;
            set => SetProperty(ref teamsYetToRenewRowHeight, value);
        }

        public int teamsAlreadyRenewedRowHeight;
        public int TeamsAlreadyRenewedRowHeight
        {
            get => teamsAlreadyRenewedRowHeight;
            set => SetProperty(ref teamsAlreadyRenewedRowHeight, value);
        }

        /// <summary>
        /// Sum of the to-renew and already-renewed heights; it is recomputed whenever either part
        /// changes.
        /// </summary>
        public int allTeamsRowHeight;
        public int AllTeamsRowHeight
        {
            get => allTeamsRowHeight;
            set => SetProperty(ref allTeamsRowHeight, value);
        }

        /// <summary>
        /// Holds a bound copy of the renewed teams; ReplaceRange swaps its contents so the list
        /// refreshes without replacing the collection.
        /// </summary>
        public ObservableRangeCollection<DynastyTeamRenewalInfo> TeamsAlreadyRenewed { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        /// <summary>
        /// Takes object because the binding can hand over either CheckedChangedEventArgs or the
        /// team item, and SelectTeamToRenew tells them apart.
        /// </summary>
        public AsyncCommand<object> SelectTeamToRenewCommand { get; }
        public AsyncCommand CompletePurchaseCommand { get; }
        public AsyncCommand<DynastyTeamRenewalInfo> ShowTeamActionsCommand { get; }
        public AsyncCommand<DynastyTeamRenewalInfo> ShowRenewedTeamActionsCommand { get; }
        public AsyncCommand ShowRenewedTeamsSectionCommand { get; }

        public DynastyTeamsRenewalViewModel()
        {
            Title = "Dynasty Teams Renewal";
            TeamsAlreadyRenewed = new ObservableRangeCollection<DynastyTeamRenewalInfo>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            BackCommand = new AsyncCommand(Back);
            SelectTeamToRenewCommand = new AsyncCommand<object>(SelectTeamToRenew);
            CompletePurchaseCommand = new AsyncCommand(CompletePurchase);
            ShowTeamActionsCommand = new AsyncCommand<DynastyTeamRenewalInfo>(ShowTeamActions);
            ShowRenewedTeamActionsCommand = new AsyncCommand<DynastyTeamRenewalInfo>(ShowRenewedTeamActions);
            ShowRenewedTeamsSectionCommand = new AsyncCommand(ShowHideRenewedTeams);
        }
              
        private async Task Appearing()
        {
            RenewalsVM = await CALMEDORWebAPIService.GetDynastyTeamRenewalVM(new DynastyRenewalsInputModel(App.sessionID));

            int n = 0;

            foreach (var team in RenewalsVM.TeamsToRenew)
            {
                team.OrphanPeriodOpen = RenewalsVM.OrphanPeriodOpen;
                team.RenewalExtensionPeriodOpen = RenewalsVM.RenewalExtensionPeriodOpen;

                // Teams listed for sale are unchecked and locked. All other teams start checked,
                // so the first total covers every unlisted team.
                if (team.ListedForSale)
                {
                    team.AllowRenewal = false;
                    team.RenewTeam = false;
                }
                else
                {
                    team.AllowRenewal = true;
                    team.RenewTeam = true;
                }

                // An extension request moves this team's deadline to the extended date. Teams
                // without one use the normal deadline.
                if (team.RenewalExtensionRequested)
                    team.RenewalDeadlineDate = RenewalsVM.DynastyRenewalDeadlineDateTimeAfterExtension;
                else
                    team.RenewalDeadlineDate = RenewalsVM.DynastyRenewalDeadlineDateTime;

                if (team.FirstRoundPickDepositAmount > 0)
                {
                    ShowAdjustedForFirstRoundDepositSection = true;
                    AdjustedForFirstRoundDepositSectionRowHeight = 30;
                }
                if (team.CreditTranIDUsedToPay > 0)
                {
                    ShowLeagueCreditAppliedSection = true;
                    LeagueCreditAppliedSectionRowHeight = 30;
                }

                // Row height grows with the name: 12 characters or fewer gives 50. For 13
                // characters, (13-12)/10+1 = 1, so the row is 75. For 25 characters, 13/10+1 = 2,
                // so the row is 100.
                int n1 = 50;

                if (team.TeamName.Length > 12)
                {
                    var z = (team.TeamName.Length - 12) / 10 + 1;
                    n1 = 50 + (z * 25);
                }

                n += n1;
            }

            // A fixed 100 is added on top of the summed row heights. Only Appearing computes this
            // value; the reloads do not.
            TeamsYetToRenewRowHeight = 100 + n;

            // The renewed teams carry the FSBO period flag so that their rows can bind to it.
            foreach (DynastyTeamRenewalInfo team in RenewalsVM.TeamsAlreadyRenewed)
                team.FSBOListingPeriodOpen = RenewalsVM.FSBOListingPeriodOpen;

            TeamsAlreadyRenewed.ReplaceRange(RenewalsVM.TeamsAlreadyRenewed);

            // Must run after ReplaceRange, because it measures TeamsAlreadyRenewed and hides the
            // section when that list is empty.
            SetRenewedTeamsSectionHeight();

            AllTeamsRowHeight = TeamsYetToRenewRowHeight + TeamsAlreadyRenewedRowHeight;

            CalculatePurchaseAmount();
        }
        /// <summary>
        /// Reloads the snapshot but keeps the user's choices. It records which leagues were
        /// checked, then reapplies them by LeagueID, so teams that share a LeagueID share the
        /// checked state. Unlike Appearing, unlisted teams not checked before come back unchecked.
        /// Row heights and TeamsAlreadyRenewed are left untouched.
        /// </summary>
        private async Task RefreshAfterTeamUpdate(int leagueID, int teamID)
        {
            var leaguesToRenew = new List<int>();

            foreach (DynastyTeamRenewalInfo team in RenewalsVM.TeamsToRenew)
            {
                if (team.RenewTeam)
                    leaguesToRenew.Add(team.LeagueID);
            }

            RenewalsVM = await CALMEDORWebAPIService.GetDynastyTeamRenewalVM(new DynastyRenewalsInputModel(App.sessionID));

            foreach (var team in RenewalsVM.TeamsToRenew)
            {
                // For example, if leagues 5 and 9 were checked, a reloaded team in league 9 stays
                // checked, and one in league 7 comes back unchecked.
                bool renewTeam = leaguesToRenew.Contains(team.LeagueID);

                team.OrphanPeriodOpen = RenewalsVM.OrphanPeriodOpen;
                team.RenewalExtensionPeriodOpen = RenewalsVM.RenewalExtensionPeriodOpen;

                if (team.ListedForSale)
                {
                    team.AllowRenewal = false;
                    team.RenewTeam = false;
                }
                else
                {
                    team.AllowRenewal = true;
                    team.RenewTeam = renewTeam;
                }

                if (team.RenewalExtensionRequested)
                    team.RenewalDeadlineDate = RenewalsVM.DynastyRenewalDeadlineDateTimeAfterExtension;
                else
                    team.RenewalDeadlineDate = RenewalsVM.DynastyRenewalDeadlineDateTime;

                if (team.FirstRoundPickDepositAmount > 0)
                {
                    ShowAdjustedForFirstRoundDepositSection = true;
                    AdjustedForFirstRoundDepositSectionRowHeight = 30;
                }
                if (team.CreditTranIDUsedToPay > 0)
                {
                    ShowLeagueCreditAppliedSection = true;
                    LeagueCreditAppliedSectionRowHeight = 30;
                }
            }

            // The total is recomputed because the reload may change fees or the listed-for-sale
            // state.
            CalculatePurchaseAmount();
        }

        /// <summary>
        /// The relative route ".." pops one level off the Shell navigation stack.
        /// </summary>
        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Event-args calls from the checkbox are ignored, and only a team item triggers a new
        /// total. Any exception is caught and dropped, leaving PurchaseAmount as it was.
        /// </summary>
        private async Task SelectTeamToRenew(object dynastyTeam)
        {
            try
            {
                if (!(dynastyTeam is CheckedChangedEventArgs))
                {
                    if (dynastyTeam is DynastyTeamRenewalInfo)
                        this.CalculatePurchaseAmount();
                }               
            }
            catch (Exception)
            {                
            }
        }
        /// <summary>
        /// Works from the PurchaseAmount last computed and does not recompute it here. A total
        /// equal to the balance passes, and only a larger one is refused.
        /// </summary>
        private async Task CompletePurchase()
        {            
            // Only checked teams are sent. Listed-for-sale teams are never among them, because
            // their RenewTeam is forced to false.
            List<DynastyTeamRenewalInfo> selectedTeams = RenewalsVM.TeamsToRenew.FindAll(t => t.RenewTeam);

            if (selectedTeams.Count == 0)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Team not chosen", "Please check at least one dynasty team to renew", "OK");
                return;
            }
           
            if (PurchaseAmount > RenewalsVM.AccountBalance)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Insufficient Funds", "You have insufficient funds in your account.", "OK");
                return;
            }

            int numberOfTeamSuccessfullyRenewed = 0;

            foreach (DynastyTeamRenewalInfo team in selectedTeams)
            {
                // Calls are awaited one after another, each with that team's credit transaction ID
                // and its NetEntryFee converted to decimal.
                DynastyRenewalsOutputModel resultInfo = await CALMEDORWebAPIService.RenewDynastyTeam(new DynastyRenewalsInputModel(App.sessionID,
                                                                                                                               team.LeagueID,
                                                                                                                               team.TeamID,
                                                                                                                               team.TeamName,
                                                                                                                               team.CreditTranIDUsedToPay,
                                                                                                                               (decimal)team.NetEntryFee));
                // Only ResultCode 1 counts as a success. Other codes simply leave the count lower,
                // and the alert reports only the success count.
                if (resultInfo.ResultCode == 1)
                    numberOfTeamSuccessfullyRenewed += 1;
            }

            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Renewal Complete", numberOfTeamSuccessfullyRenewed + " dynasty team(s) successfully renewed.", "OK");

            // Navigates back after the summary alert, whatever the number of successes.
            await Shell.Current.GoToAsync("..");
        }
        /// <summary>
        /// The popup receives the team and the extended deadline. The bool from PopupClosedTask
        /// decides whether the data is reloaded with the user's checks kept.
        /// </summary>
        private async Task ShowTeamActions(DynastyTeamRenewalInfo dynastyTeam)
        {
            DynastyTeamRenewalActionsPopup actionsPopup = new DynastyTeamRenewalActionsPopup();

            DynastyTeamRenewalActionsPopupViewModel actionsPopupVM = new DynastyTeamRenewalActionsPopupViewModel();            
            actionsPopupVM.TeamInfo = dynastyTeam;
            actionsPopupVM.DynastyRenewalDeadlineDateTimeAfterExtension = RenewalsVM.DynastyRenewalDeadlineDateTimeAfterExtension;

            actionsPopup.BindingContext = actionsPopupVM;

            await PopupNavigation.Instance.PushAsync(actionsPopup);

            bool refreshFromServer = await actionsPopup.PopupClosedTask; // Popup is dismissed here

            if (refreshFromServer)
                await RefreshAfterTeamUpdate(dynastyTeam.LeagueID, dynastyTeam.TeamID);
        }
        /// <summary>
        /// On a true result only the renewed-teams list is reloaded; RenewalsVM, the to-renew teams
        /// and all row heights stay as they were.
        /// </summary>
        private async Task ShowRenewedTeamActions(DynastyTeamRenewalInfo dynastyTeam)
        {
            DynastyFSBOTeamActionsPopup actionsPopup = new DynastyFSBOTeamActionsPopup();

            DynastyFSBOTeamActionsPopupViewModel actionsPopupVM = new DynastyFSBOTeamActionsPopupViewModel();            
            actionsPopupVM.TeamInfo = dynastyTeam;

            actionsPopup.BindingContext = actionsPopupVM;

            await PopupNavigation.Instance.PushAsync(actionsPopup);

            bool refreshFromServer = await actionsPopup.PopupClosedTask; // Popup is dismissed here

            if (refreshFromServer)
            {
                // refresh the renewed team data from the server to show the true state of the renewed team list elements
                DynastyRenewalViewModel newRenewalsVM = await CALMEDORWebAPIService.GetDynastyTeamRenewalVM(new DynastyRenewalsInputModel(App.sessionID));

                // The FSBO flag comes from the old RenewalsVM, not from the new snapshot.
                foreach (DynastyTeamRenewalInfo team in newRenewalsVM.TeamsAlreadyRenewed)
                    team.FSBOListingPeriodOpen = RenewalsVM.FSBOListingPeriodOpen;

                TeamsAlreadyRenewed.ReplaceRange(newRenewalsVM.TeamsAlreadyRenewed);
            }
        }
      
        /// <summary>
        /// Toggles the list and its label together, then recomputes both heights, since the
        /// collapsed and expanded heights differ.
        /// </summary>
        private async Task ShowHideRenewedTeams()
        {
            if (ShowRenewedTeamsList)
            {
                ShowRenewedTeamsList = false;
                RenewedTeamsShowHideButtonLabel = "(show)";
            }
            else
            {
                ShowRenewedTeamsList = true;
                RenewedTeamsShowHideButtonLabel = "(hide)";
            }
            SetRenewedTeamsSectionHeight();

            AllTeamsRowHeight = TeamsYetToRenewRowHeight + TeamsAlreadyRenewedRowHeight;
        }
        /// <summary>
        /// An empty list hides the section at height 0, and a collapsed list takes 120. An expanded
        /// list takes 100 plus a height for each row.
        /// </summary>
        private void SetRenewedTeamsSectionHeight()
        {
            if (TeamsAlreadyRenewed.Count == 0)
            {
                ShowRenewedTeamsSection = false;
                TeamsAlreadyRenewedRowHeight = 0;
                return;
            }

            int n = 0;

            if (ShowRenewedTeamsList)
            {
                foreach (DynastyTeamRenewalInfo team in TeamsAlreadyRenewed)
                {
                    // A base row is 65, or 80 if listed for sale. A name over 20 characters
                    // replaces this value either way: 35 characters gives z = 15/10 = 1, so the
                    // row is 80, and 25 characters gives z = 0, so the row is 65.
                    int n1 = 65;

                    if (team.ListedForSale)
                        n1 = 80;

                    if (team.TeamName.Length > 20)
                    {
                        var z = (team.TeamName.Length - 20) / 10;
                        n1 = 65 + (z * 15);
                    }

                    n += n1;
                }
                TeamsAlreadyRenewedRowHeight = 100 + n;
            }
            else
                TeamsAlreadyRenewedRowHeight = 120;

            ShowRenewedTeamsSection = true;
        }
        /// <summary>
        /// Sums NetEntryFee, converted to decimal, over the checked teams. Two checked teams at 100
        /// and 50.5 give 150.5, and no checked teams give 0.
        /// </summary>
        private void CalculatePurchaseAmount()
        {
            decimal n = 0;

            foreach (DynastyTeamRenewalInfo team in RenewalsVM.TeamsToRenew)
            {
                if (team.RenewTeam) 
                    n += (decimal)team.NetEntryFee;
            }
            PurchaseAmount = n;
        }
    }
}
