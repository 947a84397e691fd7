/*
 * Backs one step of building a global bid group: choosing the rostered players the group will
 * drop, in priority order. When the page appears, Appearing loads the group, the user's teams and
 * the bidding state from the web API. GetFilteredRosteredPlayersPool then fills the player list
 * using the position filter, search text and sort column. The add, reorder and remove commands
 * change the group's drop-player list on a deep copy and assign it back to CurrentGlobalBidGroup.
 * ShowPlayerAvailability fetches the leagues for one player, and UpdateUsersTeams restyles the
 * user's teams by whether that player can be bid on in each league. The next and previous commands
 * save the group and navigate according to PrimaryPurposeCode.
 */
using MvvmHelpers;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = MvvmHelpers.Commands.Command;

namespace CALMEDOR.ViewModels
{
    public class GlobalBidGroupAddDropPlayersViewModel : ViewModelBase
    {
        #region Class Properties
        /// <summary>
        /// Backing flag for the network state, written by Appearing and by the connectivity
        /// handler.
        /// </summary>
        bool networkConnectionFound = true;
        /// <summary>
        /// The setter also raises NetworkConnectionNotFound, because that property is derived from
        /// the same field. Appearing and Connectivity_ConnectivityChanged assign the field
        /// directly, so they raise neither notification.
        /// </summary>
        bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }
        bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }
        /// <summary>
        /// Page state flags bound by the view. doNotRefresh is set before opening a player card so
        /// the next Appearing skips the reload.
        /// </summary>
        bool busyGridIsVisible;
        bool doNotRefresh;
        bool biddingEnabled;
        bool biddingDisabled;
        bool showRosteredPlayers;
        bool showYourLeagues;
        bool orderTeamsByUsersSortOrder;
        bool showOnlyLeaguesWherePlayerIsRostered;
        bool showPreviousButton;
        bool showNextButton;
        string stepNumber;
        string biddingDisabledMessage;
        bool showSearchPanel;
        /// <summary>
        /// Heights in layout units. The search panel is 0 when closed and 50 when open, and the
        /// list height is 44 per row.
        /// </summary>
        int searchPanelHeight;
        int numUsersLeagues;
        int playersListViewHeight;
        /// <summary>
        /// Initial sort sent to the API. SortByColumn lowercases each new column before comparing
        /// it with this value, so it is kept in lower case.
        /// </summary>
        string sortColumn = "ytdfp";
        string sortOrder = "desc";
        /// <summary>
        /// Initial styles match the starting state: search panel closed and "all" positions active.
        /// The resource keys are read from Application.Current when the view model is constructed,
        /// so the application resources must already be loaded by then.
        /// </summary>
        Style searchFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
        Style searchIconStyle = (Style)(Application.Current.Resources["VisibleButton"]);
        Style searchIconWhiteStyle = (Style)(Application.Current.Resources["InvisibleButton"]);
        Style allPositionsFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterActive"]);
        Style qbFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
        Style rbFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
        Style wrFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
        Style teFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
        Style flexFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
        Style pkFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
        Style dfFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
        Style allPositionsLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPosActive"]);
        Style qbLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        Style rbLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        Style wrLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        Style teLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        Style flexLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        Style pkLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        Style dfLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        NFLTeam selectedNFLTeamFilter;
        /// <summary>
        /// The group being edited. Every add, reorder and remove replaces it with a new object.
        /// </summary>
        GlobalBidGroup currentGlobalBidGroup;
        /// <summary>
        /// Last API result for the player pool. AddDropPlayer, ShowPlayerAvailability and
        /// RemovePlayer look players up in its RosteredPlayers.
        /// </summary>
        FilteredRosteredPlayersForCreateGlobalBidGroupVM rosteredPlayersVM;
        /// <summary>
        /// Empty by default, so the pool starts unfiltered by name. PlayerPositionFilter holds the
        /// lower-case code that is sent to the API.
        /// </summary>
        string playerSearchText = string.Empty;
        string playerPositionFilter = "all";
        List<NFLTeam> NFLTeams;
        /// <summary>
        /// Scratch list that GetFilteredRosteredPlayersPool rebuilds on each call before it copies
        /// the list into FilteredRosteredPlayers.
        /// </summary>
        List<CreateGlobalBidGroupVM_RosteredPlayer> filteredRosteredPlayers;
        /// <summary>
        /// Loaded by Appearing and read by UpdateUsersTeams. UpdateUsersTeams depends on it, so it
        /// must not run before the first successful load.
        /// </summary>
        CreateGlobalBidGroupVM createGlobalBidGroupVM;
        /// <summary>
        /// When true, UpdateUsersTeams styles each team by the target player's availability instead
        /// of with default styles.
        /// </summary>
        bool targetPlayerSet;
        CreateGlobalBidGroupVM_RosteredPlayer targetPlayer;
        int targetPlayerBidAmount = 1;
        /// <summary>
        /// Leagues returned for the current target player, set by ShowPlayerAvailability.
        /// UpdateUsersTeams matches each of the user's teams against it by LeagueID.
        /// </summary>
        List<CreateGlobalBidGroupVM_UsersTeam> CurrentRosteredPlayerSearchLeagueAndTeamsList;
        #endregion

        #region Properties
        public int SearchPanelHeight
        {
            get => searchPanelHeight;
            set => SetProperty(ref searchPanelHeight, value);
        }
        public bool ShowSearchPanel
        {
            get => showSearchPanel;
            set => SetProperty(ref showSearchPanel, value);
        }
        public int PlayersListViewHeight
        {
            get => playersListViewHeight;
            set => SetProperty(ref playersListViewHeight, value);
        }
        public Style SearchFrameStyle
        {
            get => searchFrameStyle;
            set => SetProperty(ref searchFrameStyle, value);
        }
        public Style SearchIconStyle
        {
            get => searchIconStyle;
            set => SetProperty(ref searchIconStyle, value);
        }
        public Style SearchIconWhiteStyle
        {
            get => searchIconWhiteStyle;
            set => SetProperty(ref searchIconWhiteStyle, value);
        }
        public Style AllPositionsFrameStyle
        {
            get => allPositionsFrameStyle;
            set => SetProperty(ref allPositionsFrameStyle, value);
        }
        public Style QBFrameStyle
        {
            get => qbFrameStyle;
            set => SetProperty(ref qbFrameStyle, value);
        }
        public Style RBFrameStyle
        {
            get => rbFrameStyle;
            set => SetProperty(ref rbFrameStyle, value);
        }
        public Style WRFrameStyle
        {
            get => wrFrameStyle;
            set => SetProperty(ref wrFrameStyle, value);
        }
        public Style TEFrameStyle
        {
            get => teFrameStyle;
            set => SetProperty(ref teFrameStyle, value);
        }
        public Style FlexFrameStyle
        {
            get => flexFrameStyle;
            set => SetProperty(ref flexFrameStyle, value);
        }
        public Style PKFrameStyle
        {
            get => pkFrameStyle;
            set => SetProperty(ref pkFrameStyle, value);
        }
        public Style DFFrameStyle
        {
            get => dfFrameStyle;
            set => SetProperty(ref dfFrameStyle, value);
        }
        public Style AllPositionsLabelStyle
        {
            get => allPositionsLabelStyle;
            set => SetProperty(ref allPositionsLabelStyle, value);
        }
        public Style QBLabelStyle
        {
            get => qbLabelStyle;
            set => SetProperty(ref qbLabelStyle, value);
        }
        public Style RBLabelStyle
        {
            get => rbLabelStyle;
            set => SetProperty(ref rbLabelStyle, value);
        }
        public Style WRLabelStyle
        {
            get => wrLabelStyle;
            set => SetProperty(ref wrLabelStyle, value);
        }
        public Style TELabelStyle
        {
            get => teLabelStyle;
            set => SetProperty(ref teLabelStyle, value);
        }
        public Style FlexLabelStyle
        {
            get => flexLabelStyle;
            set => SetProperty(ref flexLabelStyle, value);
        }
        public Style PKLabelStyle
        {
            get => pkLabelStyle;
            set => SetProperty(ref pkLabelStyle, value);
        }
        public Style DFLabelStyle
        {
            get => dfLabelStyle;
            set => SetProperty(ref dfLabelStyle, value);
        }
        public GlobalBidGroup CurrentGlobalBidGroup
        {
            get => currentGlobalBidGroup;
            set => SetProperty(ref currentGlobalBidGroup, value);
        }
        public string StepNumber
        {
            get => stepNumber;
            set => SetProperty(ref stepNumber, value);
        }
        public bool BusyGridIsVisible
        {
            get => busyGridIsVisible;
            set => SetProperty(ref busyGridIsVisible, value);
        }
        public bool BiddingEnabled
        {
            get => biddingEnabled;
            set => SetProperty(ref biddingEnabled, value);
        }
        public bool BiddingDisabled
        {
            get => biddingDisabled;
            set => SetProperty(ref biddingDisabled, value);
        }
        public string BiddingDisabledMessage
        {
            get => biddingDisabledMessage;
            set => SetProperty(ref biddingDisabledMessage, value);
        }
        public bool ShowRosteredPlayers
        {
            get => showRosteredPlayers;
            set => SetProperty(ref showRosteredPlayers, value);
        }
        public bool ShowYourLeagues
        {
            get => showYourLeagues;
            set => SetProperty(ref showYourLeagues, value);
        }
        /// <summary>
        /// The setter only acts on a real change. It assigns the field without SetProperty and
        /// rebuilds the teams map directly. UpdateUsersTeams contains no await, so it completes
        /// before the setter returns.
        /// </summary>
        public bool OrderTeamsByUsersSortOrder
        {
            get => orderTeamsByUsersSortOrder;
            set
            {
                if (value != orderTeamsByUsersSortOrder)
                {
                    orderTeamsByUsersSortOrder = value;
                    UpdateUsersTeams();
                }
            }
        }
        /// <summary>
        /// Setting the filter starts a pool reload that is not awaited. Because the reload awaits a
        /// web call, the list refreshes after the setter has returned.
        /// </summary>
        public string PlayerPositionFilter
        {
            get => playerPositionFilter;
            set
            {
                SetProperty(ref playerPositionFilter, value);
                GetFilteredRosteredPlayersPool();
            }
        }
        public string PlayerSearchText
        {
            get => playerSearchText;
            set => SetProperty(ref playerSearchText, value);
        }
        public NFLTeam SelectedNFLTeamFilter
        {
            get => selectedNFLTeamFilter;
            set => SetProperty(ref selectedNFLTeamFilter, value);
        }
        /// <summary>
        /// Grouped teams shown in the leagues panel, replaced as a whole by UpdateUsersTeams.
        /// </summary>
        public ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup> UsersTeamsAndAvailabilityMap { get; set; }
        public FilteredRosteredPlayersForCreateGlobalBidGroupVM RosteredPlayersVM
        {
            get => rosteredPlayersVM;
            set => SetProperty(ref rosteredPlayersVM, value);
        }
        /// <summary>
        /// Rows shown in the player list, replaced as a whole by GetFilteredRosteredPlayersPool.
        /// </summary>
        public ObservableRangeCollection<CreateGlobalBidGroupVM_RosteredPlayer> FilteredRosteredPlayers { get; set; }
        /// <summary>
        /// When true and a target player is set, UpdateUsersTeams leaves out leagues where the
        /// player is locked from bidding. It rebuilds only when the value actually changes.
        /// </summary>
        public bool ShowOnlyLeaguesWherePlayerIsRostered
        {
            get => showOnlyLeaguesWherePlayerIsRostered;
            set
            {
                if (value != showOnlyLeaguesWherePlayerIsRostered)
                {
                    showOnlyLeaguesWherePlayerIsRostered = value;
                    UpdateUsersTeams();
                }
            }
        }
        public bool ShowPreviousButton
        {
            get => showPreviousButton;
            set => SetProperty(ref showPreviousButton, value);
        }
        public bool ShowNextButton
        {
            get => showNextButton;
            set => SetProperty(ref showNextButton, value);
        }
        /// <summary>
        /// Also raises TargetPlayer. ShowPlayerAvailability fills TargetPlayer's fields after
        /// assigning it, so this second notification lets bindings pick up the filled values.
        /// </summary>
        public bool TargetPlayerSet
        {
            get => targetPlayerSet;
            set
            {
                SetProperty(ref targetPlayerSet, value);
                OnPropertyChanged(nameof(TargetPlayer));
            }
        }
        public CreateGlobalBidGroupVM_RosteredPlayer TargetPlayer
        {
            get => targetPlayer;
            set => SetProperty(ref targetPlayer, value);
        }
        #endregion

        #region Commands
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand ReturnToBidGroupsLandingCommand { get; }
        public AsyncCommand GoToNextStepCommand { get; }
        public AsyncCommand GoToPreviousStepCommand { get; }
        public AsyncCommand<string> SortByColumnCommand { get; }
        public AsyncCommand ShowNFLTeamsModalCommand { get; }
        public AsyncCommand<CreateGlobalBidGroupVM_RosteredPlayer> PlayerCardCommand { get; }
        public Command FilterBySearchCommand { get; }
        public Command FilterByAllPositionsCommand { get; }
        public Command FilterByQBCommand { get; }
        public Command FilterByRBCommand { get; }
        public Command FilterByWRCommand { get; }
        public Command FilterByTECommand { get; }
        public Command FilterByPKCommand { get; }
        public Command FilterByDFCommand { get; }
        public Command SearchPlayersCommand { get; }
        public Command SearchPlayersTextChangedCommand { get; }
        public Command ShowRosteredPlayersCommand { get; }
        public Command ShowYourLeaguesCommand { get; }
        public AsyncCommand<string> ShowPlayerAvailabilityCommand { get; }
        public AsyncCommand<CreateGlobalBidGroupVM_RosteredPlayer> AddDropPlayerCommand { get; }
        public AsyncCommand<GlobalBidGroupDropPlayer> MovePlayerDownCommand { get; }
        public AsyncCommand<GlobalBidGroupDropPlayer> MovePlayerUpCommand { get; }
        public AsyncCommand<GlobalBidGroupDropPlayer> RemovePlayerCommand { get; }
        #endregion

        /// <summary>
        /// Wires every command to its handler. No data is loaded until PageAppearingCommand runs.
        /// </summary>
        public GlobalBidGroupAddDropPlayersViewModel()
        {
            Title = "Global Bid Group Add Drop Players";
            UsersTeamsAndAvailabilityMap = new ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup>();
            FilteredRosteredPlayers = new ObservableRangeCollection<CreateGlobalBidGroupVM_RosteredPlayer>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            ReturnToBidGroupsLandingCommand = new AsyncCommand(ReturnToBidGroupsLanding);
            GoToNextStepCommand = new AsyncCommand(GoToNextStep);
            GoToPreviousStepCommand = new AsyncCommand(GoToPreviousStep);
            PlayerCardCommand = new AsyncCommand<CreateGlobalBidGroupVM_RosteredPlayer>(ShowPlayerCard);
            FilterBySearchCommand = new Command(FilterBySearch);
            FilterByAllPositionsCommand = new Command(FilterByAllPositions);
            FilterByQBCommand = new Command(FilterByQB);
            FilterByRBCommand = new Command(FilterByRB);
            FilterByWRCommand = new Command(FilterByWR);
            FilterByTECommand = new Command(FilterByTE);
            FilterByPKCommand = new Command(FilterByPK);
            FilterByDFCommand = new Command(FilterByDF);
            SortByColumnCommand = new AsyncCommand<string>(SortByColumn);
            SearchPlayersCommand = new Command(SearchPlayers);
            SearchPlayersTextChangedCommand = new Command(SearchPlayersTextChanged);
            ShowRosteredPlayersCommand = new Command(ShowRosteredPlayersPanel);
            ShowYourLeaguesCommand = new Command(ShowYourLeaguesPanel);
            ShowPlayerAvailabilityCommand = new AsyncCommand<string>(ShowPlayerAvailability);
            AddDropPlayerCommand = new AsyncCommand<CreateGlobalBidGroupVM_RosteredPlayer>(AddDropPlayer);
            MovePlayerUpCommand = new AsyncCommand<GlobalBidGroupDropPlayer>(MovePlayerUp);
            MovePlayerDownCommand = new AsyncCommand<GlobalBidGroupDropPlayer>(MovePlayerDown);
            RemovePlayerCommand = new AsyncCommand<GlobalBidGroupDropPlayer>(RemovePlayer);
        }

        #region Methods
        /// <summary>
        /// Runs each time the page appears. The subscription at the top is placed before the early
        /// return, so it is paired with the unsubscription in Disappearing on every appearance.
        /// </summary>
        async Task Appearing()
        {
            try
            {
                networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // Set by ShowPlayerCard. Returning early keeps any unsaved edits to
                // CurrentGlobalBidGroup, which would otherwise be replaced with
                // App.CurrentGlobalBidGroup and a fresh load.
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }

                BusyGridIsVisible = true;
                IsBusy = true;
                // Starts from the group kept on App by the previous step. Later edits change only
                // this view model's copy until GoToNextStep or GoToPreviousStep saves them.
                CurrentGlobalBidGroup = App.CurrentGlobalBidGroup;
                createGlobalBidGroupVM = await CALMEDORWebAPIService.GetCreateGlobalBidGroupVM(new GlobalBidGroupInputModel(App.sessionID, App.CurrentGlobalBidGroup.GlobalBidGroupID));
                // Copied onto every player row by GetFilteredRosteredPlayersPool.
                numUsersLeagues = createGlobalBidGroupVM.UsersTeams.Count;

                if (createGlobalBidGroupVM.SystemBiddingState.BiddingOpen)
                {
                    // For purpose code 1 this is step 2, reached from the requested-players page,
                    // so a previous button is shown. Otherwise it is step 1 with no previous
                    // button.
                    StepNumber = CurrentGlobalBidGroup.PrimaryPurposeCode == 1 ? "2" : "1";
                    ShowPreviousButton = CurrentGlobalBidGroup.PrimaryPurposeCode == 1;
                    ShowNextButton = true;
                    // Teams are built before the pool is loaded. Both awaits finish before the
                    // busy grid is hidden.
                    await UpdateUsersTeams();
                    await GetFilteredRosteredPlayersPool();
                    BiddingDisabled = false;
                    ShowRosteredPlayers = true;
                    ShowYourLeagues = false;
                    BusyGridIsVisible = false;
                }
                else
                {
                    // With bidding closed, neither panel is shown and only the server's status
                    // message is displayed.
                    BiddingDisabledMessage = createGlobalBidGroupVM.SystemBiddingState.StatusMessage;
                    BiddingDisabled = true;
                    ShowRosteredPlayers = false;
                    ShowYourLeagues = false;
                    BusyGridIsVisible = false;
                }

                IsBusy = false;
            }
            catch (Exception)
            {
                // Any failure in the load, including the web calls, ends here. The busy state is
                // cleared and an alert is shown; the exception is not rethrown.
                BusyGridIsVisible = false;
                IsBusy = false;
                await Shell.Current.DisplayAlert("Error", "The bid group could not be loaded. Please try again.", "OK");
            }
        }

        /// <summary>
        /// Switches the view to the player list. The player list and the leagues panel are never
        /// both true after either of these two methods.
        /// </summary>
        void ShowRosteredPlayersPanel()
        {
            ShowRosteredPlayers = true;
            ShowYourLeagues = false;
        }

        void ShowYourLeaguesPanel()
        {
            ShowRosteredPlayers = false;
            ShowYourLeagues = true;
        }
        /// <summary>
        /// Rebuilds the leagues map from createGlobalBidGroupVM's teams, grouped by league type and
        /// optionally in the user's sort order. Each team gets one of three looks: default when no
        /// target player is set, green when the target player can be bid on in that league, and
        /// unavailable when the player is locked there.
        /// </summary>
        async Task UpdateUsersTeams()
        {
            List<CreateGlobalBidGroupVM_LeagueTypeGroup> UsersTeamsByLeagueType = new List<CreateGlobalBidGroupVM_LeagueTypeGroup>();

            foreach (CreateGlobalBidGroupVM_LeagueTypeGroup LeagueTypeGroup in createGlobalBidGroupVM.GetUsersTeamsByLeagueTypeGroup(OrderTeamsByUsersSortOrder))
            {
                List<CreateGlobalBidGroupVM_UsersTeam> FilteredUsersTeams = new List<CreateGlobalBidGroupVM_UsersTeam>();

                foreach (CreateGlobalBidGroupVM_UsersTeam usersTeam in LeagueTypeGroup.UsersTeams)
                {
                    if (TargetPlayerSet)
                    {
                        // Finds the availability entry for this team's league in the list fetched
                        // for the target player.
                        var leagueTeam = CurrentRosteredPlayerSearchLeagueAndTeamsList.Find(ut => ut.LeagueID == usersTeam.LeagueID);

                        if (leagueTeam.PlayerLockedFromBidding)
                        {
                            // Locked leagues are dropped entirely instead of being shown as
                            // unavailable.
                            if (ShowOnlyLeaguesWherePlayerIsRostered)
                            {
                                continue;
                            }

                            usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)(Application.Current.Resources["GlobalBidUnavailableContainer"]);
                            usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)(Application.Current.Resources["GlobalBidUnavailable"]);
                            usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)(Application.Current.Resources["GlobalBidLabelUnavailable"]);
                            usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_unavailable.png";
                        }
                        else
                        {
                            usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)(Application.Current.Resources["GlobalBidAvailableContainer"]);
                            usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)(Application.Current.Resources["GlobalBidAvailableGreen"]);
                            usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)(Application.Current.Resources["GlobalBidLabelAvailableGreen"]);
                            usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_available_green.png";
                        }
                    }
                    else
                    {
                        // With no target player, every team gets the default look and no icon.
                        usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)(Application.Current.Resources["GlobalBidAvailableContainer"]);
                        usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)(Application.Current.Resources["GlobalBidAvailableDefault"]);
                        usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)(Application.Current.Resources["GlobalBidLabelDefault"]);
                        usersTeam.LeaguePlayerAvailabilityImageSourceFilename = string.Empty;
                    }

                    FilteredUsersTeams.Add(usersTeam);
                }

                // A league-type group is kept only if at least one of its teams survived
                // filtering. For example, with ShowOnlyLeaguesWherePlayerIsRostered on and every
                // team in a group locked, the whole group disappears.
                if (FilteredUsersTeams.Count > 0)
                {
                    // The kept teams are added to a new group object built from the source group,
                    // so the source group's team list is not changed here.
                    var button = new CreateGlobalBidGroupVM_LeagueTypeGroup(LeagueTypeGroup);
                    button.UsersTeams.AddRange( FilteredUsersTeams);
                    UsersTeamsByLeagueType.Add(button);
                }
            }

            UsersTeamsAndAvailabilityMap.ReplaceRange(UsersTeamsByLeagueType);
        }

        /// <summary>
        /// Requests the pool from the API with the current position, search text and sort, then
        /// filters it again locally by name. The local match is a lower-cased substring test, so
        /// with the text "son" any name containing "son" in any case is kept. Empty text keeps
        /// every row.
        /// </summary>
        async Task GetFilteredRosteredPlayersPool()
        {
            RosteredPlayersVM = await CALMEDORWebAPIService.GetFilteredRosteredPlayersForGlobalBidGroupCreation(new GlobalBidGroupInputModel(
                    App.sessionID, PlayerPositionFilter, "all", PlayerSearchText, sortColumn, sortOrder, 1));

            filteredRosteredPlayers = new List<CreateGlobalBidGroupVM_RosteredPlayer>();

            foreach (var rp in RosteredPlayersVM.RosteredPlayers)
            {
                if (string.IsNullOrEmpty(PlayerSearchText) || rp.PlayerName.ToLower().IndexOf(PlayerSearchText.ToLower()) != -1)
                {
                    // Marks rows already in the group's drop list by PlayerID, so the add control
                    // reflects the current group after each reload.
                    if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Any(p => p.PlayerID == rp.PlayerID))
                    {
                        rp.AddedToGlobalBidGroup = true;
                    }
                    else
                    {
                        rp.AddedToGlobalBidGroup = false;
                    }

                    rp.NumUsersLeagues = numUsersLeagues;

                    filteredRosteredPlayers.Add(rp);
                }
            }

            // Sizes the list to its rows, 44 per row. For example, 12 players give a height of
            // 528.
            PlayersListViewHeight = filteredRosteredPlayers.Count * 44;
            FilteredRosteredPlayers.ReplaceRange(filteredRosteredPlayers);
        }

        /// <summary>
        /// Chooses the sort order for a column tap. Tapping the current column flips asc and desc.
        /// A new column starts desc if it is percentageowned, avgfp or rosteredinleagues, and asc
        /// otherwise. For example, starting from ytdfp desc, tapping ytdfp gives ytdfp asc, then
        /// tapping avgfp gives avgfp desc. The pool is then reloaded.
        /// </summary>
        async Task SortByColumn(string newSortColumn)
        {
            string newSortOrder = "asc";
            // The comparisons below are against lower-case names, so the parameter is lowercased
            // first.
            newSortColumn = newSortColumn.ToLower();

            if (newSortColumn == "percentageowned" || newSortColumn == "avgfp" || newSortColumn == "rosteredinleagues")
            {
                newSortOrder = "desc";
            }

            if (newSortColumn == sortColumn)
            {
                if (sortOrder == "asc")
                {
                    sortOrder = "desc";
                }
                else
                {
                    sortOrder = "asc";
                }
            }
            else
            {
                sortOrder = newSortOrder;
            }

            sortColumn = newSortColumn;
            await GetFilteredRosteredPlayersPool();
        }

        /// <summary>
        /// Toggles the search panel. The branch reads ShowSearchPanel before it is flipped at the
        /// end, so the first branch runs when the panel is being closed.
        /// </summary>
        async void FilterBySearch()
        {
            if (ShowSearchPanel)
            {
                SearchPanelHeight = 0;
                SearchFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
                SearchIconStyle = (Style)(Application.Current.Resources["VisibleButton"]);
                SearchIconWhiteStyle = (Style)(Application.Current.Resources["InvisibleButton"]);
                // Closing the panel clears the search text and reloads the pool, so a hidden
                // search no longer filters the list.
                PlayerSearchText = string.Empty;
                await GetFilteredRosteredPlayersPool();
            }
            else
            {
                // Opening the panel only shows it and swaps the icons. No reload happens until a
                // search is run.
                SearchPanelHeight = 50;
                SearchFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterActive"]);
                SearchIconStyle = (Style)(Application.Current.Resources["InvisibleButton"]);
                SearchIconWhiteStyle = (Style)(Application.Current.Resources["VisibleButton"]);
            }

            ShowSearchPanel = !ShowSearchPanel;
        }

        /// <summary>
        /// Runs the search with the current PlayerSearchText.
        /// </summary>
        async void SearchPlayers()
        {
            await GetFilteredRosteredPlayersPool();
        }

        /// <summary>
        /// Reloads only when the text becomes empty or whitespace, which restores the unfiltered
        /// list and hides the keyboard. Other edits wait for SearchPlayers.
        /// </summary>
        async void SearchPlayersTextChanged()
        {
            if (PlayerSearchText.Trim() == string.Empty)
            {
                await GetFilteredRosteredPlayersPool();
                DependencyService.Get<IKeyboardHelper>().HideKeyboard();
            }
        }

        /// <summary>
        /// Clears the position filter. Setting PlayerPositionFilter starts the reload before the
        /// styles are changed, and this method makes "all" the only active frame and label.
        /// </summary>
        void FilterByAllPositions()
        {
            PlayerPositionFilter = "all";
            AllPositionsFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterActive"]);
            QBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            RBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            WRFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            TEFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            PKFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            DFFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPosActive"]);
            QBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            RBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            WRLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            TELabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            PKLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            DFLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        }

        /// <summary>
        /// Tapping the filter that is already active returns to all positions. Otherwise QB becomes
        /// the only active frame and label. The next five methods follow the same pattern for their
        /// own position codes.
        /// </summary>
        void FilterByQB()
        {
            if (PlayerPositionFilter == "qb")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "qb";
            AllPositionsFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            QBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterActive"]);
            RBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            WRFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            TEFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            PKFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            DFFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            QBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPosActive"]);
            RBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            WRLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            TELabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            PKLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            DFLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        }

        void FilterByRB()
        {
            if (PlayerPositionFilter == "rb")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "rb";
            AllPositionsFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            QBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            RBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterActive"]);
            WRFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            TEFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            FlexFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            PKFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            DFFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            QBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            RBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPosActive"]);
            WRLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            TELabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            FlexLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            PKLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            DFLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        }

        void FilterByWR()
        {
            if (PlayerPositionFilter == "wr")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "wr";
            AllPositionsFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            QBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            RBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            WRFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterActive"]);
            TEFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            FlexFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            PKFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            DFFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            QBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            RBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            WRLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPosActive"]);
            TELabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            FlexLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            PKLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            DFLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        }

        void FilterByTE()
        {
            if (PlayerPositionFilter == "te")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "te";
            AllPositionsFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            QBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            RBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            WRFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            TEFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterActive"]);
            FlexFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            PKFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            DFFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            QBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            RBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            WRLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            TELabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPosActive"]);
            FlexLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            PKLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            DFLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        }

        void FilterByPK()
        {
            if (PlayerPositionFilter == "pk")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "pk";
            AllPositionsFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            QBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            RBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            WRFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            TEFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            FlexFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            PKFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterActive"]);
            DFFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            QBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            RBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            WRLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            TELabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            FlexLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            PKLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPosActive"]);
            DFLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
        }

        void FilterByDF()
        {
            if (PlayerPositionFilter == "df")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "df";
            AllPositionsFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            QBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            RBFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            WRFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            TEFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            FlexFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            PKFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilter"]);
            DFFrameStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterActive"]);
            AllPositionsLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            QBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            RBLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            WRLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            TELabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            FlexLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            PKLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPos"]);
            DFLabelStyle = (Style)(Application.Current.Resources["DraftRoomPosFilterPosActive"]);
        }

        /// <summary>
        /// Opens the player card for a row. Null selections are ignored.
        /// </summary>
        async Task ShowPlayerCard(CreateGlobalBidGroupVM_RosteredPlayer playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }

            // Set before navigating so that Appearing skips its reload when the user comes back,
            // keeping the group as edited.
            doNotRefresh = true;
            string sPage = "PlayerCardPage?SourcePageID=1&LeagueID=" + App.leagueID + "&PlayerID=" + playerSelected.PlayerID;
            await Shell.Current.GoToAsync(sPage);
        }

        /// <summary>
        /// Makes a player the target for the leagues panel. The player is looked up first in the
        /// group's drop list and then in the loaded pool, and the matching fields are copied into a
        /// fresh TargetPlayer. The drop list supplies PositionCode where the pool supplies
        /// Position.
        /// </summary>
        async Task ShowPlayerAvailability(string playerID)
        {
            var player = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == playerID);
            // A new object on every call, so values from a previous target never carry over.
            TargetPlayer = new CreateGlobalBidGroupVM_RosteredPlayer();

            if (player == null)
            {
                var fullPlayerList = RosteredPlayersVM.RosteredPlayers.Find(p => p.PlayerID == playerID);

                if (fullPlayerList != null)
                {
                    TargetPlayer.PlayerID = playerID;
                    TargetPlayer.PlayerName = fullPlayerList.PlayerName;
                    TargetPlayer.Position = fullPlayerList.Position;
                    TargetPlayer.NFLTeam = fullPlayerList.NFLTeam;
                    TargetPlayer.SportsDataForeignKey = fullPlayerList.SportsDataForeignKey;
                    TargetPlayerSet = true;
                }
            }
            else
            {
                TargetPlayer.PlayerID = playerID;
                TargetPlayer.PlayerName = player.PlayerName;
                TargetPlayer.Position = player.PositionCode;
                TargetPlayer.NFLTeam = player.NFLTeam;
                TargetPlayer.SportsDataForeignKey = player.SportsDataForeignKey;
                TargetPlayerSet = true;
            }

            // An empty PlayerID means neither lookup found the player, and no leagues are fetched.
            if (!string.IsNullOrEmpty(TargetPlayer.PlayerID))
            {
                var response = await CALMEDORWebAPIService.GetLeaguesPlayerRosteredInForGlobalBidGroupCreation(new GlobalBidGroupInputModel
                {
                    SessionID = App.sessionID,
                    PlayerID = TargetPlayer.PlayerID
                });

                // Stored before UpdateUsersTeams runs, because UpdateUsersTeams reads this list
                // for every team once TargetPlayerSet is true.
                CurrentRosteredPlayerSearchLeagueAndTeamsList = response.ToList();
                await UpdateUsersTeams();
                // Switches to the leagues panel so the restyled teams are visible.
                ShowYourLeaguesPanel();
            }
        }

        /// <summary>
        /// Adds a pool player to the end of the drop list. Null players, players missing from the
        /// current pool, and players already in the group are ignored.
        /// </summary>
        async Task AddDropPlayer(CreateGlobalBidGroupVM_RosteredPlayer player)
        {
            if (player == null)
                return;

            var playerExists = RosteredPlayersVM.RosteredPlayers.Find(fa => fa.PlayerID == player.PlayerID);

            if (playerExists == null)
            {
                return;
            }

            if (!CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                // Priorities are 1-based, so a group with 3 drop players gives the new one
                // priority 4.
                int nextPriority = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Count + 1;
                GlobalBidGroupDropPlayer bidGroupPlayer = new GlobalBidGroupDropPlayer(player, nextPriority);
                // The change is made on a deep copy and assigned back, so SetProperty receives a
                // different reference and raises CurrentGlobalBidGroup. Mutating the existing list
                // alone would not notify.
                GlobalBidGroup newGBG = CurrentGlobalBidGroup.DeepCopy();
                newGBG.GlobalBidGroupDropPlayers.Add(bidGroupPlayer);
                newGBG.SortPlayersByPriority();
                CurrentGlobalBidGroup = newGBG;
                // Updates the shown row's flag without reloading the pool.
                playerExists.AddedToGlobalBidGroup = true;
            }
        }

        /// <summary>
        /// Swaps a drop player with the one above it. The first entry, at index 0, is left as is.
        /// </summary>
        async Task MovePlayerUp(GlobalBidGroupDropPlayer player)
        {
            if (player == null)
                return;

            if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                var thisPlayer = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID);
                int playerIndex = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.IndexOf(thisPlayer);

                if (playerIndex > 0)
                {
                    // Trace: the player at index 2 with priority 3 gets 2, and the player at index
                    // 1 gets 3. After sorting they trade places. This depends on the list being in
                    // priority order with neighbours one apart.
                    int thisPlayerPriority = thisPlayer.Priority;
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[playerIndex].Priority = thisPlayerPriority - 1;
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[playerIndex - 1].Priority = thisPlayerPriority;
                    // Priorities are changed on the current list. The deep copy is then sorted and
                    // assigned back so that the change is announced.
                    GlobalBidGroup newGBG = CurrentGlobalBidGroup.DeepCopy();
                    newGBG.SortPlayersByPriority();
                    CurrentGlobalBidGroup = newGBG;
                }
            }
        }

        /// <summary>
        /// Mirror of MovePlayerUp. The last entry, at index Count - 1, cannot move down.
        /// </summary>
        async Task MovePlayerDown(GlobalBidGroupDropPlayer player)
        {
            if (player == null)
                return;

            if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                int lastPriorityIndex = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Count - 1;
                var thisPlayer = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID);
                int playerIndex = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.IndexOf(thisPlayer);

                if (playerIndex != -1 && playerIndex < lastPriorityIndex)
                {
                    int thisPlayerPriority = thisPlayer.Priority;
                    // Trace: the player at index 1 with priority 2 gets 3, and the player at index
                    // 2 gets 2. Sorting then swaps them.
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[playerIndex].Priority = thisPlayerPriority + 1;
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[playerIndex + 1].Priority = thisPlayerPriority;
                    GlobalBidGroup newGBG = CurrentGlobalBidGroup.DeepCopy();
                    newGBG.SortPlayersByPriority();
                    CurrentGlobalBidGroup = newGBG;
                }
            }
        }

        /// <summary>
        /// Removes a drop player by PlayerID on a deep copy, sorts the copy, and assigns it back so
        /// the change is announced.
        /// </summary>
        async Task RemovePlayer(GlobalBidGroupDropPlayer player)
        {
            if (player == null)
                return;

            if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                GlobalBidGroup newGBG = CurrentGlobalBidGroup.DeepCopy();
                newGBG.GlobalBidGroupDropPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
                newGBG.SortPlayersByPriority();
                CurrentGlobalBidGroup = newGBG;
                // The player may not be in the currently filtered pool. The row's flag is cleared
                // only if the player is found there.
                CreateGlobalBidGroupVM_RosteredPlayer playerExists = RosteredPlayersVM.RosteredPlayers.Find(rp => rp.PlayerID == player.PlayerID);

                if (playerExists != null)
                {
                    playerExists.AddedToGlobalBidGroup = false;
                }
            }
        }

        /// <summary>
        /// Leaves the flow by absolute route without saving the group.
        /// </summary>
        async Task ReturnToBidGroupsLanding()
        {
            await Shell.Current.GoToAsync("//MyTeamsPage/SetLineupPage/BidGroupsLandingPage");
        }

        /// <summary>
        /// Saves the drop list, then stores the group on App so the next page starts from it.
        /// Purpose code 1 goes on to review, and any other code goes to the requested-players step.
        /// </summary>
        async Task GoToNextStep()
        {
            await CALMEDORWebAPIService.SaveGlobalBidGroupPlayers(new GlobalBidGroupInputModel(App.sessionID, CurrentGlobalBidGroup));

            if (CurrentGlobalBidGroup.PrimaryPurposeCode == 1)
            {
                App.CurrentGlobalBidGroup = CurrentGlobalBidGroup;
                string sPage = "GlobalBidGroupReviewPage";
                await Shell.Current.GoToAsync(sPage);
            }
            else
            {
                App.CurrentGlobalBidGroup = CurrentGlobalBidGroup;
                string sPage = "GlobalBidGroupAddRequestedPlayersPage";
                await Shell.Current.GoToAsync(sPage);
            }
        }

        /// <summary>
        /// Only purpose code 1 has a previous step, matching ShowPreviousButton. For other codes
        /// this does nothing. The group is saved before navigating, so edits made here are kept.
        /// </summary>
        async Task GoToPreviousStep()
        {
            if (CurrentGlobalBidGroup.PrimaryPurposeCode == 1)
            {
                await CALMEDORWebAPIService.SaveGlobalBidGroupPlayers(new GlobalBidGroupInputModel(App.sessionID, CurrentGlobalBidGroup));
                App.CurrentGlobalBidGroup = CurrentGlobalBidGroup;
                string sPage = "GlobalBidGroupAddRequestedPlayersPage";
                await Shell.Current.GoToAsync(sPage);
            }
        }

        /// <summary>
        /// Unsubscribes the handler that Appearing adds on every appearance, so the handler is not
        /// attached more than once.
        /// </summary>
        async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Tracks the network state. Only NetworkAccess.Internet counts as connected; any other
        /// access level counts as no connection.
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
        #endregion
    }
}
