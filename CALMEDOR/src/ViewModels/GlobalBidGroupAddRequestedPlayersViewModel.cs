/*
 * Drives the page where the user builds the ordered list of players requested in a global bid
 * group. When the page appears, it loads NFL teams, the group from App.CurrentGlobalBidGroup and a
 * server view model of the user's teams and bidding state. If bidding is open, it builds the
 * league availability map and the filtered free-agent pool. Position, team, search and sort
 * controls all lead to GetFilteredPlayerPool, which re-queries the service and flags players
 * already in the group. Add, move and remove reassign CurrentGlobalBidGroup to a deep copy so
 * derived bindings refresh. Next and previous validate, save, write the group back to App and
 * navigate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MvvmHelpers;
using MvvmHelpers.Commands;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using CALMEDOR.Shared.Enums;
using Command = MvvmHelpers.Commands.Command;

namespace CALMEDOR.ViewModels
{
    public class GlobalBidGroupAddRequestedPlayersViewModel : ViewModelBase
    {
        #region Private Vars

        /// <summary>
        /// Starts true and is rewritten from Connectivity.NetworkAccess when the page appears and
        /// whenever the connectivity event fires; the field is assigned directly in both places.
        /// </summary>
        private bool networkConnectionFound = true;

        /// <summary>
        /// Drives the busy overlay. Appearing sets it while loading and clears it on the open,
        /// closed and error paths alike.
        /// </summary>
        private bool busyGridIsVisible;

        /// <summary>
        /// One-shot flag set by ShowPlayerCard. On the next Appearing the connectivity handler is
        /// still subscribed, but the reload is skipped and the flag is cleared, so filters and the
        /// in-progress group survive a visit to the player card.
        /// </summary>
        private bool doNotRefresh;

        private bool biddingEnabled;
        /// <summary>
        /// Mirrors the server's bidding state from Appearing; when true, both player panels are
        /// hidden and BiddingDisabledMessage carries the server's status text.
        /// </summary>
        private bool biddingDisabled;
        /// <summary>
        /// The two panel flags are kept opposite by ShowAvailablePlayersPanel and
        /// ShowYourLeaguesPanel; only the closed-bidding branch of Appearing sets both false.
        /// </summary>
        private bool showAvailablePlayers;
        private bool showYourLeagues;
        /// <summary>
        /// Passed to GetUsersTeamsByLeagueTypeGroup to choose the team order; the property setter
        /// rebuilds the league map only when the value actually changes.
        /// </summary>
        private bool orderTeamsByUsersSortOrder;
        /// <summary>
        /// Only matters while a target player is set: true drops leagues where that player is
        /// locked from bidding, false keeps them with the unavailable styles.
        /// </summary>
        private bool showOnlyLeaguesWherePlayerIsAvailable;
        private bool showPreviousButton;
        private bool showNextButton;
        /// <summary>
        /// Step label for the page: "1" for waiver groups and "2" for any other purpose, chosen in
        /// Appearing.
        /// </summary>
        private string stepNumber;
        private string biddingDisabledMessage;

        /// <summary>
        /// Whether the search panel is open; FilterBySearch flips it only after applying the height
        /// and styles for the new state.
        /// </summary>
        private bool showSearchPanel;
        /// <summary>
        /// 0 while the search panel is closed and 50 while open, as set by FilterBySearch.
        /// </summary>
        private int searchPanelHeight;
        /// <summary>
        /// Count of the user's teams taken from the loaded view model; GetFilteredPlayerPool copies
        /// it onto every free agent it keeps.
        /// </summary>
        private int numUsersLeagues;

        /// <summary>
        /// Empty means no name filter. The text is sent to the service and also matched again
        /// client side in GetFilteredPlayerPool.
        /// </summary>
        private string playerSearchText = string.Empty;

        /// <summary>
        /// Column and direction sent with every pool query; SortByColumn rewrites both. The page
        /// opens sorted by "ytdfp" descending.
        /// </summary>
        private string sortColumn = "ytdfp";
        private string sortOrder = "desc";

        /// <summary>
        /// Position code sent to the service. The filter commands set one of "all", "qb", "rb",
        /// "wr", "te", "pk" or "df", and "all" is the starting value.
        /// </summary>
        private string playerPositionFilter = "all";
        /// <summary>
        /// Height given to the players list, 44 units per row, recomputed after each query.
        /// </summary>
        private int playersListViewHeight;

        /// <summary>
        /// Selected team filter; its NFLTeamCode is sent with each query. Appearing sets it to the
        /// synthetic "all" entry before the first query reads it.
        /// </summary>
        private NFLTeam selectedNFLTeamFilter;

        /// <summary>
        /// Last service response for the current filters. AddPlayer, RemovePlayer and
        /// ShowPlayerAvailability look players up in its FreeAgents, so a player hidden by the
        /// filters is not found there.
        /// </summary>
        private FilteredFreeAgentsForCreateGlobalBidGroupVM availableFreeAgentsVM;

        /// <summary>
        /// Teams from the service with the "all" option inserted at index 0; ShowNFLTeamsModal
        /// searches it by team code.
        /// </summary>
        private List<NFLTeam> NFLTeams;

        /// <summary>
        /// Working list built by GetFilteredPlayerPool and pushed into FilteredFreeAgentPool with a
        /// single ReplaceRange.
        /// </summary>
        private List<CreateGlobalBidGroupVM_FreeAgent> filteredAvailableFreeAgents;

        /// <summary>
        /// Search toggle styles are read from application resources at construction. Their initial
        /// values are the same closed-state styles that FilterBySearch restores when the panel
        /// closes.
        /// </summary>
        private Style searchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        private Style searchIconStyle = (Style)Application.Current.Resources["VisibleButton"];
        private Style searchIconWhiteStyle = (Style)Application.Current.Resources["InvisibleButton"];

        /// <summary>
        /// Position chip styles start with the all-positions chip active and the rest inactive,
        /// matching the initial "all" filter value.
        /// </summary>
        private Style allPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
        private Style qbFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        private Style rbFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        private Style wrFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        private Style teFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        private Style flexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        private Style pkFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        private Style dfFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        private Style allPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
        private Style qbLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        private Style rbLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        private Style wrLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        private Style teLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        private Style flexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        private Style pkLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        private Style dfLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

        /// <summary>
        /// Server view model loaded in Appearing with the user's teams and the system bidding
        /// state. UpdateUsersTeams reads it, so it has to be loaded before the league map is built.
        /// </summary>
        private CreateGlobalBidGroupVM createGlobalBidGroupVM;

        /// <summary>
        /// Group being edited on this page. Add and remove build a deep copy; moves first adjust
        /// priorities on this instance and then copy. Every edit ends by assigning the copy through
        /// CurrentGlobalBidGroup so the bound properties are raised.
        /// </summary>
        private GlobalBidGroup currentGlobalBidGroup;
        /// <summary>
        /// Set by ShowPlayerAvailability once a player is resolved; while true, UpdateUsersTeams
        /// styles each league by that player's availability instead of the neutral default.
        /// </summary>
        private bool targetPlayerSet;
        /// <summary>
        /// Bid compared against each team's FAAB balance in UpdateUsersTeams. It is reset to 1 for
        /// a free agent and taken from BidAmount for a player already in the group.
        /// </summary>
        private int targetPlayerBidAmount = 1;
        /// <summary>
        /// Snapshot of the player whose league availability is shown; ShowPlayerAvailability
        /// replaces it with a fresh instance on each call.
        /// </summary>
        private CreateGlobalBidGroupVM_FreeAgent targetPlayer;
        /// <summary>
        /// Per-league availability for the target player, fetched by ShowPlayerAvailability. While
        /// TargetPlayerSet is true, UpdateUsersTeams looks each team's league up here by LeagueID.
        /// </summary>
        private List<CreateGlobalBidGroupVM_UsersTeam> CurrentFreeAgentSearchLeagueAndTeamsList;

        #endregion Private Vars

        #region Helper Bindable Properties

        private bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set
            {
                // NetworkConnectionNotFound has no field of its own, so it is raised here
                // alongside the value it is derived from.
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }

        /// <summary>
        /// Inverse of networkConnectionFound, recomputed on every read.
        /// </summary>
        private bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }

        public int SearchPanelHeight
        {
            get { return searchPanelHeight; }
            set { SetProperty(ref searchPanelHeight, value); }
        }

        public bool ShowSearchPanel
        {
            get { return showSearchPanel; }
            set { SetProperty(ref showSearchPanel, value); }
        }

        public int PlayersListViewHeight
        {
            get { return playersListViewHeight; }
            set { SetProperty(ref playersListViewHeight, value); }
        }

        public Style SearchFrameStyle
        {
            get { return searchFrameStyle; }
            set { SetProperty(ref searchFrameStyle, value); }
        }

        public Style SearchIconStyle
        {
            get { return searchIconStyle; }
            set { SetProperty(ref searchIconStyle, value); }
        }

        public Style SearchIconWhiteStyle
        {
            get { return searchIconWhiteStyle; }
            set { SetProperty(ref searchIconWhiteStyle, value); }
        }

        public Style AllPositionsFrameStyle
        {
            get { return allPositionsFrameStyle; }
            set { SetProperty(ref allPositionsFrameStyle, value); }
        }

        public Style QBFrameStyle
        {
            get { return qbFrameStyle; }
            set { SetProperty(ref qbFrameStyle, value); }
        }

        public Style RBFrameStyle
        {
            get { return rbFrameStyle; }
            set { SetProperty(ref rbFrameStyle, value); }
        }

        public Style WRFrameStyle
        {
            get { return wrFrameStyle; }
            set { SetProperty(ref wrFrameStyle, value); }
        }

        public Style TEFrameStyle
        {
            get { return teFrameStyle; }
            set { SetProperty(ref teFrameStyle, value); }
        }

        public Style FlexFrameStyle
        {
            get { return flexFrameStyle; }
            set { SetProperty(ref flexFrameStyle, value); }
        }

        public Style PKFrameStyle
        {
            get { return pkFrameStyle; }
            set { SetProperty(ref pkFrameStyle, value); }
        }

        public Style DFFrameStyle
        {
            get { return dfFrameStyle; }
            set { SetProperty(ref dfFrameStyle, value); }
        }

        public Style AllPositionsLabelStyle
        {
            get { return allPositionsLabelStyle; }
            set { SetProperty(ref allPositionsLabelStyle, value); }
        }

        public Style QBLabelStyle
        {
            get { return qbLabelStyle; }
            set { SetProperty(ref qbLabelStyle, value); }
        }

        public Style RBLabelStyle
        {
            get { return rbLabelStyle; }
            set { SetProperty(ref rbLabelStyle, value); }
        }

        public Style WRLabelStyle
        {
            get { return wrLabelStyle; }
            set { SetProperty(ref wrLabelStyle, value); }
        }

        public Style TELabelStyle
        {
            get { return teLabelStyle; }
            set { SetProperty(ref teLabelStyle, value); }
        }

        public Style FlexLabelStyle
        {
            get { return flexLabelStyle; }
            set { SetProperty(ref flexLabelStyle, value); }
        }

        public Style PKLabelStyle
        {
            get { return pkLabelStyle; }
            set { SetProperty(ref pkLabelStyle, value); }
        }

        public Style DFLabelStyle
        {
            get { return dfLabelStyle; }
            set { SetProperty(ref dfLabelStyle, value); }
        }

        public GlobalBidGroup CurrentGlobalBidGroup
        {
            get
            {
                return currentGlobalBidGroup;
            }
            set
            {
                // Every property derived from the requested-player list is raised here. Assigning
                // a new group instance is what makes the layout follow an edit; changing the list
                // inside the same instance raises nothing.
                SetProperty(ref currentGlobalBidGroup, value);
                OnPropertyChanged(nameof(PrimaryPlayer));
                OnPropertyChanged(nameof(ContingencyPlayers));
                OnPropertyChanged(nameof(PrimaryPlayerSet));
                OnPropertyChanged(nameof(ContingencyPlayersSet));
                OnPropertyChanged(nameof(StepNavigationButtonsRowHeight));
                OnPropertyChanged(nameof(ShowStepNavigationButtons));
                OnPropertyChanged(nameof(ContingencyPlayersLabelRowHeight));
                OnPropertyChanged(nameof(ContingencyPlayersSeparatorRowHeight));
                OnPropertyChanged(nameof(ContingencyPlayersRowHeight));
            }
        }

        /// <summary>
        /// The first entry in the requested-player list is treated as the primary player. With no
        /// group or an empty list, a blank placeholder is returned so bindings always have an
        /// object to read.
        /// </summary>
        public GlobalBidGroupRequestedPlayer PrimaryPlayer
        {
            get
            {
                if (currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0)
                {
                    return currentGlobalBidGroup.GlobalBidGroupRequestedPlayers[0];
                }
                else
                {
                    return new GlobalBidGroupRequestedPlayer();
                }
            }
        }

        /// <summary>
        /// Every entry after the first. For example, with four requested players GetRange(1, 3)
        /// returns indices 1 to 3; with fewer than two a new empty list is returned.
        /// </summary>
        public List<GlobalBidGroupRequestedPlayer> ContingencyPlayers
        {
            get
            {
                if (currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1)
                {
                    int numContingencyPlayers = currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count - 1;
                    return currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.GetRange(1, numContingencyPlayers);
                }
                else
                {
                    return new List<GlobalBidGroupRequestedPlayer>();
                }
            }
        }

        /// <summary>
        /// At least one requested player, the same test PrimaryPlayer uses to choose a real entry
        /// over the placeholder.
        /// </summary>
        public bool PrimaryPlayerSet
        {
            get
            {
                return currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0;
            }
        }

        /// <summary>
        /// At least two requested players, the same test ContingencyPlayers uses before taking its
        /// range.
        /// </summary>
        public bool ContingencyPlayersSet
        {
            get
            {
                return currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1;
            }
        }

        #endregion Helper Bindable Properties

        #region Properties

        public bool BusyGridIsVisible
        {
            get { return busyGridIsVisible; }
            set { SetProperty(ref busyGridIsVisible, value); }
        }

        public bool ShowPreviousButton
        {
            get { return showPreviousButton; }
            set { SetProperty(ref showPreviousButton, value); }
        }

        public bool ShowNextButton
        {
            get { return showNextButton; }
            set { SetProperty(ref showNextButton, value); }
        }

        /// <summary>
        /// The navigation row is 38 high once any player is requested and collapses to 0 otherwise;
        /// the number converts implicitly to an absolute GridLength.
        /// </summary>
        public GridLength StepNavigationButtonsRowHeight
        {
            get
            {
                if (currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0)
                {
                    return 38;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Uses the same condition as StepNavigationButtonsRowHeight, so the buttons and their row
        /// appear and collapse together.
        /// </summary>
        public bool ShowStepNavigationButtons
        {
            get
            {
                if (currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The contingency label row (40), separator row (1) and list row (Auto) below all open
        /// only when two or more players are requested and collapse to 0 otherwise.
        /// </summary>
        public GridLength ContingencyPlayersLabelRowHeight
        {
            get
            {
                if (currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1)
                {
                    return 40;
                }
                else
                {
                    return 0;
                }
            }
        }

        public GridLength ContingencyPlayersSeparatorRowHeight
        {
            get
            {
                if (currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public GridLength ContingencyPlayersRowHeight
        {
            get
            {
                if (currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1)
                {
                    return GridLength.Auto;
                }
                else
                {
                    return 0;
                }
            }
        }

        public string StepNumber
        {
            get
            {
                return stepNumber;
            }
            set
            {
                SetProperty(ref stepNumber, value);
            }
        }

        public bool BiddingEnabled
        {
            get { return biddingEnabled; }
            set { SetProperty(ref biddingEnabled, value); }
        }

        public bool BiddingDisabled
        {
            get { return biddingDisabled; }
            set { SetProperty(ref biddingDisabled, value); }
        }

        public string BiddingDisabledMessage
        {
            get { return biddingDisabledMessage; }
            set { SetProperty(ref biddingDisabledMessage, value); }
        }

        public bool ShowAvailablePlayers
        {
            get { return showAvailablePlayers; }
            set { SetProperty(ref showAvailablePlayers, value); }
        }

        public bool ShowYourLeagues
        {
            get { return showYourLeagues; }
            set { SetProperty(ref showYourLeagues, value); }
        }

        public bool OrderTeamsByUsersSortOrder
        {
            get
            {
                return orderTeamsByUsersSortOrder;
            }
            set
            {
                // The value is compared here instead of passed to SetProperty, so no change
                // notification is raised. The league map is rebuilt only when the value really
                // differs.
                if (value != orderTeamsByUsersSortOrder)
                {
                    orderTeamsByUsersSortOrder = value;
                    UpdateUsersTeams();
                }
            }
        }

        public string PlayerPositionFilter
        {
            get
            {
                return playerPositionFilter;
            }
            set
            {
                // The pool reload sits outside SetProperty's change check, so assigning the same
                // position still re-queries. The filter methods assign the filter before restyling
                // the chips.
                SetProperty(ref playerPositionFilter, value);
                GetFilteredPlayerPool();
            }
        }

        public string PlayerSearchText
        {
            get { return playerSearchText; }
            // Assigning the text does not query. SearchPlayers, SearchPlayersTextChanged and
            // FilterBySearch start the reload.
            set { SetProperty(ref playerSearchText, value); }
        }

        public NFLTeam SelectedNFLTeamFilter
        {
            get { return selectedNFLTeamFilter; }
            // Assigning the team does not query; ShowNFLTeamsModal calls GetFilteredPlayerPool
            // right after setting it.
            set { SetProperty(ref selectedNFLTeamFilter, value); }
        }

        public FilteredFreeAgentsForCreateGlobalBidGroupVM AvailableFreeAgentsVM
        {
            get { return availableFreeAgentsVM; }
            set { SetProperty(ref availableFreeAgentsVM, value); }
        }

        public bool ShowOnlyLeaguesWherePlayerIsAvailable
        {
            get
            {
                return showOnlyLeaguesWherePlayerIsAvailable;
            }
            set
            {
                // Same pattern as OrderTeamsByUsersSortOrder: the map is rebuilt only on a real
                // change and no notification is raised.
                if (value != showOnlyLeaguesWherePlayerIsAvailable)
                {
                    showOnlyLeaguesWherePlayerIsAvailable = value;

                    UpdateUsersTeams();
                }
            }
        }

        public bool TargetPlayerSet
        {
            get { return targetPlayerSet; }
            // TargetPlayer is raised again because ShowPlayerAvailability assigns a blank instance
            // first and only then fills its fields, which raise nothing. Setting this flag
            // afterwards makes bindings re-read the filled player.
            set { SetProperty(ref targetPlayerSet, value); OnPropertyChanged(nameof(TargetPlayer)); }
        }

        public int TargetPlayerBidAmount
        {
            get { return targetPlayerBidAmount; }
            set { SetProperty(ref targetPlayerBidAmount, value); }
        }

        public CreateGlobalBidGroupVM_FreeAgent TargetPlayer
        {
            get { return targetPlayer; }
            set { SetProperty(ref targetPlayer, value); }
        }

        /// <summary>
        /// Grouped league list bound by the leagues panel. UpdateUsersTeams replaces its contents
        /// wholesale.
        /// </summary>
        public ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup> UsersTeamsAndAvailabilityMap { get; set; }

        /// <summary>
        /// Free agents shown in the available-players panel; replaced in one ReplaceRange per
        /// query.
        /// </summary>
        public ObservableRangeCollection<CreateGlobalBidGroupVM_FreeAgent> FilteredFreeAgentPool { get; set; }

        #endregion Properties

        #region Commands

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand ReturnToBidGroupsLandingCommand { get; }
        
        public AsyncCommand GoToNextStepCommand { get; }
        public AsyncCommand GoToPreviousStepCommand { get; }
        public AsyncCommand<string> SortByColumnCommand { get; }

        public AsyncCommand ShowNFLTeamsModalCommand { get; }
        public AsyncCommand<CreateGlobalBidGroupVM_FreeAgent> PlayerCardCommand { get; }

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

        public Command ShowAvailablePlayersCommand { get; }
        public Command ShowYourLeaguesCommand { get; }
        public AsyncCommand<string> ShowPlayerAvailabilityCommand { get; }
        public AsyncCommand<CreateGlobalBidGroupVM_FreeAgent> AddPlayerCommand { get; }
        public AsyncCommand<GlobalBidGroupRequestedPlayer> MovePlayerDownCommand { get; }
        public AsyncCommand<GlobalBidGroupRequestedPlayer> MovePlayerUpCommand { get; }
        public AsyncCommand<GlobalBidGroupRequestedPlayer> RemovePlayerCommand { get; }

        #endregion Commands

        #region Constructor

        public GlobalBidGroupAddRequestedPlayersViewModel()
        {
            // Both collections are created here once; later code only replaces their contents, so
            // bound views keep the same instances.
            Title = "Global Bid Group Add Requested Players";

            UsersTeamsAndAvailabilityMap = new ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup>();

            FilteredFreeAgentPool = new ObservableRangeCollection<CreateGlobalBidGroupVM_FreeAgent>();

            // The async commands wrap Task methods. Plain Commands wrap the synchronous handlers
            // and the async void search handlers, whose exceptions are not returned to the
            // command.
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            ReturnToBidGroupsLandingCommand = new AsyncCommand(ReturnToBidGroupsLanding);            
            GoToNextStepCommand = new AsyncCommand(GoToNextStep);
            GoToPreviousStepCommand = new AsyncCommand(GoToPreviousStep);            

            PlayerCardCommand = new AsyncCommand<CreateGlobalBidGroupVM_FreeAgent>(ShowPlayerCard);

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
            ShowAvailablePlayersCommand = new Command(ShowAvailablePlayersPanel);
            ShowYourLeaguesCommand = new Command(ShowYourLeaguesPanel);
            ShowNFLTeamsModalCommand = new AsyncCommand(ShowNFLTeamsModal);
            ShowPlayerAvailabilityCommand = new AsyncCommand<string>(ShowPlayerAvailability);
            AddPlayerCommand = new AsyncCommand<CreateGlobalBidGroupVM_FreeAgent>(AddPlayer);
            MovePlayerUpCommand = new AsyncCommand<GlobalBidGroupRequestedPlayer>(MovePlayerUp);
            MovePlayerDownCommand = new AsyncCommand<GlobalBidGroupRequestedPlayer>(MovePlayerDown);
            RemovePlayerCommand = new AsyncCommand<GlobalBidGroupRequestedPlayer>(RemovePlayer);
        }

        #endregion Constructor

        #region Methods
        
        private async Task Appearing()
        {
            try
            {
                // Connectivity is read and the handler subscribed before the doNotRefresh check,
                // so a skipped reload still re-subscribes after Disappearing removed the handler.
                networkConnectionFound = (Connectivity.NetworkAccess == NetworkAccess.Internet) ? true : false;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // Returning from a player card: the flag is consumed and the reload skipped.
                // Reloading would reset CurrentGlobalBidGroup from App and discard edits not yet
                // saved.
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }

                BusyGridIsVisible = true;
                IsBusy = true;

                IEnumerable<NFLTeam> nflTeams = await CALMEDORWebAPIService.GetNFLTeams();

                // Turned into a List so the synthetic option can be inserted and Find used later
                // by the team picker.
                NFLTeams = nflTeams.ToList();

                // Inserts a 'All NFL Teams' option in the first position.
                NFLTeam allNflTeamsOption = new NFLTeam("all", "All NFL Teams");
                NFLTeams.Insert(0, allNflTeamsOption);

                // Set NFL Team Filter to 'All NFL Teams' (first position in list)
                SelectedNFLTeamFilter = NFLTeams[0];

                // Taken from App before the view model call. The group id sent next is read from
                // the same App value, so a null group there fails into the catch block.
                CurrentGlobalBidGroup = App.CurrentGlobalBidGroup;

                createGlobalBidGroupVM = await CALMEDORWebAPIService.GetCreateGlobalBidGroupVM(new GlobalBidGroupInputModel(App.sessionID, App.CurrentGlobalBidGroup.GlobalBidGroupID));

                // Must be set before GetFilteredPlayerPool, which copies it onto each free agent.
                numUsersLeagues = createGlobalBidGroupVM.UsersTeams.Count;

                if (createGlobalBidGroupVM.SystemBiddingState.BiddingOpen)
                {
                    // Waiver groups start the flow on this page as step 1. Other purposes arrive
                    // here second, and only target-player groups show a previous button, which
                    // leads to the add/drop page.
                    StepNumber = CurrentGlobalBidGroup.PrimaryPurposeCode == (int)BidGroupPrimaryPurpose.Waiver ? "1" : "2";

                    ShowPreviousButton = CurrentGlobalBidGroup.PrimaryPurposeCode == (int)BidGroupPrimaryPurpose.TargetPlayer;
                    ShowNextButton = true;

                    // Both loads depend on createGlobalBidGroupVM and currentGlobalBidGroup
                    // assigned above, so they have to stay after those lines.
                    await UpdateUsersTeams();

                    await GetFilteredPlayerPool();

                    BiddingDisabled = false;

                    ShowAvailablePlayers = true;
                    ShowYourLeagues = false;

                    BusyGridIsVisible = false;
                }
                else
                {
                    // Bidding closed: the server's status message replaces both player panels, and
                    // neither the league map nor the pool is loaded.
                    BiddingDisabledMessage = createGlobalBidGroupVM.SystemBiddingState.StatusMessage;

                    BiddingDisabled = true;

                    ShowAvailablePlayers = false;
                    ShowYourLeagues = false;

                    BusyGridIsVisible = false;
                }

                IsBusy = false;
            }
            catch (Exception)
            {
                BusyGridIsVisible = false;
                IsBusy = false;
                await Application.Current.MainPage.DisplayAlert("Error", "Unable to load the page. Please try again.", "OK");
            }
        }

        /// <summary>
        /// Shows the free-agent list and hides the league map; the two panel flags are always set
        /// as a pair.
        /// </summary>
        private void ShowAvailablePlayersPanel()
        {
            ShowAvailablePlayers = true;
            ShowYourLeagues = false;
        }

        /// <summary>
        /// Shows the league map and hides the free-agent list; ShowPlayerAvailability calls this
        /// after rebuilding the map.
        /// </summary>
        private void ShowYourLeaguesPanel()
        {
            ShowAvailablePlayers = false;
            ShowYourLeagues = true;
        }

        /// <summary>
        /// Rebuilds the grouped league map from createGlobalBidGroupVM, styling each team by
        /// target-player availability. The method has no await, so it completes synchronously when
        /// called.
        /// </summary>
        private async Task UpdateUsersTeams()
        {
            // Filter the UsersTeams list
            // Want to make the following list.  ObservableRangeCollection <CreateGlobalBidGroupVM_LeagueTypeGroup>
            List<CreateGlobalBidGroupVM_LeagueTypeGroup> tempMap = new List<CreateGlobalBidGroupVM_LeagueTypeGroup>();

            // The groups come in the order chosen by OrderTeamsByUsersSortOrder. Each one is
            // filtered into a temporary list before anything reaches the bound collection.
            foreach (CreateGlobalBidGroupVM_LeagueTypeGroup ltg in createGlobalBidGroupVM.GetUsersTeamsByLeagueTypeGroup(OrderTeamsByUsersSortOrder))
            {
                List<CreateGlobalBidGroupVM_UsersTeam> tempUsersTeamsByLeagueTypeGroup = new List<CreateGlobalBidGroupVM_UsersTeam>();

                foreach (CreateGlobalBidGroupVM_UsersTeam usersTeam in ltg.UsersTeams)
                {
                    // With a target player set, the team's league is matched by LeagueID against
                    // the availability list fetched for that player.
                    if (TargetPlayerSet)
                    {
                        CreateGlobalBidGroupVM_UsersTeam tempUsersTeam = CurrentFreeAgentSearchLeagueAndTeamsList
                            .Find(delegate (CreateGlobalBidGroupVM_UsersTeam ut) { return ut.LeagueID == usersTeam.LeagueID; });

                        // Locked leagues are either skipped entirely or kept with the unavailable
                        // container, frame, label and icon, depending on
                        // ShowOnlyLeaguesWherePlayerIsAvailable.
                        if (tempUsersTeam.PlayerLockedFromBidding)
                        {
                            if (ShowOnlyLeaguesWherePlayerIsAvailable)
                            {
                                continue;
                            }
                            else
                            {
                                usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)Xamarin.Forms.Application.Current.Resources["GlobalBidUnavailableContainer"];
                                usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["GlobalBidUnavailable"];
                                usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["GlobalBidLabelUnavailable"];
                                usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_unavailable.png";
                            }                            
                        }
                        else
                        {
                            usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)Xamarin.Forms.Application.Current.Resources["GlobalBidAvailableContainer"];

                            // Available leagues are green when the team's FAAB balance covers the
                            // bid and red otherwise. For example, balance 5 with bid 5 is green,
                            // while balance 4 with bid 5 is red.
                            if (usersTeam.FAABBalance >= TargetPlayerBidAmount)
                            {
                                usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["GlobalBidAvailableGreen"];
                                usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["GlobalBidLabelAvailableGreen"];
                                usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_available_green.png";
                            }
                            else
                            {
                                usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["GlobalBidAvailableRed"];
                                usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["GlobalBidLabelAvailableRed"];
                                usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_available_red.png";
                            }                            
                        }
                    }
                    else
                    {
                        // No target player: every team gets the neutral default styles and an
                        // empty icon filename.
                        usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)Xamarin.Forms.Application.Current.Resources["GlobalBidAvailableContainer"];
                        usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["GlobalBidAvailableDefault"];
                        usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["GlobalBidLabelDefault"];
                        usersTeam.LeaguePlayerAvailabilityImageSourceFilename = string.Empty;
                    }

                    // The styles are written onto the team objects held by the view model, so each
                    // rebuild overwrites the previous styling on the same instances.
                    tempUsersTeamsByLeagueTypeGroup.Add(usersTeam);
                }

                // A group left with no teams after filtering is omitted. A kept group is a new
                // object constructed from ltg that receives the filtered teams.
                if (tempUsersTeamsByLeagueTypeGroup.Count > 0)
                {
                    CreateGlobalBidGroupVM_LeagueTypeGroup tempLTG = new CreateGlobalBidGroupVM_LeagueTypeGroup(ltg);

                    tempLTG.UsersTeams.AddRange(tempUsersTeamsByLeagueTypeGroup);

                    tempMap.Add(tempLTG);
                }
            }

            // One ReplaceRange swaps the whole map so the bound list refreshes once instead of
            // once per group.
            UsersTeamsAndAvailabilityMap.ReplaceRange(tempMap);
        }

        /// <summary>
        /// Queries the service with the current position, team code, search text and sort.
        /// SelectedNFLTeamFilter must already be set, which Appearing does before its first call.
        /// </summary>
        private async Task GetFilteredPlayerPool()
        {
            AvailableFreeAgentsVM = await CALMEDORWebAPIService.GetFilteredFreeAgentsForGlobalBidGroupCreation(
                new GlobalBidGroupInputModel(
                    App.sessionID,
                    PlayerPositionFilter,
                    SelectedNFLTeamFilter.NFLTeamCode,
                    PlayerSearchText,
                    sortColumn,
                    sortOrder,
                    1
                )
            );

            filteredAvailableFreeAgents = new List<CreateGlobalBidGroupVM_FreeAgent>();

            foreach (CreateGlobalBidGroupVM_FreeAgent fa in AvailableFreeAgentsVM.FreeAgents)
            {
                // Names are matched again client side as a case-insensitive substring. For
                // example, the text "mit" keeps "Smith" and drops "Jones"; empty text keeps every
                // player.
                if (!string.IsNullOrEmpty(PlayerSearchText) && fa.PlayerName.ToLower().IndexOf(PlayerSearchText.ToLower()) == -1)
                {
                    continue;
                }

                // Each row's button reflects whether the player is already in the group being
                // edited. Both branches use the same style; only the label and flag differ.
                if (currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Any(p => p.PlayerID == fa.PlayerID))
                {
                    fa.AddedToGlobalBidGroup = true;
                    fa.AddButtonLabel = "Remove";
                    fa.AddButtonStyle = Application.Current.Resources["SetLineupMoveButton"] as Style;
                }
                else
                {
                    fa.AddedToGlobalBidGroup = false;
                    fa.AddButtonLabel = "Add";
                    fa.AddButtonStyle = Application.Current.Resources["SetLineupMoveButton"] as Style;
                }

                // Every kept row carries the user's team count loaded in Appearing.
                fa.NumUsersLeagues = numUsersLeagues;

                filteredAvailableFreeAgents.Add(fa);
            }

            // Height grows linearly with the rows, e.g. 12 players give 44 × 12 = 528.
            PlayersListViewHeight = 44 * filteredAvailableFreeAgents.Count;

            // One ReplaceRange updates the bound pool once per query.
            FilteredFreeAgentPool.ReplaceRange(filteredAvailableFreeAgents);
        }
        
        /// <summary>
        /// Lowercasing first makes the comparison with the stored column case-insensitive. Example
        /// from the default "ytdfp" desc: tapping "avgfp" gives avgfp desc, tapping it again gives
        /// avgfp asc, and tapping "ytdfp" then starts at asc.
        /// </summary>
        private async Task SortByColumn(string newSortColumn)
        {
            string newSortOrder = "asc"; // Set a general sort order for when a specific column / sortOrder is not specified

            newSortColumn = newSortColumn.ToLower();

            switch (newSortColumn)
            {
                case "percentageowned":
                    newSortOrder = "desc";
                    break;
                case "avgfp":
                    newSortOrder = "desc";
                    break;
                case "availableinleagues":
                    newSortOrder = "desc";
                    break;
                default:
                    break;
            }

            if (newSortColumn == sortColumn)
            {
                // If the column needing to be sorted is the same as what was sorted previously, swap sort order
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
                // For sorting a new column, use the general purpose sort order set above
                sortOrder = newSortOrder;
            }

            // Stored before the reload because GetFilteredPlayerPool reads the fields, not
            // parameters.
            sortColumn = newSortColumn;
            await GetFilteredPlayerPool();
        }
        

        /// <summary>
        /// The branch tests the state before the tap, because the flag flips only at the end.
        /// Closing clears the text and reloads so the list stops reflecting a hidden search;
        /// opening only changes the look.
        /// </summary>
        private async void FilterBySearch()
        {
            if (ShowSearchPanel)
            {
                SearchPanelHeight = 0;

                SearchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                SearchIconStyle = (Style)Application.Current.Resources["VisibleButton"];
                SearchIconWhiteStyle = (Style)Application.Current.Resources["InvisibleButton"];

                PlayerSearchText = string.Empty;

                await GetFilteredPlayerPool();
            }
            else
            {
                SearchPanelHeight = 50;

                SearchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                SearchIconStyle = (Style)Application.Current.Resources["InvisibleButton"];
                SearchIconWhiteStyle = (Style)Application.Current.Resources["VisibleButton"];
            }

            ShowSearchPanel = !ShowSearchPanel;
        }

        /// <summary>
        /// Runs the query with the current text. Failures show an alert instead of escaping the
        /// async void handler.
        /// </summary>
        private async void SearchPlayers()
        {
            try
            {
                await GetFilteredPlayerPool();
            }
            catch (Exception)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Unable to search players. Please try again.", "OK");
            }
        }

        private async void SearchPlayersTextChanged()
        {
            // Reacts only when the text becomes blank after trimming: the unfiltered pool is
            // reloaded and the keyboard hidden through the platform IKeyboardHelper service.
            // Non-blank text waits for an explicit search.
            if (PlayerSearchText.Trim() == string.Empty)
            {
                await GetFilteredPlayerPool();

                DependencyService.Get<IKeyboardHelper>().HideKeyboard();
            }
        }

        private void FilterByAllPositions()
        {
            // Assigning the filter starts the reload; the lines after it only restyle the chips so
            // that the all-positions chip is the single active one.
            PlayerPositionFilter = "all";

            AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        /// <summary>
        /// A single-position filter acts as a toggle. Tapping the active position falls back to all
        /// positions; otherwise its code is set, which reloads, and only its own chip is marked
        /// active.
        /// </summary>
        private void FilterByQB()
        {
            if (PlayerPositionFilter == "qb")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "qb";

            AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        private void FilterByRB()
        {
            // Same toggle as the QB filter, using the code "rb".
            if (PlayerPositionFilter == "rb")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "rb";

            AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        private void FilterByWR()
        {
            // Same toggle, using the code "wr"; a second tap on WR returns to all positions.
            if (PlayerPositionFilter == "wr")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "wr";

            AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        private void FilterByTE()
        {
            // Same toggle, using the code "te".
            if (PlayerPositionFilter == "te")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "te";

            AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        private void FilterByPK()
        {
            // Same toggle, using the code "pk".
            if (PlayerPositionFilter == "pk")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "pk";

            AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            DFFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            DFLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        private void FilterByDF()
        {
            // Same toggle, using the code "df"; a second tap restores all positions.
            if (PlayerPositionFilter == "df")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "df";

            AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];

            AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
        }

        /// <summary>
        /// Pushes the team picker and waits on its PopupClosedTask for the chosen code. The code is
        /// compared with each trimmed NFLTeamCode; no match leaves the filter and the list
        /// unchanged.
        /// </summary>
        private async Task ShowNFLTeamsModal()
        {
            NFLTeamSelectorPopup modalPage = new NFLTeamSelectorPopup();

            await PopupNavigation.Instance.PushAsync(modalPage, true);

            string selectedNFLTeamCode = await modalPage.PopupClosedTask;

            NFLTeam foundTeam = NFLTeams.Find(x => x.NFLTeamCode.Trim().Equals(selectedNFLTeamCode));

            if (foundTeam != null)
            {
                SelectedNFLTeamFilter = foundTeam;
                await GetFilteredPlayerPool();
            }
        }

        private async Task ShowPlayerCard(CreateGlobalBidGroupVM_FreeAgent playerSelected)
        {
            // A null row ends the call before doNotRefresh is set, so the page's next appearance
            // still reloads normally.
            if (playerSelected is null)
            {
                return;
            }

            // Set before navigating so that returning to this page keeps the current state instead
            // of reloading.
            doNotRefresh = true;

            // The route carries SourcePageID=1, the app's current league id and the player id as
            // query parameters for the card page.
            string route = $"{nameof(PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(route);
        }

        private async Task ShowPlayerAvailability(string playerID)
        {
            // The id is looked up in the group first, using its stored bid, and then in the
            // current free-agent response with the bid reset to 1. If neither matches,
            // TargetPlayer stays blank and TargetPlayerSet keeps its earlier value.
            GlobalBidGroupRequestedPlayer foundRequestedPlayer = currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(
                delegate (GlobalBidGroupRequestedPlayer p)
                {
                    return p.PlayerID == playerID;
                });

            // A new instance each call, so filling it never changes the free-agent row or the
            // requested player it was copied from.
            TargetPlayer = new CreateGlobalBidGroupVM_FreeAgent();

            if (foundRequestedPlayer == null)
            {
                // This is a free agent that user wants to add to the bid group - requires different handling
                CreateGlobalBidGroupVM_FreeAgent foundFreeAgent = AvailableFreeAgentsVM.FreeAgents.Find(
                    delegate (CreateGlobalBidGroupVM_FreeAgent p)
                    {
                        return p.PlayerID == playerID;
                    });

                if (foundFreeAgent != null)
                {
                    TargetPlayerBidAmount = 1;

                    TargetPlayer.PlayerID = playerID;
                    TargetPlayer.PlayerName = foundFreeAgent.PlayerName;
                    TargetPlayer.Position = foundFreeAgent.Position;
                    TargetPlayer.NFLTeam = foundFreeAgent.NFLTeam;
                    TargetPlayer.SportsDataForeignKey = foundFreeAgent.SportsDataForeignKey;

                    TargetPlayerSet = true;
                }
            }
            else
            {
                TargetPlayerBidAmount = foundRequestedPlayer.BidAmount;

                TargetPlayer.PlayerID = playerID;
                TargetPlayer.PlayerName = foundRequestedPlayer.PlayerName;
                TargetPlayer.Position = foundRequestedPlayer.PositionCode;
                TargetPlayer.NFLTeam = foundRequestedPlayer.NFLTeam;
                TargetPlayer.SportsDataForeignKey = foundRequestedPlayer.SportsDataForeignKey;

                TargetPlayerSet = true;

            }

            // Now, get the league allocations.
            if (!string.IsNullOrEmpty(TargetPlayer.PlayerID))
            {
                // Fetches which leagues have this player as a free agent, rebuilds the map with
                // that list and switches to the leagues panel.
                IEnumerable<CreateGlobalBidGroupVM_UsersTeam> freeAgentSearchLeagueAndTeamsList = await CALMEDORWebAPIService.GetLeaguesPlayerFreeAgentInForGlobalBidGroupCreation(new GlobalBidGroupInputModel
                {
                    SessionID = App.sessionID,
                    PlayerID = TargetPlayer.PlayerID
                });

                CurrentFreeAgentSearchLeagueAndTeamsList = freeAgentSearchLeagueAndTeamsList.ToList();

                await UpdateUsersTeams();

                ShowYourLeaguesPanel();
            }
        }

        /// <summary>
        /// Adds a player only when it appears in the current free-agent response and is not already
        /// requested; otherwise the call does nothing.
        /// </summary>
        private async Task AddPlayer(CreateGlobalBidGroupVM_FreeAgent player)
        {
            if (player == null)
            {
                return;
            }

            CreateGlobalBidGroupVM_FreeAgent foundFreeAgent = AvailableFreeAgentsVM.FreeAgents.Find(
                delegate (CreateGlobalBidGroupVM_FreeAgent fa)
                {
                    return fa.PlayerID == player.PlayerID;
                });

            if (foundFreeAgent == null)
            {
                return;
            }

            if (!currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(
                delegate (GlobalBidGroupRequestedPlayer p)
                {
                    return p.PlayerID == player.PlayerID;
                }
                ))
            {
                // playerVMs not found in current group so we need to add them.
                bool isPrimary = currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count == 0;
                // Priorities are 1-based and follow the highest priority in use, so with priorities
                // 1 and 3 requested the new one gets priority 4. The first player added is the only one
                // flagged as primary.
                int priority = isPrimary ? 1 : currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Max(p => p.Priority) + 1;

                // The new entry goes into a deep copy, which is sorted by priority and assigned
                // back so every derived group property is raised.
                GlobalBidGroupRequestedPlayer gbgrp = new GlobalBidGroupRequestedPlayer(player, isPrimary, priority);

                GlobalBidGroup deepCopy = currentGlobalBidGroup.DeepCopy();

                deepCopy.GlobalBidGroupRequestedPlayers.Add(gbgrp);

                deepCopy.SortPlayersByPriority();

                CurrentGlobalBidGroup = deepCopy;

                // Marks the row object as added; its Add/Remove label is only recomputed on the
                // next GetFilteredPlayerPool.
                foundFreeAgent.AddedToGlobalBidGroup = true;
            }
        }

        /// <summary>
        /// Swaps priority with the entry just above. With priorities 1, 2, 3, moving the third
        /// gives it 2 and the second 3, so they trade places after sorting; the entry at index 0
        /// cannot move.
        /// </summary>
        private async Task MovePlayerUp(GlobalBidGroupRequestedPlayer player)
        {
            if (player == null)
            {
                return;
            }

            if (currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(
                delegate (GlobalBidGroupRequestedPlayer p)
                {
                    return p.PlayerID == player.PlayerID;
                }
                ))
            {
                GlobalBidGroupRequestedPlayer foundPlayer = currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(
                    delegate (GlobalBidGroupRequestedPlayer p)
                    {
                        return p.PlayerID == player.PlayerID;
                    }
                    );

                int foundIndex = currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.IndexOf(foundPlayer);

                if (foundIndex > 0)
                {
                    int swapPriority = foundPlayer.Priority;

                    // Priorities are written on the current group's objects before the deep copy,
                    // so the copy carries the swapped values into SortPlayersByPriority.
                    currentGlobalBidGroup.GlobalBidGroupRequestedPlayers[foundIndex].Priority = swapPriority - 1;
                    currentGlobalBidGroup.GlobalBidGroupRequestedPlayers[foundIndex - 1].Priority = swapPriority;

                    GlobalBidGroup deepCopy = currentGlobalBidGroup.DeepCopy();

                    deepCopy.SortPlayersByPriority();

                    CurrentGlobalBidGroup = deepCopy;
                }
            }
        }

        /// <summary>
        /// Mirror of MovePlayerUp. With priorities 1, 2, 3, moving the first gives it 2 and the
        /// second 1. The last entry, at maxRequestedPlayerIndex, cannot move down.
        /// </summary>
        private async Task MovePlayerDown(GlobalBidGroupRequestedPlayer player)
        {
            if (player == null)
            {
                return;
            }

            if (currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(
                delegate (GlobalBidGroupRequestedPlayer p)
                {
                    return p.PlayerID == player.PlayerID;
                }
                ))
            {
                int maxRequestedPlayerIndex = currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count - 1;
                
                GlobalBidGroupRequestedPlayer foundPlayer = currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(
                    delegate (GlobalBidGroupRequestedPlayer p)
                    {
                        return p.PlayerID == player.PlayerID;
                    }
                    );

                int foundIndex = currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.IndexOf(foundPlayer);

                if (foundIndex != -1 && foundIndex < maxRequestedPlayerIndex)
                {
                    int swapPriority = foundPlayer.Priority;

                    // As in MovePlayerUp, the new priorities are set on the current group before
                    // it is copied and sorted.
                    currentGlobalBidGroup.GlobalBidGroupRequestedPlayers[foundIndex].Priority = swapPriority + 1;
                    currentGlobalBidGroup.GlobalBidGroupRequestedPlayers[foundIndex + 1].Priority = swapPriority;

                    GlobalBidGroup deepCopy = currentGlobalBidGroup.DeepCopy();

                    deepCopy.SortPlayersByPriority();

                    CurrentGlobalBidGroup = deepCopy;
                }
            }
        }

        /// <summary>
        /// Removes every entry with the player's id from a deep copy and assigns it back, so the
        /// bound list is replaced rather than changed in place.
        /// </summary>
        private async Task RemovePlayer(GlobalBidGroupRequestedPlayer player)
        {
            if (player == null)
            {
                return;
            }

            if (currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(
                delegate (GlobalBidGroupRequestedPlayer p)
                {
                    return p.PlayerID == player.PlayerID;
                }
                ))
            {
                GlobalBidGroup deepCopy = currentGlobalBidGroup.DeepCopy();

                deepCopy.GlobalBidGroupRequestedPlayers.RemoveAll(
                    p =>
                    {
                        return p.PlayerID == player.PlayerID;
                    });

                deepCopy.SortPlayersByPriority();

                CurrentGlobalBidGroup = deepCopy;

                // disable the 'added' indicator.

                CreateGlobalBidGroupVM_FreeAgent foundFreeAgent = AvailableFreeAgentsVM.FreeAgents.Find(
                    delegate (CreateGlobalBidGroupVM_FreeAgent fa)
                    {
                        return fa.PlayerID == player.PlayerID;
                    });

                // Only the row in the current free-agent response is updated. A row hidden by the
                // current filters gets its flag recomputed on the next query.
                if (foundFreeAgent != null)
                {
                    foundFreeAgent.AddedToGlobalBidGroup = false;
                }
            }
        }

        private async Task ReturnToBidGroupsLanding()
        {
            // Absolute shell route that rebuilds the stack through MyTeams and SetLineup to the
            // bid groups landing page; the group is not saved on this path.
            await Shell.Current.GoToAsync($"//{nameof(MyTeamsPage)}/{nameof(SetLineupPage)}/{nameof(BidGroupsLandingPage)}");
        }

        private async Task GoToNextStep()
        {
            // A failed validation shows its message and keeps the user here. On success the
            // players are saved, the group is written back to App for the next page, and waiver
            // groups go to add/drop while others go to review.
            ValidateGlobalBidGroupResult validationResult = CurrentGlobalBidGroup.Validate();

            if (!validationResult.IsValid)
            {
                await Application.Current.MainPage.DisplayAlert("Invalid Global Bid Group", validationResult.Message, "OK");
                return;
            }

            // The save is awaited before App is updated and the route pushed, so a failing save
            // throws before any navigation.
            await CALMEDORWebAPIService.SaveGlobalBidGroupPlayers(new GlobalBidGroupInputModel(App.sessionID, CurrentGlobalBidGroup));

            if (CurrentGlobalBidGroup.PrimaryPurposeCode == (int)BidGroupPrimaryPurpose.Waiver)
            {
                App.CurrentGlobalBidGroup = CurrentGlobalBidGroup;

                string route = $"{nameof(GlobalBidGroupAddDropPlayersPage)}";

                await Shell.Current.GoToAsync(route);
            }
            else
            {
                App.CurrentGlobalBidGroup = CurrentGlobalBidGroup;

                string route = $"{nameof(GlobalBidGroupReviewPage)}";
                await Shell.Current.GoToAsync(route);
            }            
        }

        private async Task GoToPreviousStep()
        {
            // Target Player Bid Group so we have to continue.
            if (CurrentGlobalBidGroup.PrimaryPurposeCode != (int)BidGroupPrimaryPurpose.Waiver)
            {
                ValidateGlobalBidGroupResult validationResult = CurrentGlobalBidGroup.Validate();

                if (!validationResult.IsValid)
                {
                    await Application.Current.MainPage.DisplayAlert("Invalid Global Bid Group", validationResult.Message, "OK");
                    return;
                }

                await CALMEDORWebAPIService.SaveGlobalBidGroupPlayers(new GlobalBidGroupInputModel(App.sessionID, CurrentGlobalBidGroup));

                App.CurrentGlobalBidGroup = CurrentGlobalBidGroup;

                string route = $"{nameof(GlobalBidGroupAddDropPlayersPage)}";
                await Shell.Current.GoToAsync(route);
            }
        }

        private async Task Disappearing()
        {
            // Removes the handler added in Appearing, so repeated visits do not stack
            // subscriptions.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Only the field is updated; nothing in this class raises a change notification for
            // it.
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
            }
            else
            {
                networkConnectionFound = false;
            }
        }
        #endregion Methods
    }
}
