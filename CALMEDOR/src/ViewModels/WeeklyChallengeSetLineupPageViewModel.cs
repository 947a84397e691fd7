/*
 * Drives a weekly-challenge lineup page by loading the user's teams, resolving the current league
 * from SiteSettings.LTUID, fetching that league's details and then its contest configuration,
 * whose starting slots are filled from the roster and published in Lineup. SiteSettings is the
 * shared state behind every request: the league commands write LeagueID, TeamID and LTUID there
 * and then reload. Popup commands push Mopups pages and await each page's PopupClosedTask for the
 * result. Roster changes go through refreshTeamRoster, which reuses the contest configuration from
 * the last full load and replaces only its roster.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Collections.Specialized;
using Microsoft.Maui.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.Pages;
using Mopups.Services;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class WeeklyChallengeSetLineupPageViewModel : BaseViewModel
    {
        #region Member Variables
        private readonly IFFPCWebService calmedorWebService;
        /// <summary>
        /// The user's teams in the order the service returns them, which is also the order the
        /// previous and next commands step through; it stays empty until Appearing loads it.
        /// </summary>
        private List<TeamSummaryItemForMobile> UsersTeamsForNav {get;set;} = new List<TeamSummaryItemForMobile>();

        [ObservableProperty]
        private bool isBusy;

		[ObservableProperty]
        private TeamSummaryItemForMobile viewingLeague = new TeamSummaryItemForMobile();

		[ObservableProperty]
        private LeagueDetailsVMForMobileTeamInfo viewingLeagueTeamDetails = new LeagueDetailsVMForMobileTeamInfo();

		/// <summary>
		/// Holds the league's Teams list, which ShowLeagueTeamsModal searches for the team picked
		/// in its popup.
		/// </summary>
		private LeagueDetailsVMForMobile ViewingLeagueDetails { get; set; } = new LeagueDetailsVMForMobile();
        /// <summary>
        /// Replaced on each full load and changed in place by refreshTeamRoster, so a roster
        /// refresh keeps the slot layout from the last full load; its
        /// OtherTeamsForRosterImportExport flag gates import and export.
        /// </summary>
        WeeklyContestConfigurationVM contestConfigurationVM = new WeeklyContestConfigurationVM();

		[ObservableProperty]
        private ObservableRangeCollection<StartingLineupSlot> lineup = new ObservableRangeCollection<StartingLineupSlot>();
        #endregion

        /// <summary>
        /// A one-shot flag that ShowPlayerCard sets so the next Appearing skips every reload.
        /// </summary>
        public bool doNotRefresh = false;

        #region Constructors
        /// <summary>
        /// The injected service makes every request here and is also handed to each popup view
        /// model.
        /// </summary>
        public WeeklyChallengeSetLineupPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }
        #endregion

        #region ICommands
		/// <summary>
		/// Takes one of three paths: skip once, reload the roster only, or run a full reload
		/// starting from the user's team list.
		/// </summary>
		[RelayCommand]
		private async Task Appearing()
        {
			try
			{
                if (doNotRefresh)
                {
                    // Cleared before returning so only one appearance is skipped.
                    doNotRefresh = false;
                    return;
                }

                if (SiteSettings.ReturningAfterAddingPlayer)
                {
					// The flag is cleared after the refresh; because refreshTeamRoster catches its
					// own errors, it is cleared even when that refresh fails.
					await refreshTeamRoster();
                    SiteSettings.ReturningAfterAddingPlayer = false;
					return;
				}

				IsBusy = true;

				var myTeams = await calmedorWebService.GetUsersTeamsForNav(new SessVarsInputModel(SiteSettings.SessionID));
				UsersTeamsForNav = myTeams.ToList<TeamSummaryItemForMobile>();
                await updateViewForSelectedLeague();
                return;
			}
			catch (Exception ex)
			{
				// A failed request ends the load without a message, and the page keeps whatever it
				// showed before.
				return;
			}
			finally
			{
				// Runs on every exit, including both early returns, so the busy state always ends
				// up false.
				this.IsBusy = false;
			}
		}
        private async Task updateViewForSelectedLeague()
        {
            // Find returns null when LTUID is not in the list, so ViewingLeague can be null.
            ViewingLeague = UsersTeamsForNav.Find((x) => x.LTUID == SiteSettings.LTUID);

            ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

            // Leagues that are not weekly-challenge leagues go to the regular set-lineup route
            // under MyTeamsPage, and nothing below runs.
            if (!ViewingLeagueDetails.WeeklyChallengeLeague)
            {
                string to = $"//MyTeamsPage/setlineuppage";
                await Shell.Current.GoToAsync(to);
                return;
            }

            // Null when no team in the league matches SiteSettings.TeamID.
            ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find((x) => x.TeamID == SiteSettings.TeamID);

            await updateViewForSelectedLeagueTeam();

            return;
        }

        private async Task updateViewForSelectedLeagueTeam()
        {
            IsBusy = true;

            try
            {
                // Cleared before the request, so if the request throws, the lineup stays empty
                // instead of showing the previous league's slots.
                Lineup.Clear();

                // The contest request is keyed by session and LTUID only; each contest call in
                // this class passes the same literal code.
                contestConfigurationVM = await calmedorWebService.GetWeeklyContestConfiguration(new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID));
                // Must run before the slots are copied into Lineup, because it places the roster
                // into StartingLineupSlots.
                contestConfigurationVM.FillRosteredPlayersInStartingSlots();

                Lineup.AddRange(contestConfigurationVM.StartingLineupSlots, NotifyCollectionChangedAction.Add);
            }
            catch (Exception)
            {
            }

            // Sits after the catch, so errors still clear the busy state.
            IsBusy = false;
        }
        private async Task refreshTeamRoster()
        {
            IsBusy = true;

            try
            {
                Lineup.Clear();

                var inputModel = new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID);
                var roster = await calmedorWebService.GetTeamRoster(inputModel);
                // Only the roster is replaced; the slots come from the configuration of the last
                // full load.
                contestConfigurationVM.TeamRoster = roster.ToList<CALMEDORChallengeRosteredPlayerVM>();

                contestConfigurationVM.FillRosteredPlayersInStartingSlots();
                OnPropertyChanged("contestConfigurationVM.StartingLineupSlots");

                Lineup.AddRange(contestConfigurationVM.StartingLineupSlots, NotifyCollectionChangedAction.Add);
			}
			catch (Exception)
            {
            }

            IsBusy = false;
        }

        [RelayCommand]
        private async Task ShowPreviousLeague()
        {
            // When the current LTUID is missing, for example because the list never loaded, the
            // command does nothing.
            var selectedTeam = UsersTeamsForNav.Find((x) => x.LTUID == SiteSettings.LTUID);

            if (selectedTeam != null)
            {
                int nextIndex = 0;
                int currentIndex = UsersTeamsForNav.IndexOf(selectedTeam);
                // Wraps around: with 3 teams, index 0 moves to 2 and index 2 moves to 1.
                if (currentIndex == 0) {
                    nextIndex = UsersTeamsForNav.Count - 1;
                } else {
                    nextIndex = currentIndex - 1;
                }

                // All three IDs are written so that the reload and later requests target the newly
                // chosen team.
                SiteSettings.LeagueID = UsersTeamsForNav[nextIndex].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[nextIndex].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[nextIndex].LTUID;

                await updateViewForSelectedLeague();
            }
        }

        [RelayCommand]
        private async Task ShowNextLeague()
        {
            var selectedTeam = UsersTeamsForNav.Find((x) => x.LTUID == SiteSettings.LTUID);

            if (selectedTeam != null)
            {
                int nextIndex = 0;
                int currentIndex = UsersTeamsForNav.IndexOf(selectedTeam);
                // Wraps around: with 3 teams, index 2 moves to 0 and index 0 moves to 1.
                if (currentIndex >= UsersTeamsForNav.Count - 1) {
                    nextIndex = 0;
                } else {
                    nextIndex = currentIndex + 1;
                }

                SiteSettings.LeagueID = UsersTeamsForNav[nextIndex].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[nextIndex].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[nextIndex].LTUID;

                await updateViewForSelectedLeague();
            }
        }

        [RelayCommand]
        private async Task ShowLeaguesModal()
        {
            TeamSelectorPopupViewModel viewModel = new TeamSelectorPopupViewModel(calmedorWebService);
            TeamSelectorPopup modalPage = new TeamSelectorPopup(viewModel);
            await MopupService.Instance.PushAsync(modalPage);

            // The popup returns an LTUID; when no team in the list matches it, nothing changes.
            var selectedTeam = await modalPage.PopupClosedTask;

            TeamSummaryItemForMobile selectedLeagueTeam = UsersTeamsForNav.Find((x) => x.LTUID == selectedTeam);
            if (selectedLeagueTeam != null)
            {
                SiteSettings.LeagueID = selectedLeagueTeam.LeagueID;
                SiteSettings.TeamID = selectedLeagueTeam.UsersTeamID;
                SiteSettings.LTUID = selectedLeagueTeam.LTUID;

                await updateViewForSelectedLeague();
            }
        }

        [RelayCommand]
        private async Task ShowLeagueTeamsModal()
        {
            LeagueTeamSelectorPopupViewModel viewModel = new LeagueTeamSelectorPopupViewModel(calmedorWebService);
            LeagueTeamSelectorPopup modalPage = new LeagueTeamSelectorPopup(viewModel);
            await MopupService.Instance.PushAsync(modalPage);

            var selectedTeam = await modalPage.PopupClosedTask;

            LeagueDetailsVMForMobileTeamInfo selectedLeagueTeam = ViewingLeagueDetails.Teams.Find((x) => x.TeamID == selectedTeam);
            // The same team picked again causes no reload. A different team changes
            // ViewingLeagueTeamDetails, while SiteSettings keeps its values.
            if (selectedLeagueTeam != null && selectedLeagueTeam.TeamID != ViewingLeagueTeamDetails.TeamID)
            {
                ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find((x) => x.TeamID == selectedLeagueTeam.TeamID);

                await updateViewForSelectedLeagueTeam();
            }
        }

		[RelayCommand]
		private async Task ShowLiveScoring()
		{
            string to = $"scoreboardpage";
            await Shell.Current.GoToAsync(to);
        }

        [RelayCommand]
        private async Task ShowLeague()
        {
            string to = $"leaguemenupage";
            await Shell.Current.GoToAsync(to);
        }
        
        [RelayCommand]
        private async Task AddPlayer(StartingLineupSlot startingLineupSlot)
        {
            if (startingLineupSlot == null)
            {
                return;
            }

            // The slot's position category goes to the add-player page, and Appearing then runs
            // the roster-only path when the return flag is set.
            string to = $"weeklychallengeaddplayerpage?PositionCategoryCode={startingLineupSlot.PositionCategoryCode}";
            await Shell.Current.GoToAsync(to);
        }

        [RelayCommand]
        private async Task DeletePlayer(CALMEDORChallengeRosteredPlayerVM playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }

			var inputModel = new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID, playerSelected.PlayerID);
			ResponseModel response = await calmedorWebService.RemovePlayerFromWeeklyChallengeRoster(inputModel);

			// A ResultCode of 1 counts as success and reloads the roster; any other code shows the
			// server's message as a long alert.
			if (response.ResultCode == 1)
			{
				await refreshTeamRoster();
			}
			else
			{
				DependencyService.Get<IMessage>().LongAlert(response.Message);
			}
		}

        [RelayCommand]
        private async Task ShowPlayerCard(CALMEDORChallengeRosteredPlayerVM playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }

            // Set before navigating so that returning from the player card does not reload the
            // page.
            doNotRefresh = true;
            string to = $"{"playercardpage"}?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(to);
        }

        [RelayCommand]
        private async Task ImportLineup()
        {
            // Relies on the configuration from a full load; without other lineups, an alert is
            // shown and no popup opens.
            if (!contestConfigurationVM.OtherTeamsForRosterImportExport)
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Roster Import", "No other Weekly Challenge Lineups found for user.", "OK");
                return;
            }

            var viewModel = new ImportLineupPopupViewModel(calmedorWebService);
            // The same contest-type string is used for import and export.
            viewModel.ContestType = "wc";
            viewModel.DestinationLTUIDForImport = SiteSettings.LTUID;

            var modalPage = new ImportLineupPopup(viewModel);
            await MopupService.Instance.PushAsync(modalPage);

            var success = await modalPage.PopupClosedTask;
            // The popup returns a bool, and the roster reloads only when the import reports
            // success.
            if (success)
            {
                await refreshTeamRoster();
            }
        }

        [RelayCommand]
        private async Task ExportLineup()
        {
            if (!contestConfigurationVM.OtherTeamsForRosterImportExport)
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Roster Export", "No other Weekly Challenge Lineups found for user.", "OK");
                return;
            }

            var viewModel = new ExportLineupPopupViewModel(calmedorWebService);
            viewModel.ContestType = "wc";
            viewModel.SourceLTUIDForExport = SiteSettings.LTUID;

            var modalPage = new ExportLineupPopup(viewModel);
            await MopupService.Instance.PushAsync(modalPage);

            // Awaited only to wait for the popup to close; the result is not used and no reload
            // follows.
            await modalPage.PopupClosedTask;
        }

        [RelayCommand]
        private async Task Close()
        {
            // ".." pops one level off the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }
        #endregion
    }
}
