/*
 * Backs the lineup page, where each player's button moves, drops or terminates that player
 * depending on the Mode query parameter. On every appearance it reloads league details, which
 * decide whether the IR section shows. Unless it is returning from a player card, it also fetches
 * the team lineup, sizes the starters grid, labels every button with the mode and refills the
 * three collections. A button press either confirms and calls drop or terminate and then returns
 * to the set-lineup page, or stores the player's ID in App.movePlayerID and opens the move-player
 * page, which reads that ID.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell fills Mode from the "Mode" query parameter when navigating here; without that
    /// parameter it keeps its default "MOVE".
    /// </summary>
    [QueryProperty("Mode", "Mode")]
    public class EditLineupViewModel : ViewModelBase
    {
        #region Properties
        public bool doNotRefresh = false;
        private bool networkConnectionFound = true;
        /// <summary>
        /// The setter also raises a change for NetworkConnectionNotFound, because that property is
        /// computed from the same field and has no setter of its own.
        /// </summary>
        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }
        public bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }
        private bool showIRSection;
        public bool ShowIRSection
        {
            get { return showIRSection; }
            set => SetProperty(ref showIRSection, value);
        }
        /// <summary>
        /// Initial height used until Refresh recomputes it from the number of starters.
        /// </summary>
        private int startersGridHeight = 440;
        public int StartersGridHeight
        {
            get { return startersGridHeight; }
            set => SetProperty(ref startersGridHeight, value);
        }
        private LeagueDetailsVMForMobile viewingLeagueDetails;
        public LeagueDetailsVMForMobile ViewingLeagueDetails
        {
            get { return viewingLeagueDetails; }
            set => SetProperty(ref viewingLeagueDetails, value);
        }
        LeagueDetailsVMForMobileTeamInfo viewingLeagueTeamDetails;
        public LeagueDetailsVMForMobileTeamInfo ViewingLeagueTeamDetails
        {
            get { return viewingLeagueTeamDetails; }
            set => SetProperty(ref viewingLeagueTeamDetails, value);
        }
        /// <summary>
        /// These setters raise no change notification. The collections are created once in the
        /// constructor and refilled with ReplaceRange, so bindings see updates through the
        /// collection events instead.
        /// </summary>
        ObservableRangeCollection<StartingLineupSlotViewModel> startingLineup;
        public ObservableRangeCollection<StartingLineupSlotViewModel> StartingLineup
        {
            get => startingLineup;
            set => startingLineup = value;
        }
        ObservableRangeCollection<RosteredPlayerViewModel> bench;
        public ObservableRangeCollection<RosteredPlayerViewModel> Bench
        {
            get => bench;
            set => bench = value;
        }
        ObservableRangeCollection<RosteredPlayerViewModel> injuredReserves;
        public ObservableRangeCollection<RosteredPlayerViewModel> InjuredReserves
        {
            get => injuredReserves;
            set => injuredReserves = value;
        }
        #endregion

        #region Constructor
        public EditLineupViewModel()
        {
            Title = "Edit Lineup";
            StartingLineup = new ObservableRangeCollection<StartingLineupSlotViewModel>();
            Bench = new ObservableRangeCollection<RosteredPlayerViewModel>();
            InjuredReserves = new ObservableRangeCollection<RosteredPlayerViewModel>();
            PageAppearingCommand = new AsyncCommand(Appearing, allowsMultipleExecutions: false);
            PageDisappearingCommand = new AsyncCommand(Disappearing, allowsMultipleExecutions: false);
            CloseCommand = new AsyncCommand(Close, allowsMultipleExecutions: false);
            MovePlayerCommand = new AsyncCommand<RosteredPlayerViewModel>(MovePlayer, allowsMultipleExecutions: false);
            PlayerCardCommand = new AsyncCommand<RosteredPlayerViewModel>(ShowPlayerCard, allowsMultipleExecutions: false);
        }
        #endregion

        #region Commands
        #region Inherited
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        #endregion

        #region New
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand<RosteredPlayerViewModel> MovePlayerCommand { get; }
        public AsyncCommand<RosteredPlayerViewModel> PlayerCardCommand { get; }
        #endregion
        #endregion

        #region Properties

        public string Mode { get; set; } = "MOVE";
        #endregion

        #region Methods
        /// <summary>
        /// League details are fetched even when doNotRefresh is set, so ShowIRSection is updated on
        /// every appearance. Any exception from the web calls is caught and ignored, which leaves
        /// the page showing what it had before.
        /// </summary>
        private async Task Appearing()
        {
            try
            {
                /// Verify NetWork Connectivity
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
                /// Populate the Page
                ViewingLeagueDetails =
                    await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(
                        new LeagueDetailsInputModel(App.sessionID, App.ltuid));
                // The IR section shows only for dynasty leagues.
                ShowIRSection = ViewingLeagueDetails.DynastyLeague;
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }
                await Refresh();
            }
            catch (Exception)
            {
            }
        }
        private async Task Refresh()
        {
            var lineupInfo = await CALMEDORWebAPIService.GetTeamLineup(new TeamRosterInputModel(App.leagueID, App.teamID, App.nflWeek, false));
            // Sets 60 units per starter row plus 21; for example, 9 starters give 9 * 60 + 21 =
            // 561.
            StartersGridHeight = (lineupInfo.Starters.Count * 60) + 21;
            /// Set Button Text (MOVE, DROP or TERMINATE)
            string mode = "MOVE";
            // Mode is compared in upper case, so "drop" yields DROP. Any value other than
            // TERMINATE or DROP, including an unexpected one, yields MOVE.
            switch (Mode.ToUpper())
            {
                case "TERMINATE":
                    mode = "TERMINATE";
                    break;
                case "DROP":
                    mode = "DROP";
                    break;
                default:
                    mode = "MOVE";
                    break;
            }
            foreach (var starter in lineupInfo.Starters)
            {
                // Empty starting slots, where there is no player or the player ID is empty, get no
                // button label.
                if(starter.Player != null &&
                    !string.IsNullOrEmpty(starter.Player.PlayerID))
                {
                    starter.Player.MoveButtonLabel = mode;
                }
            }
            foreach (var benchPlayer in lineupInfo.BenchPlayers)
            {
                benchPlayer.MoveButtonLabel = mode;
            }
            foreach (var irPlayer in lineupInfo.InjuredReserves)
            {
                irPlayer.MoveButtonLabel = mode;
            }
            /// Set the Form Properties
            StartingLineup.ReplaceRange(lineupInfo.Starters);
            Bench.ReplaceRange(lineupInfo.BenchPlayers);
            InjuredReserves.ReplaceRange(lineupInfo.InjuredReserves);
        }
        /// <summary>
        /// Ignores null or locked players without any message. The action taken follows the same
        /// Mode switch that Refresh used for the button labels.
        /// </summary>
        private async Task MovePlayer(RosteredPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }
            if (player.Locked)
            {
                return;
            }
            switch (Mode.ToUpper())
            {
                case "TERMINATE":
                    var questionMessageTerm = $"Are you sure you want to terminate {player.FullName}.";
                    // DisplayAlert returns true only for "Yes"; Cancel breaks out of the switch
                    // without calling the API.
                    var deleteResultTerm = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Terminate Player", questionMessageTerm, "Yes", "Cancel");
                    if (deleteResultTerm == false)
                    {
                        break;
                    }
                    var terminateResult = await
                        CALMEDORWebAPIService.TerminatePlayer(
                            new TerminatePlayerInputModel(App.sessionID, App.ltuid, player.PlayerID));
                    // Terminate success is read by converting Data to a boolean, and its failure
                    // text comes from Message. Drop, by contrast, checks Status and shows Data as
                    // text.
                    if (Convert.ToBoolean(terminateResult.Data))
                    {
                        // An absolute route, so the navigation stack is reset to MyTeams and then
                        // SetLineup instead of popping a single page.
                        await Shell.Current.GoToAsync($"//{PageIdentifier.MyTeamsPage}/{PageIdentifier.SetLineupPage}");
                        break;
                    }
                    else
                    {
                        DependencyService.Get<IMessage>().LongAlert(terminateResult.Message);
                    }
                    break;
                case "DROP":
                    var questionMessage = $"Are you sure you want to drop {player.FullName}.";
                    var deleteResult = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Drop Player", questionMessage, "Yes", "Cancel");
                    if (deleteResult == false)
                    {
                        break;
                    }
                    var dropResult = await
                        CALMEDORWebAPIService.DropPlayer(
                            new DropPlayerInputModel(App.sessionID, App.ltuid, player.PlayerID));
                    if (dropResult.Status)
                    {
                        await Shell.Current.GoToAsync($"//{PageIdentifier.MyTeamsPage}/{PageIdentifier.SetLineupPage}");
                        break;
                    }
                    else
                    {
                        DependencyService.Get<IMessage>().LongAlert(dropResult.Data.ToString());
                    }
                    break;
                default:
                    // Sets the ID before navigating because the move-player page reads
                    // App.movePlayerID when it refreshes, and it clears the ID when it closes.
                    App.movePlayerID = player.PlayerID;
                    var pageToGoTo = PageIdentifier.EditLineupMovePlayerPage;
                    await Shell.Current.GoToAsync(pageToGoTo);
                    break;
            }
        }
        private async Task ShowPlayerCard(RosteredPlayerViewModel playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }
            /// Set doNotRefresh so we retain info when returning to this page
            doNotRefresh = true;
            // Setting doNotRefresh just above makes Appearing skip the lineup reload when the user
            // comes back from this card.
            var pageToGoTo = $"{PageIdentifier.PlayerCardPage}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(pageToGoTo);
        }
        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
                return;
            }
            NetworkConnectionFound = false;
        }
        /// <summary>
        /// Goes back with the same absolute route used after a drop or terminate, not with "..".
        /// </summary>
        private async Task Close()
        {
            await Shell.Current.GoToAsync($"//{PageIdentifier.MyTeamsPage}/{PageIdentifier.SetLineupPage}");
        }
        #endregion
    }
}
