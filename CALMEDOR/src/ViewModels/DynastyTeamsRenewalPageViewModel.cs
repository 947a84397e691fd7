/*
 * Loads the current session's dynasty renewal data from the web service and prepares it for the
 * renewal page. Each team gets its renewal eligibility, its deadline and flags for optional
 * sections, and the code computes the pixel row heights the page binds to. The purchase total is
 * the sum of net entry fees of checked teams. It is recomputed after loading, after a team item is
 * toggled and after a team-actions popup closes. CompletePurchase renews each checked team with
 * its own service call, but only if at least one team is checked and the balance covers the total.
 * The other commands read RenewalsVM, which AppearingAsync fills first.
 */
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Mopups.Pages;
using Mopups.Services;
using System.ComponentModel;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace CALMEDOR.ViewModels
{
	[INotifyPropertyChanged]
	public partial class DynastyTeamsRenewalPageViewModel : BaseViewModel
	{
		/// <summary>
		/// Service used for every load and renewal; it is also handed to each popup view model.
		/// </summary>
		readonly IFFPCWebService calmedorWebService;
		[ObservableProperty]
		DynastyRenewalViewModel renewalsVM;
		[ObservableProperty]
		decimal purchaseAmount;
		[ObservableProperty]
		bool showAdjustedForFirstRoundDepositSection;
		[ObservableProperty]
		bool showLeagueCreditAppliedSection;
		[ObservableProperty]
		bool showRenewedTeamsSection;
		[ObservableProperty]
		bool showRenewedTeamsList;
		[ObservableProperty]
		int adjustedForFirstRoundDepositSectionRowHeight;
		[ObservableProperty]
		int leagueCreditAppliedSectionRowHeight;
		[ObservableProperty]
		int teamsYetToRenewRowHeight;
		[ObservableProperty]
		int teamsAlreadyRenewedRowHeight;
		[ObservableProperty]
		int allTeamsRowHeight;
		[ObservableProperty]
		string renewedTeamsShowHideButtonLabel = "(show)";
		[ObservableProperty]
        ObservableRangeCollection<DynastyTeamRenewalInfo> teamsAlreadyRenewed = new ObservableRangeCollection<DynastyTeamRenewalInfo>();

        public DynastyTeamsRenewalPageViewModel(IFFPCWebService calmedorWebService)
		{
			this.calmedorWebService = calmedorWebService;
		}

        [RelayCommand]
        async Task AppearingAsync()
        {
            try
            {
                DynastyRenewalsInputModel dynastyRenewalsInputModel = new DynastyRenewalsInputModel(SiteSettings.SessionID);
                RenewalsVM = await calmedorWebService.GetDynastyTeamRenewalVM(dynastyRenewalsInputModel);
                int totalTeamsToRenewRowHeight = 0;
                foreach (DynastyTeamRenewalInfo teamToRenew in RenewalsVM.TeamsToRenew)
                {
                    teamToRenew.OrphanPeriodOpen = RenewalsVM.OrphanPeriodOpen;
					teamToRenew.RenewalExtensionPeriodOpen = RenewalsVM.RenewalExtensionPeriodOpen;
                    // A team listed for sale can't be renewed and is unchecked; every other team
                    // starts checked on first load.
                    if (teamToRenew.ListedForSale)
					{
						teamToRenew.AllowRenewal = false;
						teamToRenew.RenewTeam = false;
					}
					else
					{
						teamToRenew.AllowRenewal = true;
						teamToRenew.RenewTeam = true;
					}
					// A requested extension moves that team's deadline to the extended deadline.
					if (teamToRenew.RenewalExtensionRequested == true)
					{
						teamToRenew.RenewalDeadlineDate = RenewalsVM.DynastyRenewalDeadlineDateTimeAfterExtension;
					}
					else
					{
						teamToRenew.RenewalDeadlineDate = RenewalsVM.DynastyRenewalDeadlineDateTime;
					}
					if (teamToRenew.FirstRoundPickDepositAmount > 0)
					{
						ShowAdjustedForFirstRoundDepositSection = true;
						AdjustedForFirstRoundDepositSectionRowHeight = 30;
					}
					if (teamToRenew.CreditTranIDUsedToPay > 0)
					{
						ShowLeagueCreditAppliedSection = true;
						LeagueCreditAppliedSectionRowHeight = 30;
					}
					int teamNameRowHeight = 30;
                    // Names of 12 characters or fewer keep 30. Longer names add 25 per extra line:
                    // for 13 characters, (1/10)+1 = 1, giving 55; for 25 characters, (13/10)+1 =
                    // 2, giving 80.
                    if (teamToRenew.TeamName.Length > 12)
					{
						int extraLines = ((teamToRenew.TeamName.Length - (12)) / (10)) + 1;
						teamNameRowHeight = 30 + (extraLines * 25);
					}
					totalTeamsToRenewRowHeight = totalTeamsToRenewRowHeight + teamNameRowHeight;
                }
                // The rows are summed on top of a fixed 100.
                TeamsYetToRenewRowHeight = 100 + totalTeamsToRenewRowHeight;
                foreach (DynastyTeamRenewalInfo renewedTeam in RenewalsVM.TeamsAlreadyRenewed)
                {
                    // Copies the page-level listing-period flag onto each renewed team so each
                    // item can read it.
                    renewedTeam.FSBOListingPeriodOpen = RenewalsVM.FSBOListingPeriodOpen;
                }
                TeamsAlreadyRenewed.ReplaceRange(RenewalsVM.TeamsAlreadyRenewed);
                // Order matters: the collection must be replaced before the height is computed
                // from it, and the total height needs both section heights.
                SetRenewedTeamsSectionHeight();
				AllTeamsRowHeight = TeamsYetToRenewRowHeight + TeamsAlreadyRenewedRowHeight;
				CalculatePurchaseAmount();
            }
            catch (Exception)
            {
                // Any failure while loading shows an alert and navigates back.
                await Application.Current.Windows[0].Page.DisplayAlert("Error", @"Unable to load your dynasty renewal details. Please try again.", "OK");
                await Shell.Current.GoToAsync("..");
                
            }
        }

		[RelayCommand]
		async Task Back()
		{
			await Shell.Current.GoToAsync("..");
		}

		/// <summary>
		/// Remembers the leagues of checked teams before refetching, so the user's choices survive
		/// the reload, matched by LeagueID. The row heights and the renewed list are not recomputed
		/// here.
		/// </summary>
		async Task RefreshAfterTeamUpdate(int leagueID, int teamID)
		{
			List<int> leaguesToRenew = new List<int>();
			foreach (DynastyTeamRenewalInfo otherDynastyTeams in RenewalsVM.TeamsToRenew)
			{
				if (otherDynastyTeams.RenewTeam == true)
				{
					leaguesToRenew.Add(otherDynastyTeams.LeagueID);
				}
			}
            DynastyRenewalsInputModel dynastyRenewalsInputModel = new DynastyRenewalsInputModel(SiteSettings.SessionID);
            RenewalsVM = await calmedorWebService.GetDynastyTeamRenewalVM(dynastyRenewalsInputModel);
			foreach (DynastyTeamRenewalInfo dynastyTeam in RenewalsVM.TeamsToRenew)
			{
				bool shouldBeChecked = leaguesToRenew.Contains(dynastyTeam.LeagueID);
				dynastyTeam.OrphanPeriodOpen = RenewalsVM.OrphanPeriodOpen;
				dynastyTeam.RenewalExtensionPeriodOpen = RenewalsVM.RenewalExtensionPeriodOpen;
				if (dynastyTeam.ListedForSale)
				{
					dynastyTeam.AllowRenewal = false;
					dynastyTeam.RenewTeam = false;
				}
				else
				{
					dynastyTeam.AllowRenewal = true;
					// A team that was not checked before, including one new to the list, comes
					// back unchecked, unlike on first load.
					dynastyTeam.RenewTeam = shouldBeChecked;
				}
				if (dynastyTeam.RenewalExtensionRequested == true)
				{
					dynastyTeam.RenewalDeadlineDate = RenewalsVM.DynastyRenewalDeadlineDateTimeAfterExtension;
				}
				else
				{
					dynastyTeam.RenewalDeadlineDate = RenewalsVM.DynastyRenewalDeadlineDateTime;
				}
				if (dynastyTeam.FirstRoundPickDepositAmount > 0)
				{
					ShowAdjustedForFirstRoundDepositSection = true;
					AdjustedForFirstRoundDepositSectionRowHeight = 30;
				}
				if (dynastyTeam.CreditTranIDUsedToPay > 0)
				{
					ShowLeagueCreditAppliedSection = true;
					LeagueCreditAppliedSectionRowHeight = 30;
				}
			}
			CalculatePurchaseAmount();
		}

		/// <summary>
		/// Checkbox events that pass a bool or CheckedChangedEventArgs are ignored; only a team
		/// item triggers a recalculation. Exceptions are swallowed.
		/// </summary>
		[RelayCommand]
		async Task SelectTeamToRenew (object dynastyTeam)
		{
			try
			{
				if(dynastyTeam != null)
				{
					if(dynastyTeam is bool || dynastyTeam is CheckedChangedEventArgs)
					{
					}
					else if(dynastyTeam is DynastyTeamRenewalInfo)
					{
						CalculatePurchaseAmount();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		[RelayCommand]
		async Task CompletePurchase()
		{
			List<DynastyTeamRenewalInfo> dynastyTeamsToRenew = RenewalsVM.TeamsToRenew.FindAll(t => t.RenewTeam == true);
			if (dynastyTeamsToRenew.Count == 0)
			{
				await Application.Current.Windows[0].Page.DisplayAlert("Team not chosen", @"Please check at least one dynasty team to renew", "OK");
				return;
			}
			// The balance is checked against the whole total once, before any renewal call is
			// made.
			if (this.PurchaseAmount > RenewalsVM.AccountBalance)
			{
				await Application.Current.Windows[0].Page.DisplayAlert("Insufficient Funds" , @"You have insufficient funds in your account.", "OK");
				return;
			}
			int numberOfTeamSuccessfullyRenewed = 0;
			foreach (DynastyTeamRenewalInfo dynastyTeamAction in dynastyTeamsToRenew)
			{
				// Each renewal sends that team's credit transaction and its net entry fee as a
				// decimal.
				DynastyRenewalsInputModel dynastyRenewalsInputModel = new DynastyRenewalsInputModel(SiteSettings.SessionID, dynastyTeamAction.LeagueID, dynastyTeamAction.TeamID, dynastyTeamAction.TeamName, dynastyTeamAction.CreditTranIDUsedToPay, (decimal)dynastyTeamAction.NetEntryFee);
				ResponseModel result = await calmedorWebService.RenewDynastyTeam(dynastyRenewalsInputModel);
				// Only ResultCode 1 counts as a success. Failures are just left out of the count,
				// and the page navigates back either way.
				if (result.ResultCode == 1)
				{
					numberOfTeamSuccessfullyRenewed = numberOfTeamSuccessfullyRenewed + 1;
				}
			}
			await Application.Current.Windows[0].Page.DisplayAlert("Renewal Complete", numberOfTeamSuccessfullyRenewed + " dynasty team(s) successfully renewed.", "OK");
			await Shell.Current.GoToAsync("..");
		}

		[RelayCommand]
		async Task ShowTeamActions(DynastyTeamRenewalInfo dynastyTeam)
		{
			var viewModel = new DynastyTeamRenewalActionsPopupViewModel(calmedorWebService);
			viewModel.TeamInfo = dynastyTeam;
			viewModel.DynastyRenewalDeadlineDateTimeAfterExtension = RenewalsVM.DynastyRenewalDeadlineDateTimeAfterExtension;
			var modalPage = new DynastyTeamRenewalActionsPopup(viewModel);
			await MopupService.Instance.PushAsync(modalPage);
			// The page refreshes only when the popup's closed task reports true.
			if (await modalPage.PopupClosedTask)
			{
                await RefreshAfterTeamUpdate(dynastyTeam.LeagueID, dynastyTeam.TeamID);
			}
		}

		[RelayCommand]
		async Task ShowRenewedTeamActions(DynastyTeamRenewalInfo dynastyTeam)
		{
			var viewModel = new DynastyFSBOTeamActionsPopupViewModel(calmedorWebService);
			viewModel.TeamInfo = dynastyTeam;
			var modalPage = new DynastyFSBOTeamActionsPopup(viewModel);
			await MopupService.Instance.PushAsync(modalPage);
			// The new snapshot is used only for the renewed list. The listing-period flag still
			// comes from the existing RenewalsVM, and the heights are not recomputed.
			if (await modalPage.PopupClosedTask)
            {
                DynastyRenewalsInputModel dynastyRenewalsInputModel = new DynastyRenewalsInputModel(SiteSettings.SessionID);
                DynastyRenewalViewModel renewalViewModel = await calmedorWebService.GetDynastyTeamRenewalVM(dynastyRenewalsInputModel);
                foreach (DynastyTeamRenewalInfo renewedTeam in renewalViewModel.TeamsAlreadyRenewed)
                {
                    renewedTeam.FSBOListingPeriodOpen = RenewalsVM.FSBOListingPeriodOpen;
                }
                TeamsAlreadyRenewed.ReplaceRange(renewalViewModel.TeamsAlreadyRenewed);
            }
		}

		[RelayCommand]
		async Task ShowHideRenewedTeams()
		{
			// Toggles the list and its label, then resizes, because the section height depends on
			// whether the list is shown.
			if(ShowRenewedTeamsList == true)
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

		void SetRenewedTeamsSectionHeight()
		{
            int totalRenewedTeamsRowHeight = 0;
            // With no renewed teams, the section is hidden and takes no height, whatever the
            // toggle state.
            if (TeamsAlreadyRenewed.Count == 0)
            {
                ShowRenewedTeamsSection = false;
                TeamsAlreadyRenewedRowHeight = 0;
                return;
            }
			if (ShowRenewedTeamsList == true)
			{
				foreach (DynastyTeamRenewalInfo dynastyTeamRenewalInfo in TeamsAlreadyRenewed)
				{
					// A row is 50 high, or 85 if listed for sale. A name over 20 characters
					// replaces either value with 50 plus 25 per extra line: for 21 characters,
					// 9/10 = 0, giving 50; for 32 characters, 20/10 = 2, giving 100.
					int teamNameRowHeight = 50;
                    if (dynastyTeamRenewalInfo.ListedForSale){
                        teamNameRowHeight = 85;
                    }
                    if (dynastyTeamRenewalInfo.TeamName.Length > 20)
					{
						int extraLines = (dynastyTeamRenewalInfo.TeamName.Length - 12) / 10;
						teamNameRowHeight = 50 + (extraLines * 25);
					}
					totalRenewedTeamsRowHeight = totalRenewedTeamsRowHeight + teamNameRowHeight;
				}
				TeamsAlreadyRenewedRowHeight = 100 + totalRenewedTeamsRowHeight;
			}
			else
            {
				// When collapsed, only the fixed 100 remains.
				TeamsAlreadyRenewedRowHeight = 100;
            }
            ShowRenewedTeamsSection = true;
        }

		void CalculatePurchaseAmount()
		{
			// Sums the checked teams only: two checked teams with fees of 50 and 75 give 125,
			// whatever the unchecked teams cost.
			decimal newPurchaseAmount = 0;
			foreach (DynastyTeamRenewalInfo dynastyTeam in RenewalsVM.TeamsToRenew)
			{
				if (dynastyTeam.RenewTeam == true)
				{
					decimal amount = (decimal)dynastyTeam.NetEntryFee;
					newPurchaseAmount = newPurchaseAmount + amount;
				}
			}
			this.PurchaseAmount = newPurchaseAmount;
		}
	}
}
