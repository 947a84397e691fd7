/*
 * Runs a weekly-contest lineup screen. On appearing it checks the network, loads the user's teams
 * from the web API and then the league details for App.ltuid. A league that is not a weekly
 * challenge is sent to another lineup route; otherwise the contest configuration is fetched,
 * rostered players are placed into starting slots, and those slots fill the bound Lineup
 * collection. The current selection lives in the static App.leagueID, App.teamID and App.ltuid,
 * which the navigation methods rewrite before reloading. Roster changes reload only the roster,
 * and doNotRefresh lets the next appearance skip reloading.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.ViewModels.Popups;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class WeeklyGameSetLineupViewModel : ViewModelBase
    {
        /// <summary>
        /// ShowPlayerCard sets this before navigating away so the next Appearing returns before
        /// reloading anything; Appearing clears it, so only one reload is skipped. It is public, so
        /// other code can set it too.
        /// </summary>
        public bool doNotRefresh;
        bool networkConnectionFound = true;
        /// <summary>
        /// NetworkConnectionNotFound is computed from the same field and has no setter, so this
        /// setter raises its change notification by hand.
        /// </summary>
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }
        public bool NetworkConnectionNotFound => !networkConnectionFound;

        /// <summary>
        /// The list order is the cycling order used by ShowPreviousLeague and ShowNextLeague. It is
        /// filled only in Appearing and is null until the first successful load.
        /// </summary>
        List<TeamSummaryItemForMobile> usersTeamsForNav;
        public List<TeamSummaryItemForMobile> UsersTeamsForNav
        {
            get => usersTeamsForNav;
            set => SetProperty(ref usersTeamsForNav, value);
        }

        TeamSummaryItemForMobile viewingLeague;
        public TeamSummaryItemForMobile ViewingLeague
        {
            get => viewingLeague;
            set => SetProperty(ref viewingLeague, value);
        }
        LeagueDetailsVMForMobile viewingLeagueDetails;
        public LeagueDetailsVMForMobile ViewingLeagueDetails
        {
            get => viewingLeagueDetails;
            set => SetProperty(ref viewingLeagueDetails, value);
        }
        LeagueDetailsVMForMobileTeamInfo viewingLeagueTeamDetails;
        public LeagueDetailsVMForMobileTeamInfo ViewingLeagueTeamDetails
        {
            get => viewingLeagueTeamDetails;
            set => SetProperty(ref viewingLeagueTeamDetails, value);
        }
        /// <summary>
        /// updateViewForSelectedLeagueTeam assigns the backing field directly, so that load raises
        /// no ContestConfigurationVM notification. refreshTeamRoster, ImportLineup and ExportLineup
        /// all read this field and expect it to be loaded already.
        /// </summary>
        WeeklyContestConfigurationVM contestConfigurationVM;
        public WeeklyContestConfigurationVM ContestConfigurationVM
        {
            get => contestConfigurationVM;
            set => SetProperty(ref contestConfigurationVM, value);
        }
        /// <summary>
        /// The same collection instance stays bound for the view model's lifetime. Reloads clear
        /// and refill it rather than replacing it, so bindings keep their reference.
        /// </summary>
        public ObservableRangeCollection<StartingLineupSlot> Lineup { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand ShowPreviousLeagueCommand { get; }
        public AsyncCommand ShowNextLeagueCommand { get; }
        public AsyncCommand ShowLeaguesModalCommand { get; }
        public AsyncCommand ShowLiveScoringCommand { get; }
        public AsyncCommand ShowLeagueCommand { get; }
        public AsyncCommand ShowLeagueTeamsModalCommand { get; }
        public AsyncCommand<StartingLineupSlot> AddPlayerCommand { get; }

        public AsyncCommand<CALMEDORChallengeRosteredPlayerVM> DeletePlayerCommand { get; }
        public AsyncCommand<CALMEDORChallengeRosteredPlayerVM> PlayerCardCommand { get; }
        public AsyncCommand TerminatePlayerCommand { get; }
        public AsyncCommand DropPlayerCommand { get; }
        public AsyncCommand ImportLineupCommand { get; }
        public AsyncCommand ExportLineupCommand { get; }

        public WeeklyGameSetLineupViewModel()
        {
            Title = "Set Lineup";
            Lineup = new ObservableRangeCollection<StartingLineupSlot>();
            PageAppearingCommand = new AsyncCommand(() => Appearing());
            ShowPreviousLeagueCommand = new AsyncCommand(() => ShowPreviousLeague());
            ShowNextLeagueCommand = new AsyncCommand(() => ShowNextLeague());
            ShowLeaguesModalCommand = new AsyncCommand(() => ShowLeaguesModal());
            ShowLiveScoringCommand = new AsyncCommand(() => ShowLiveScoring());
            ShowLeagueCommand = new AsyncCommand(() => ShowLeague());
            ShowLeagueTeamsModalCommand = new AsyncCommand(() => ShowLeagueTeamsModal());
            AddPlayerCommand = new AsyncCommand<StartingLineupSlot>((player) => AddPlayer(player));
            DeletePlayerCommand = new AsyncCommand<CALMEDORChallengeRosteredPlayerVM>((player) => DeletePlayer(player));
            PlayerCardCommand = new AsyncCommand<CALMEDORChallengeRosteredPlayerVM>((player) => ShowPlayerCard(player));
            ImportLineupCommand = new AsyncCommand(() => ImportLineup());
            ExportLineupCommand = new AsyncCommand(() => ExportLineup());
        }
        /// <summary>
        /// The network check and handler subscription come before both early returns, so the banner
        /// stays current even when the reload is skipped. After that, three outcomes are possible:
        /// a skipped refresh (doNotRefresh), a roster-only refresh after adding a player, or a full
        /// reload. Exceptions are swallowed, and finally always clears IsBusy.
        /// </summary>
        private async Task Appearing()
        {
            try
            {
                //check network status and display banner accordingly
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                // Removing the handler before adding it keeps this instance subscribed at most
                // once, however many times the page appears.
                Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }

                // The flag is reset only after the roster refresh has run. The full team list and
                // contest configuration are kept as loaded.
                if (App.returningAfterAddingPlayer)
                {
                    await refreshTeamRoster();
                    App.returningAfterAddingPlayer = false;
                    return;
                }

                IsBusy = true;

                // ToList copies the result so that Find, IndexOf and indexing are available to the
                // navigation methods.
                var usersTeams = await CALMEDORWebAPIService.GetUsersTeamsForNav(new SessVarsInputModel(App.sessionID));
                UsersTeamsForNav = usersTeams.ToList<TeamSummaryItemForMobile>();

                await updateViewForSelectedLeague();

            }
            catch (Exception) { }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// This reads the field rather than the property, so it depends on the check Appearing or
        /// the connectivity handler last made; while offline nothing is loaded. ViewingLeague is
        /// null if no team has the current App.ltuid. A non-weekly league triggers the absolute
        /// route and returns before the team or lineup is touched. Otherwise the team matching
        /// App.teamID is selected and its lineup loaded.
        /// </summary>
        async Task updateViewForSelectedLeague()
        {
            //update view for league selection

            if (!networkConnectionFound) return;

            ViewingLeague = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);
            ViewingLeagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(App.sessionID, App.ltuid));

            if (!ViewingLeagueDetails.WeeklyChallengeLeague)
            {
                await Shell.Current.GoToAsync("//MyTeamsPage/SetLineupPage");
                return;
            }

            ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == App.teamID);

            await updateViewForSelectedLeagueTeam();
        }
        /// <summary>
        /// Lineup is cleared before the request, so a failure leaves it empty. The request is keyed
        /// by App.sessionID and App.ltuid. IsBusy is reset after the try block whether or not it
        /// succeeded.
        /// </summary>
        async Task updateViewForSelectedLeagueTeam()
        {
            IsBusy = true;

            try
            {
                Lineup.Clear();

                contestConfigurationVM = await CALMEDORWebAPIService.GetWeeklyContestConfiguration(new ChallengeContestInputModel("FF_D1", App.sessionID, App.ltuid));

                // This runs before AddRange so that the slots copied into Lineup already carry the
                // rostered players.
                contestConfigurationVM.FillRosteredPlayersInStartingSlots();

                Lineup.AddRange(contestConfigurationVM.StartingLineupSlots);
            }
            catch (Exception) { }

            IsBusy = false;
        }
        
        /// <summary>
        /// This reloads only the roster and keeps the existing contest configuration. It replaces
        /// TeamRoster, places players into slots again, and repopulates Lineup. If no configuration
        /// has been loaded, the null access throws, the exception is swallowed, and Lineup is left
        /// empty.
        /// </summary>
        async Task refreshTeamRoster()
        {
            IsBusy = true;

            try
            {
                Lineup.Clear();

                var team_roster = await CALMEDORWebAPIService.GetTeamRoster(new ChallengeContestInputModel("FF_D1", App.sessionID, App.ltuid));

                contestConfigurationVM.TeamRoster = team_roster.ToList<CALMEDORChallengeRosteredPlayerVM>();

                contestConfigurationVM.FillRosteredPlayersInStartingSlots();
                OnPropertyChanged("contestConfigurationVM.StartingLineupSlots");

                Lineup.AddRange(contestConfigurationVM.StartingLineupSlots);
            }
            catch (Exception) { }

            IsBusy = false;
        }

        /// <summary>
        /// The index wraps to the end. With 3 teams, index 0 becomes 2 and index 2 becomes 1. If no
        /// team matches App.ltuid, nothing changes. All three App fields are updated before
        /// reloading so that later requests use the new team.
        /// </summary>
        async Task ShowPreviousLeague()
        {
            var viewing_team = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);

            if (viewing_team != null)
            {
                int selected_index = 0;
                var viewing_team_index = UsersTeamsForNav.IndexOf(viewing_team);

                if (viewing_team_index == 0)
                {
                    selected_index = UsersTeamsForNav.Count - 1;
                }
                else
                {
                    selected_index = viewing_team_index - 1;
                }

                App.leagueID = UsersTeamsForNav[selected_index].LeagueID;
                App.teamID = UsersTeamsForNav[selected_index].UsersTeamID;
                App.ltuid = UsersTeamsForNav[selected_index].LTUID;

                updateViewForSelectedLeague();
            }
        }
        /// <summary>
        /// The index wraps to the start. With 3 teams, index 2 becomes 0 and index 0 becomes 1. The
        /// &gt;= test treats the last position as the wrap point.
        /// </summary>
        async Task ShowNextLeague()
        {
            var viewing_team = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);

            if (viewing_team != null)
            {
                int selected_index = 0;
                var viewing_team_index = UsersTeamsForNav.IndexOf(viewing_team);

                if (viewing_team_index >= (UsersTeamsForNav.Count - 1))
                {
                    selected_index = 0;
                }
                else
                {
                    selected_index = viewing_team_index + 1;
                }

                App.leagueID = UsersTeamsForNav[selected_index].LeagueID;
                App.teamID = UsersTeamsForNav[selected_index].UsersTeamID;
                App.ltuid = UsersTeamsForNav[selected_index].LTUID;

                updateViewForSelectedLeague();
            }
        }
        /// <summary>
        /// The popup's closing task yields the chosen LTUID. If it matches none of the user's
        /// teams, the selection and view stay as they are.
        /// </summary>
        async Task ShowLeaguesModal()
        {
            var modalPage = new TeamSelectorPopup();

            await PopupNavigation.Instance.PushAsync(modalPage);
            var selectedLTUID = await modalPage.PopupClosedTask;

            var viewing_team = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);

            if (viewing_team != null)
            {
                App.leagueID = viewing_team.LeagueID;
                App.teamID = viewing_team.UsersTeamID;
                App.ltuid = viewing_team.LTUID;

                updateViewForSelectedLeague();
            }
        }

        /// <summary>
        /// The view reloads only when the chosen team exists in the league and differs from the one
        /// shown. The second Find uses the same ID, so it returns the same team object as
        /// selectedLeagueTeam.
        /// </summary>
        async Task ShowLeagueTeamsModal()
        {
            var modalPage = new LeagueTeamSelectorPopup();

            await PopupNavigation.Instance.PushAsync(modalPage);
            var selectedTeamID = await modalPage.PopupClosedTask;

            var selectedLeagueTeam = ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedTeamID);

            if (selectedLeagueTeam != null && selectedLeagueTeam.TeamID != ViewingLeagueTeamDetails.TeamID)
            {
                ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedLeagueTeam.TeamID);

                updateViewForSelectedLeagueTeam();
            }
        }

        async Task ShowLiveScoring()
        {
            var route = "ScoreboardPage";
            await Shell.Current.GoToAsync(route);
        }
        async Task ShowLeague()
        {
            var route = "LeagueMenuPage";
            await Shell.Current.GoToAsync(route);
        }
        /// <summary>
        /// The relative route pushes the add-player page with the slot's position category as a
        /// query parameter. When control returns, Appearing handles it through
        /// App.returningAfterAddingPlayer.
        /// </summary>
        async Task AddPlayer(StartingLineupSlot startingLineupSlot)
        {
            if (startingLineupSlot == null) return;

            string reg_route = "WeeklyGameAddPlayerPage?PositionCategoryCode=" + startingLineupSlot.PositionCategoryCode;
            await Shell.Current.GoToAsync(reg_route);
        }
        /// <summary>
        /// A ResultCode of 1 reloads only the roster. Any other code leaves Lineup unchanged and
        /// shows the server's message through the platform IMessage service.
        /// </summary>
        async Task DeletePlayer(CALMEDORChallengeRosteredPlayerVM playerSelected)
        {
            if (playerSelected == null) return;

            var drop_response = await CALMEDORWebAPIService.RemovePlayerFromWeeklyChallengeRoster(new ChallengeContestInputModel("FF_D1", App.sessionID, App.ltuid, playerSelected.PlayerID));

            if (drop_response.ResultCode == 1)
            {
                await refreshTeamRoster();
            }
            else
            {
                DependencyService.Get<IMessage>().LongAlert(drop_response.Message);
            }
        }

        /// <summary>
        /// doNotRefresh is set before navigating, so returning from the card leaves Lineup as it
        /// was rather than reloading it. The route passes a fixed source page ID of 1 together with
        /// App.leagueID and the player's ID.
        /// </summary>
        async Task ShowPlayerCard(CALMEDORChallengeRosteredPlayerVM playerSelected)
        {
            if (playerSelected == null) return;

            doNotRefresh = true;
            var playercard_route = string.Format("{0}?SourcePageID={1}&LeagueID={2}&PlayerID={3}", "PlayerCardPage", 1, App.leagueID, playerSelected.PlayerID);
            await Shell.Current.GoToAsync(playercard_route);
        }

        /// <summary>
        /// This returns early with an alert when the configuration reports no other teams to import
        /// from. The popup's view model targets the current App.ltuid. The popup result is a bool,
        /// and the roster is reloaded only when it is true.
        /// </summary>
        async Task ImportLineup()
        {
            if (!contestConfigurationVM.OtherTeamsForRosterImportExport)
            {
                await Application.Current.MainPage.DisplayAlert("Roster Import", "No other Weekly Challenge Lineups found for user.", "OK");
                return;
            }

            var modalPage = new ImportLineupPopup();
            var vm = new ImportLineupPopupViewModel();
            vm.ContestType = "wc";
            vm.DestinationLTUIDForImport = App.ltuid;
            modalPage.BindingContext = vm;

            await PopupNavigation.Instance.PushAsync(modalPage);
            var import_completed = await modalPage.PopupClosedTask;

            //refresh page
            if (import_completed)
            {
                await refreshTeamRoster();
            }
        }

        /// <summary>
        /// This uses the same guard as ImportLineup, with the current App.ltuid as the source. The
        /// popup's close is awaited, but nothing is reloaded afterwards.
        /// </summary>
        async Task ExportLineup()
        {
            if (!contestConfigurationVM.OtherTeamsForRosterImportExport)
            {
                await Application.Current.MainPage.DisplayAlert("Roster Export", "No other Weekly Challenge Lineups found for user.", "OK");
                return;
            }

            var modalPage = new ExportLineupPopup();
            var vm = new ExportLineupPopupViewModel();
            vm.ContestType = "wc";
            vm.SourceLTUIDForExport = App.ltuid;
            modalPage.BindingContext = vm;

            await PopupNavigation.Instance.PushAsync(modalPage);
            await modalPage.PopupClosedTask;
        }

        /// <summary>
        /// In Shell routing, ".." pops one level off the navigation stack.
        /// </summary>
        async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Like Appearing, this sets the NetworkConnectionFound property, so NetworkConnectionNotFound
        /// raises a change notification from here.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Any access level other than Internet, such as ConstrainedInternet or Local, counts
            // as no connection.
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
                return;
            }
            NetworkConnectionFound = false;
        }

    }
}
