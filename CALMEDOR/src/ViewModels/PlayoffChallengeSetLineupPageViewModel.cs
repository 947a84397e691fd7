/*
 * Drives the playoff-challenge lineup screen. On appearing it loads the user's teams for
 * navigation and fetches details for the league in SiteSettings.LTUID. It then either redirects to
 * another lineup page or loads the contest configuration into the Lineup slot collection.
 * SiteSettings LeagueID, TeamID and LTUID act as shared selection state: the previous/next and
 * popup commands rewrite them and rerun the same league load. Roster changes (delete, import,
 * return from adding a player) use a lighter refresh that reuses the loaded configuration. The
 * doNotRefresh flag and SiteSettings.ReturningAfterAddingPlayer let AppearingAsync skip or shorten
 * the reload when the user comes back from a child page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.Pages;
using Mopups.Services;
using Syncfusion.Maui.ListView;
using Microsoft.Maui;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class PlayoffChallengeSetLineupPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Busy flag set while server calls run; the two load helpers reset it after their catch
        /// blocks, so a swallowed failure still clears it.
        /// </summary>
        [ObservableProperty]
        bool isBusy;

        /// <summary>
        /// Service used for every server call here; it is also handed to each popup view model the
        /// commands create.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;

        /// <summary>
        /// One-shot flag set by ShowPlayerCard before navigating away. The next AppearingAsync
        /// consumes and clears it, so returning from the player card keeps the current view without
        /// a reload.
        /// </summary>
        public bool doNotRefresh;

        [ObservableProperty]
        TeamSummaryItemForMobile viewingLeague;

        [ObservableProperty]
        LeagueDetailsVMForMobile viewingLeagueDetails;

        [ObservableProperty]
        LeagueDetailsVMForMobileTeamInfo viewingLeagueTeamDetails;

        [ObservableProperty]
        List<TeamSummaryItemForMobile> usersTeamsForNav;

        /// <summary>
        /// Holds the last fetched contest configuration. refreshTeamRoster mutates it in place, so
        /// updateViewForSelectedLeagueTeam must load it first.
        /// </summary>
        [ObservableProperty]
        PlayoffChallengeConfigurationVM contestConfigurationVM;

        /// <summary>
        /// True when the configuration reports at least one team in the player pool; AddPlayer
        /// checks it before navigating.
        /// </summary>
        [ObservableProperty]
        bool playerPoolAvailable;

        [ObservableProperty]
        bool allowExitLeague;

        /// <summary>
        /// Slot collection bound by the view. Each load clears it and refills it with one AddRange
        /// instead of replacing it, so the binding keeps the same instance.
        /// </summary>
        [ObservableProperty]
        public ObservableRangeCollection<StartingLineupSlot> lineup = new ObservableRangeCollection<StartingLineupSlot>();

        public PlayoffChallengeSetLineupPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        /// <summary>
        /// The checks run in order: the doNotRefresh skip wins over the add-player return, and a
        /// full reload happens only if neither applies. The early returns still pass through
        /// finally, so IsBusy is cleared on those paths too.
        /// </summary>
        [RelayCommand]
        private async Task AppearingAsync()
        {
            try
            {
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }

                if (SiteSettings.ReturningAfterAddingPlayer)
                {
                    await refreshTeamRoster();
                    SiteSettings.ReturningAfterAddingPlayer = false;
                    return;
                }

                IsBusy = true;

                var results = 
                    await calmedorWebService.GetUsersTeamsForNav(new SessVarsInputModel(SiteSettings.SessionID));
                UsersTeamsForNav = results.ToList();

                await updateViewForSelectedLeague();
            }
            catch (Exception)
            {
                // Leaves an empty list if the fetch failed before any list existed. Later Find
                // calls in the navigation commands then return null instead of throwing.
                UsersTeamsForNav ??= new List<TeamSummaryItemForMobile>();
                DependencyService.Get<IMessage>()?.LongAlert("Unable to load your teams. Please try again.");
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        private async Task Back()
        {
            await Microsoft.Maui.Controls.Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Resolves the league for SiteSettings.LTUID, then routes by league kind.
        /// Non-playoff-challenge leagues go to the standard lineup page and PlayerOne leagues to
        /// their own page, both as absolute routes under MyTeamsPage. Only a playoff-challenge
        /// league that isn't PlayerOne loads its team here. The PlayoffChallengeLeague check runs
        /// first, so a league flagged as both goes to the standard page.
        /// </summary>
        private async Task updateViewForSelectedLeague()
        {
            // Find returns null when no nav team matches the current LTUID.
            ViewingLeague = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

            ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

            if (ViewingLeagueDetails.PlayoffChallengeLeague == false)
            {
                string nextPageRoute = $"//MyTeamsPage/setlineuppage";
                await Microsoft.Maui.Controls.Shell.Current.GoToAsync(nextPageRoute);
                return;
            }

            if (ViewingLeagueDetails.PlayerOneLeague)
            {
                string nextPageRoute = $"//MyTeamsPage/setlineupplayeronepage";
                await Microsoft.Maui.Controls.Shell.Current.GoToAsync(nextPageRoute);
                return;
            }

            // Picks the user's team within the league by SiteSettings.TeamID; ShowLeagueTeamsModal
            // compares against this team.
            ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == SiteSettings.TeamID);

            await updateViewForSelectedLeagueTeam();
        }

        /// <summary>
        /// Full lineup load: clears the slots and fetches configuration for the current LTUID under
        /// the "FF_D1" code. It then fills the starting slots, stamps each slot with the lock
        /// state, republishes them and sets the pool and exit flags. Any exception is swallowed, so
        /// a failure partway leaves whatever state had been reached.
        /// </summary>
        private async Task updateViewForSelectedLeagueTeam()
        {
            IsBusy = true;

            try
            {
                Lineup.Clear();

                // Writes the backing field, so the generated ContestConfigurationVM property
                // raises no change notification for this assignment.
                contestConfigurationVM = await calmedorWebService.GetPlayoffChallengeConfiguration(new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID));

                // Runs before the slots are stamped and copied, so Lineup receives the slots as
                // this call leaves them.
                contestConfigurationVM.FillRosteredPlayersInStartingSlots();

                // Each slot carries its own copy of RostersLocked, so slot-level bindings can read
                // the lock state without reaching the configuration.
                ContestConfigurationVM.StartingLineupSlots.ForEach(x => x.PCRostersLocked = ContestConfigurationVM.RostersLocked);

                Lineup.AddRange(contestConfigurationVM.StartingLineupSlots, System.Collections.Specialized.NotifyCollectionChangedAction.Add);

                // Example: a NumTeamsInPlayerPool of 0 gives false, and AddPlayer then shows the
                // player-pool alert instead of navigating.
                PlayerPoolAvailable = contestConfigurationVM.NumTeamsInPlayerPool > 0 ? true : false;

                // A second server call decides whether the exit command is offered; ExitLeague
                // asks the server again before acting.
                var exitResponse = await calmedorWebService.AllowUsersToExitPlayoffChallengeContest(new ExitLeagueInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
                AllowExitLeague = exitResponse.DisplayExitButton;
            }
            catch (Exception)
            {
            }

            IsBusy = false;
        }

        /// <summary>
        /// Lighter reload used after roster edits. It fetches only the roster and lock state,
        /// writes them into the existing configuration object and rebuilds the slots. Every other
        /// configuration value from the last full load is kept, and PlayerPoolAvailable and
        /// AllowExitLeague are not recomputed.
        /// </summary>
        private async Task refreshTeamRoster()
        {
            IsBusy = true;

            try
            {
                Lineup.Clear();

                var input = new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID);
                var results = await calmedorWebService.GetPlayoffChallengeTeamRoster(input);
                // The lock state is refreshed too, so a lock that takes effect between loads
                // reaches the slots and the import/export guards.
                contestConfigurationVM.RostersLocked = results.RostersLocked;
                contestConfigurationVM.TeamRoster = results.TeamRoster;

                contestConfigurationVM.FillRosteredPlayersInStartingSlots();

                ContestConfigurationVM.StartingLineupSlots.ForEach(x => x.PCRostersLocked = ContestConfigurationVM.RostersLocked);

                OnPropertyChanged("contestConfigurationVM.StartingLineupSlots");

                Lineup.AddRange(contestConfigurationVM.StartingLineupSlots, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
            }
            catch (Exception)
            {
            }

            IsBusy = false;
        }

        /// <summary>
        /// Steps back one team in UsersTeamsForNav with wrap-around. Example with 3 teams: index 1
        /// goes to 0, and index 0 wraps to 2 (Count - 1). If the current LTUID is not in the list,
        /// which includes an empty list, nothing happens.
        /// </summary>
        [RelayCommand]
        private async Task ShowPreviousLeague()
        {
            var currentLeague = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

            if (currentLeague != null)
            {
                int findLeagueInx = 0;
                int currentInx = UsersTeamsForNav.IndexOf(currentLeague);

                if (currentInx == 0)
                {
                    findLeagueInx = UsersTeamsForNav.Count - 1;
                }
                else
                {
                    findLeagueInx = currentInx - 1;
                }

                // All three selection values change together: updateViewForSelectedLeague reads
                // LTUID and TeamID, and ShowPlayerCard reads LeagueID.
                SiteSettings.LeagueID = UsersTeamsForNav[findLeagueInx].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[findLeagueInx].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[findLeagueInx].LTUID;

                await updateViewForSelectedLeague();
            }
        }

        /// <summary>
        /// Steps forward with wrap-around: with 3 teams, index 1 goes to 2 and index 2 returns to
        /// 0. With a single team, the &gt;= test sends it back to index 0, which reloads the same
        /// league.
        /// </summary>
        [RelayCommand]
        private async Task ShowNextLeague()
        {
            var currentLeague = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

            if (currentLeague != null)
            {
                int findLeagueInx = 0;
                int currentInx = UsersTeamsForNav.IndexOf(currentLeague);

                if (currentInx >= UsersTeamsForNav.Count - 1)
                {
                    findLeagueInx = 0;
                }
                else
                {
                    findLeagueInx = currentInx + 1;
                }

                SiteSettings.LeagueID = UsersTeamsForNav[findLeagueInx].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[findLeagueInx].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[findLeagueInx].LTUID;

                await updateViewForSelectedLeague();
            }
        }

        /// <summary>
        /// Shows the team selector popup and waits for its closed task, whose result is matched as
        /// an LTUID against UsersTeamsForNav. A result that matches no team leaves the selection
        /// and view unchanged.
        /// </summary>
        [RelayCommand]
        private async Task ShowLeaguesModal()
        {
            TeamSelectorPopupViewModel teamSelectorPopupViewModel = new TeamSelectorPopupViewModel(calmedorWebService);

            var modalPage = new TeamSelectorPopup(teamSelectorPopupViewModel);

            await MopupService.Instance.PushAsync(modalPage);

            // Wait for the modal page to be popped
            var result = await modalPage.PopupClosedTask;

            var selectedLTUID = result;

            var selectedLeague = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);

            if (selectedLeague != null)
            {
                SiteSettings.LeagueID = selectedLeague.LeagueID;
                SiteSettings.TeamID = selectedLeague.UsersTeamID;
                SiteSettings.LTUID = selectedLeague.LTUID;

                await updateViewForSelectedLeague();
            }
        }

        /// <summary>
        /// Matches the popup result as a TeamID against the league's teams. The lineup reloads only
        /// when the result names a team other than the one shown. SiteSettings is not changed, so
        /// the reload still requests configuration for the current LTUID.
        /// </summary>
        [RelayCommand]
        private async Task ShowLeagueTeamsModal()
        {
            LeagueTeamSelectorPopupViewModel leagueTeamSelectorPopupViewModel = new LeagueTeamSelectorPopupViewModel(calmedorWebService);

            var modalPage = new LeagueTeamSelectorPopup(leagueTeamSelectorPopupViewModel);

            await MopupService.Instance.PushAsync(modalPage);

            // Wait for the modal page to be popped
            var result = await modalPage.PopupClosedTask;

            var selectedTeamID = result;

            var selectedLeagueTeam = ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedTeamID);

            if (selectedLeagueTeam != null && selectedLeagueTeam.TeamID != ViewingLeagueTeamDetails.TeamID)
            {
                ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedLeagueTeam.TeamID);

                await updateViewForSelectedLeagueTeam();
            }
        }

        [RelayCommand]
        private async Task ShowLiveScoring()
        {
            string nextPageRoute = $"scoreboardpage";
            await Microsoft.Maui.Controls.Shell.Current.GoToAsync(nextPageRoute);
        }

        [RelayCommand]
        private async Task ShowLeague()
        {
            string nextPageRoute = $"leaguemenupage";
            await Microsoft.Maui.Controls.Shell.Current.GoToAsync(nextPageRoute);
        }

        /// <summary>
        /// Opens the add-player page, passing the slot's PositionCategoryCode as a query parameter.
        /// When this page reappears with SiteSettings.ReturningAfterAddingPlayer set,
        /// AppearingAsync does only a roster refresh.
        /// </summary>
        [RelayCommand]
        private async Task AddPlayer(StartingLineupSlot startingLineupSlot)
        {
            if (startingLineupSlot == null)
                return;

            if (PlayerPoolAvailable == false)
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Add Player", "The player pool will be populated once playoff teams are finalized at the end of week 18.", "OK");

                return;
            }

            var nextPageRoute = $"playoffchallengeaddplayerpage?PositionCategoryCode={startingLineupSlot.PositionCategoryCode}";
            await Microsoft.Maui.Controls.Shell.Current.GoToAsync(nextPageRoute);
        }

        /// <summary>
        /// Asks the server to drop the player from the current LTUID's roster. ResultCode 1 counts
        /// as success and triggers a roster refresh. Any other code shows the server's message and
        /// leaves the lineup as it was.
        /// </summary>
        [RelayCommand]
        private async Task DeletePlayer(CALMEDORChallengeRosteredPlayerVM playerSelected)
        {
            if (playerSelected == null)
                return;

            var input = new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID, playerSelected.PlayerID);
            var results = await calmedorWebService.RemovePlayerFromPlayoffChallengeRoster(input);

            if (results.ResultCode == 1)
            {
                await refreshTeamRoster();
            }
            else
            {
                DependencyService.Get<IMessage>().LongAlert(results.Message);
            }
        }

        [RelayCommand]
        private async Task ShowPlayerCard(CALMEDORChallengeRosteredPlayerVM playerSelected)
        {
            if (playerSelected == null)
                return;

            // Set before navigating, so the return to this page skips the reload in
            // AppearingAsync.
            doNotRefresh = true;
            // SourcePageID=1 is passed to the player card page along with the current league and
            // player.
            string nextPageRoute = $"{"playercardpage"}?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
            await Microsoft.Maui.Controls.Shell.Current.GoToAsync(nextPageRoute);
        }


        /// <summary>
        /// Both guards read the configuration from the last load: locked rosters, or no other
        /// eligible teams, stop before the popup. The popup gets contest type "pc" and this LTUID
        /// as destination. Its closed task yields whether an import happened, and only true
        /// triggers a roster refresh.
        /// </summary>
        [RelayCommand]
        private async Task ImportLineup()
        {
            if (contestConfigurationVM.RostersLocked == true)
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Roster Import", "Rosters are locked.", "OK");

                return;
            }

            if (contestConfigurationVM.OtherTeamsForRosterImportExport == false)
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Roster Import", "No other Playoff Challenge Lineups found for user.", "OK");

                return;
            }

            ImportLineupPopupViewModel vm = new ImportLineupPopupViewModel(calmedorWebService);

            vm.ContestType = "pc";
            vm.DestinationLTUIDForImport = SiteSettings.LTUID;

            var modalPage = new ImportLineupPopup(vm);

            await MopupService.Instance.PushAsync(modalPage);

            var lineupImported = await modalPage.PopupClosedTask;

            if (lineupImported == true)
            {
                await refreshTeamRoster();
            }
        }

        /// <summary>
        /// Mirrors ImportLineup with this LTUID as the export source and the same two guards. The
        /// popup's result is awaited but not used, and no refresh follows.
        /// </summary>
        [RelayCommand]
        private async Task ExportLineup()
        {
            if (contestConfigurationVM.RostersLocked == true)
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Roster Import", "Rosters are locked.", "OK");

                return;
            }

            if (contestConfigurationVM.OtherTeamsForRosterImportExport == false)
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Roster Export", "No other Playoff Challenge Lineups found for user.", "OK");

                return;
            }

            ExportLineupPopupViewModel vm = new ExportLineupPopupViewModel(calmedorWebService);

            vm.ContestType = "pc";
            vm.SourceLTUIDForExport = SiteSettings.LTUID;

            var modalPage = new ExportLineupPopup(vm);

            await MopupService.Instance.PushAsync(modalPage);

            var lineupExported = await modalPage.PopupClosedTask;
        }

        /// <summary>
        /// Asks the server again instead of reading AllowExitLeague, so the decision reflects the
        /// server's current answer. When exit is allowed, the Exit/Cancel prompt returns true only
        /// for Exit. Otherwise a single-button alert shows the status message, userConfirmsExit
        /// stays false and nothing else happens.
        /// </summary>
        [RelayCommand]
        private async Task ExitLeague()
        {
            string title = $"Exit League";
            bool userConfirmsExit = false;

            var exitLeague = await calmedorWebService.AllowUsersToExitPlayoffChallengeContest(new ExitLeagueInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

            if (exitLeague.DisplayExitButton == true)
            {
                userConfirmsExit = await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert(title, exitLeague.ExitStatusMessage, "Exit", "Cancel");
            }
            else
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert(title, exitLeague.ExitStatusMessage, "Cancel");
            }

            if (userConfirmsExit == true)
            {
                bool showAlert = false;

                var exitLeagueResponse = await calmedorWebService.ExitPlayoffChallengeContest(new ExitLeagueInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

                // Only ResultCode 1 counts as success and returns to the MyTeamsPage root. A code
                // of 0, a negative code or any code above 1 leads to the failure alert with the
                // server's message.
                if (exitLeagueResponse.ResultCode > 0)
                {
                    if (exitLeagueResponse.ResultCode == 1)
                    {
                        string nextPageRoute = $"//MyTeamsPage";
                        await Microsoft.Maui.Controls.Shell.Current.GoToAsync(nextPageRoute);
                    }
                    else
                        showAlert = true;
                }
                else
                    showAlert = true;

                if (showAlert)
                {
                    await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Exit Unsuccessful", exitLeagueResponse.Message, "OK");
                }
            }
        }
    }
}
