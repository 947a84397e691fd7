/*
 * Drives a screen for editing one bid group. The group arrives as a serialized query value, is
 * rebuilt and enriched with player details when the page appears, and is then changed by adding,
 * removing and reordering requested free agents. Each edit builds a deep copy, re-sorts it by
 * priority and assigns it back to CurrentBidGroup, whose setter refreshes the primary and
 * contingency views. The free-agent list is fetched from the web API with the current position,
 * team, search and sort settings, then narrowed locally; every filter or sort change reloads it.
 * Next validates the group against the team's FAAB balance before moving on to the drop-player
 * page with the group re-serialized.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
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
    /// <summary>
    /// Shell copies the BidGroupSerialized query parameter of the navigation URI into the property
    /// of the same name; Appearing reads it when the page shows.
    /// </summary>
    [QueryProperty(nameof(BidGroupSerialized), nameof(BidGroupSerialized))]
    public class BidGroupsAddPlayerViewModel : ViewModelBase
    {
        /// <summary>
        /// Only wires commands and sets the title; no data is loaded until the page-appearing
        /// command runs Appearing.
        /// </summary>
        public BidGroupsAddPlayerViewModel()
        {
            Title = "Bid Groups Add Player";

            FilteredPlayerPool = new ObservableRangeCollection<FAABFreeAgent>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);

            SearchPlayersCommand = new Command(SearchPlayers);
            SearchPlayersTextChangedCommand = new Command(SearchPlayersTextChanged);

            PlayerCardCommand = new AsyncCommand<FAABFreeAgent>(ShowPlayerCard);
            AddPlayerCommand = new AsyncCommand<FAABFreeAgent>(AddPlayer);
            MovePlayerUpCommand = new AsyncCommand<BidGroupRequestedPlayer>(MovePlayerUp);
            MovePlayerDownCommand = new AsyncCommand<BidGroupRequestedPlayer>(MovePlayerDown);
            RemovePlayerCommand = new AsyncCommand<BidGroupRequestedPlayer>(RemovePlayer);

            BackCommand = new AsyncCommand(Back);
            NextCommand = new AsyncCommand(Next);
            FilterBySearchCommand = new Command(FilterBySearch);

            FilterByAllPositionsCommand = new Command(FilterByAllPositions);
            FilterByQBCommand = new Command(FilterByQB);
            FilterByRBCommand = new Command(FilterByRB);
            FilterByWRCommand = new Command(FilterByWR);
            FilterByTECommand = new Command(FilterByTE);
            FilterByPKCommand = new Command(FilterByPK);
            FilterByDFCommand = new Command(FilterByDF);
            FilterByWLCommand = new Command(FilterByWL);
            SortByColumnCommand = new AsyncCommand<string>(SortByColumn);
            ShowNFLTeamsModalCommand = new AsyncCommand(ShowNFLTeamsModal);
        }

        /// <summary>
        /// Source of truth for each full reload: Appearing rebuilds CurrentBidGroup from this
        /// string, so edits made on this page live only in CurrentBidGroup until Next serializes
        /// them again.
        /// </summary>
        public string BidGroupSerialized { get; set; } = string.Empty;

        /// <summary>
        /// Set by ShowPlayerCard before leaving for the player card; the next Appearing clears it
        /// and skips the reload, so edits to CurrentBidGroup survive the round trip.
        /// </summary>
        public bool doNotRefresh = false;

        /// <summary>
        /// Written directly by Appearing and the connectivity handler as well as by the property
        /// setter; only the setter raises change notifications for both this value and its
        /// negation.
        /// </summary>
        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }
        public bool NetworkConnectionNotFound => !networkConnectionFound;

        private FAABStateForLeagueTeam faabStateVM;
        public FAABStateForLeagueTeam FAABStateVM
        {
            get => faabStateVM;
            set => SetProperty(ref faabStateVM, value);
        }

        private FAABFreeAgentsPageForMobile availablePlayersVM;
        public FAABFreeAgentsPageForMobile AvailablePlayersVM
        {
            get => availablePlayersVM;
            set => SetProperty(ref availablePlayersVM, value);
        }

        /// <summary>
        /// Working list rebuilt by each GetFilteredPlayerPool call, then pushed in one batch into
        /// the observable FilteredPlayerPool that the view binds to.
        /// </summary>
        List<FAABFreeAgent> filteredPlayerPool;
        public ObservableRangeCollection<FAABFreeAgent> FilteredPlayerPool { get; set; }

        /// <summary>
        /// Single-position filter, applied on the server request and again locally against the
        /// lowercased player position, so a value other than "all" has to be lowercase to match
        /// anything. Each assignment starts a pool reload whose task is not awaited.
        /// </summary>
        private string playerPositionFilter = "all";
        public string PlayerPositionFilter
        {
            get => playerPositionFilter;
            set
            {
                SetProperty(ref playerPositionFilter, value);
                GetFilteredPlayerPool();
            }
        }

        /// <summary>
        /// The setter reloads on every assignment, even when the same list instance is assigned
        /// again, as the FilterBy methods do. SetProperty sees an equal reference and raises no
        /// change, but GetFilteredPlayerPool still runs.
        /// </summary>
        private List<string> playerPositionFilterList = new List<string>();
        public List<string> PlayerPositionFilterList
        {
            get => playerPositionFilterList;
            set
            {
                SetProperty(ref playerPositionFilterList, value);
                GetFilteredPlayerPool();
            }
        }

        /// <summary>
        /// Edits assign a fresh deep copy here rather than mutating in place. The new reference
        /// makes SetProperty notify, and the explicit notifications refresh the four properties
        /// derived from the group.
        /// </summary>
        private BidGroup currentBidGroup;
        public BidGroup CurrentBidGroup
        {
            get => currentBidGroup;
            set
            {
                SetProperty(ref currentBidGroup, value);
                OnPropertyChanged(nameof(PrimaryPlayer));
                OnPropertyChanged(nameof(ContingencyPlayers));
                OnPropertyChanged(nameof(PrimaryPlayerSet));
                OnPropertyChanged(nameof(ContingencyPlayersSet));
            }
        }
        /// <summary>
        /// Index 0 of the priority-sorted list is the primary player. An empty or missing group
        /// yields a blank placeholder instead of null, so bindings always have an object.
        /// </summary>
        public BidGroupRequestedPlayer PrimaryPlayer => currentBidGroup != null && currentBidGroup.BidGroupRequestedPlayers.Count > 0 ? currentBidGroup.BidGroupRequestedPlayers[0] : new BidGroupRequestedPlayer();
        /// <summary>
        /// Everything after index 0 counts as a contingency. With three requested players,
        /// GetRange(1, 2) returns the second and third.
        /// </summary>
        public List<BidGroupRequestedPlayer> ContingencyPlayers => currentBidGroup != null && currentBidGroup.BidGroupRequestedPlayers.Count > 1 ? currentBidGroup.BidGroupRequestedPlayers.GetRange(1, (currentBidGroup.BidGroupRequestedPlayers.Count - 1)) : new List<BidGroupRequestedPlayer>();
        /// <summary>
        /// Needs at least one requested player; ContingencyPlayersSet needs at least two.
        /// </summary>
        public bool PrimaryPlayerSet => currentBidGroup != null && currentBidGroup.BidGroupRequestedPlayers.Count > 0;
        public bool ContingencyPlayersSet => currentBidGroup != null && currentBidGroup.BidGroupRequestedPlayers.Count > 1;

        private string playerSearchText;
        public string PlayerSearchText
        {
            get => playerSearchText;
            set => SetProperty(ref playerSearchText, value);
        }

        private NFLTeam selectedNFLTeamFilter;
        public NFLTeam SelectedNFLTeamFilter
        {
            get => selectedNFLTeamFilter;
            set => SetProperty(ref selectedNFLTeamFilter, value);
        }

        /// <summary>
        /// Reloads the pool only when the value actually changes. The reload reads CurrentBidGroup
        /// and SelectedNFLTeamFilter, so it needs Appearing to have set them first.
        /// </summary>
        private bool rookiesOnly;
        public bool RookiesOnly
        {
            get => rookiesOnly;
            set
            {
                if (rookiesOnly != value)
                {
                    rookiesOnly = value;
                    GetFilteredPlayerPool();
                }
            }
        }

        /// <summary>
        /// After the first FilterBy call assigns it, this list and PlayerPositionFilterList are the
        /// same instance, so adding or removing here also changes the public list.
        /// </summary>
        private List<string> tempPlayerPositionFilterList = new List<string>();
        /// <summary>
        /// Defaults to descending average fantasy points. SortByColumn updates both fields, and
        /// every pool request sends them.
        /// </summary>
        string sortColumn = "avgfp";
        string sortOrder = "desc";

        /// <summary>
        /// Filled by Appearing with an "all" entry prepended; ShowNFLTeamsModal resolves the popup
        /// result against it.
        /// </summary>
        private List<NFLTeam> NFLTeams;

        /// <summary>
        /// SearchPanelHeight is 0 while the search panel is hidden and 50 while it is shown;
        /// FilterBySearch switches between the two.
        /// </summary>
        private int searchPanelHeight;
        public int SearchPanelHeight
        {
            get => searchPanelHeight;
            set => SetProperty(ref searchPanelHeight, value);
        }

        /// <summary>
        /// Set by GetFilteredPlayerPool as 43 per listed player plus 100.
        /// </summary>
        private int playersListHeight;
        public int PlayersListHeight
        {
            get => playersListHeight;
            set => SetProperty(ref playersListHeight, value);
        }

        private bool showSearchPanel;
        public bool ShowSearchPanel
        {
            get => showSearchPanel;
            set => SetProperty(ref showSearchPanel, value);
        }

        /// <summary>
        /// The search toggle starts in its inactive look: the plain icon shows and the white icon
        /// stays hidden. FilterBySearch swaps these three styles each time.
        /// </summary>
        Style searchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        public Style SearchFrameStyle
        {
            get => searchFrameStyle;
            set => SetProperty(ref searchFrameStyle, value);
        }
        Style searchIconStyle = (Style)Application.Current.Resources["VisibleButton"];
        public Style SearchIconStyle
        {
            get => searchIconStyle;
            set => SetProperty(ref searchIconStyle, value);
        }
        Style searchIconWhiteStyle = (Style)Application.Current.Resources["InvisibleButton"];
        public Style SearchIconWhiteStyle
        {
            get => searchIconWhiteStyle;
            set => SetProperty(ref searchIconWhiteStyle, value);
        }

        /// <summary>
        /// Starting styles match FilterByAllPositions: the all-positions chip is active and every
        /// single-position chip is inactive.
        /// </summary>
        Style allPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
        public Style AllPositionsFrameStyle
        {
            get => allPositionsFrameStyle;
            set => SetProperty(ref allPositionsFrameStyle, value);
        }
        Style qbFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        public Style QBFrameStyle
        {
            get => qbFrameStyle;
            set => SetProperty(ref qbFrameStyle, value);
        }
        Style rbFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        public Style RBFrameStyle
        {
            get => rbFrameStyle;
            set => SetProperty(ref rbFrameStyle, value);
        }
        Style wrFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        public Style WRFrameStyle
        {
            get => wrFrameStyle;
            set => SetProperty(ref wrFrameStyle, value);
        }
        Style teFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        public Style TEFrameStyle
        {
            get => teFrameStyle;
            set => SetProperty(ref teFrameStyle, value);
        }
        Style flexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        public Style FlexFrameStyle
        {
            get => flexFrameStyle;
            set => SetProperty(ref flexFrameStyle, value);
        }
        Style pkFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        public Style PKFrameStyle
        {
            get => pkFrameStyle;
            set => SetProperty(ref pkFrameStyle, value);
        }
        Style dfFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        public Style DFFrameStyle
        {
            get => dfFrameStyle;
            set => SetProperty(ref dfFrameStyle, value);
        }
        Style wlFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
        public Style WLFrameStyle
        {
            get => wlFrameStyle;
            set => SetProperty(ref wlFrameStyle, value);
        }
        Style rookiesOnlyFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];

        Style allPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
        public Style AllPositionsLabelStyle
        {
            get => allPositionsLabelStyle;
            set => SetProperty(ref allPositionsLabelStyle, value);
        }
        Style qbLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        public Style QBLabelStyle
        {
            get => qbLabelStyle;
            set => SetProperty(ref qbLabelStyle, value);
        }
        Style rbLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        public Style RBLabelStyle
        {
            get => rbLabelStyle;
            set => SetProperty(ref rbLabelStyle, value);
        }
        Style wrLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        public Style WRLabelStyle
        {
            get => wrLabelStyle;
            set => SetProperty(ref wrLabelStyle, value);
        }
        Style teLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        public Style TELabelStyle
        {
            get => teLabelStyle;
            set => SetProperty(ref teLabelStyle, value);
        }
        Style flexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        public Style FlexLabelStyle
        {
            get => flexLabelStyle;
            set => SetProperty(ref flexLabelStyle, value);
        }
        Style pkLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        public Style PKLabelStyle
        {
            get => pkLabelStyle;
            set => SetProperty(ref pkLabelStyle, value);
        }
        Style dfLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        public Style DFLabelStyle
        {
            get => dfLabelStyle;
            set => SetProperty(ref dfLabelStyle, value);
        }
        Style wlLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        public Style WLLabelStyle
        {
            get => wlLabelStyle;
            set => SetProperty(ref wlLabelStyle, value);
        }
        Style rookiesOnlyLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        /// <summary>
        /// Page lifecycle commands. Appearing subscribes to connectivity changes and Disappearing
        /// unsubscribes, so each subscription is paired with a removal.
        /// </summary>
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }

        public Command SearchPlayersCommand { get; }
        public Command SearchPlayersTextChangedCommand { get; }
        public AsyncCommand<FAABFreeAgent> PlayerCardCommand { get; }
        public AsyncCommand<FAABFreeAgent> AddPlayerCommand { get; }
        public AsyncCommand<BidGroupRequestedPlayer> MovePlayerDownCommand { get; }
        public AsyncCommand<BidGroupRequestedPlayer> MovePlayerUpCommand { get; }
        public AsyncCommand<BidGroupRequestedPlayer> RemovePlayerCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand NextCommand { get; }
        public Command FilterBySearchCommand { get; }
        public Command FilterByAllPositionsCommand { get; }
        public Command FilterByQBCommand { get; }
        public Command FilterByRBCommand { get; }
        public Command FilterByWRCommand { get; }
        public Command FilterByTECommand { get; }
        public Command FilterByPKCommand { get; }
        public Command FilterByDFCommand { get; }
        public Command FilterByWLCommand { get; }
        public AsyncCommand<string> SortByColumnCommand { get; }
        public AsyncCommand ShowNFLTeamsModalCommand { get; }
        /// <summary>
        /// Order matters: the team list and selected team, then the enriched bid group, then the
        /// FAAB state must all exist before GetFilteredPlayerPool, which reads
        /// SelectedNFLTeamFilter and CurrentBidGroup.
        /// </summary>
        async Task Appearing()
        {
            try
            {
                networkConnectionFound = (Connectivity.NetworkAccess == NetworkAccess.Internet);

                // Subscribes before the doNotRefresh early return, so the Disappearing unsubscribe
                // is balanced on every appearance, including returns from the player card.
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // Returning from the player card skips the reload. Rebuilding from
                // BidGroupSerialized here would throw away adds, removes and reorders made on this
                // page.
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }

                var nflTeams = await CALMEDORWebAPIService.GetNFLTeams();
                NFLTeams = nflTeams.ToList();

                // Prepends a synthetic "all" entry at index 0 and selects it, so a fresh load
                // requests players from every NFL team.
                NFLTeam allNFLTeams = new NFLTeam("all", $"All NFL Teams");
                NFLTeams.Insert(0, allNFLTeams);
                SelectedNFLTeamFilter = NFLTeams[0];

                // The group is sorted before details are fetched, so index 0 (the primary player)
                // is the highest priority from the first render.
                BidGroup bg = new BidGroup(BidGroupSerialized);
                bg.SortPlayersByPriority();
                var bidGroupPlayerDetails = await CALMEDORWebAPIService.GetBidGroupPlayerDetails(new FAABBidGroupInputModel(App.ltuid, App.sessionID, bg));

                // Copies the fetched details onto each requested player by PlayerID. A requested
                // player with no match keeps whatever the serialized data held.
                foreach (var rp in bg.BidGroupRequestedPlayers)
                {
                    var player = bidGroupPlayerDetails.ToList().Find(x => x.PlayerID == rp.PlayerID);

                    if (player != null)
                        rp.FillPlayerDetails(player);
                }

                CurrentBidGroup = bg;

                FAABStateVM = await CALMEDORWebAPIService.GetFAABStateForLeagueTeam(new FAABStateInputModel(App.sessionID, App.ltuid));

                await GetFilteredPlayerPool();
            }
            catch (Exception)
            {
                // Every failure in the load sequence ends here with one generic alert. Fields
                // already assigned before the failure keep their new values.
                DependencyService.Get<IMessage>().LongAlert("Unable to load bid group details. Please try again.");
            }
        }

        /// <summary>
        /// Fetches one page of free agents from the server using the position, position list, team,
        /// search text and sort settings. It refreshes details of requested players from that page,
        /// then narrows it locally by search text, rookie flag and single position. Each kept
        /// player is marked as in or out of the bid group before the list is published. Throws if
        /// CurrentBidGroup or SelectedNFLTeamFilter is still null.
        /// </summary>
        async Task GetFilteredPlayerPool()
        {
            AvailablePlayersVM = await CALMEDORWebAPIService.GetFreeAgentsPage(
                new FAABFAPageInputModel(
                    App.sessionID,
                    App.ltuid,
                    PlayerPositionFilter,
                    PlayerPositionFilterList,
                    SelectedNFLTeamFilter.NFLTeamCode,
                    playerSearchText,
                    sortColumn,
                    sortOrder,
                    1,
                    0));

            // Requested players are matched by PlayerID against the fresh page, so their shown
            // details follow the latest server data wherever they appear in it.
            foreach (var rp in CurrentBidGroup.BidGroupRequestedPlayers)
            {
                var player = AvailablePlayersVM.Players.Find(x => x.PlayerID == rp.PlayerID);

                if (player != null)
                    rp.FillPlayerDetails(player);
            }

            // A new list is built on every call and replaces the bound collection in one range
            // operation instead of adding items one at a time.
            filteredPlayerPool = new List<FAABFreeAgent>();

            foreach (FAABFreeAgent fa in AvailablePlayersVM.Players)
            {
                // Case-insensitive substring match on the full name. For example, a search of
                // "smi" keeps "John Smith", and an empty or null search keeps everyone.
                if (!string.IsNullOrEmpty(PlayerSearchText))
                    if (fa.FullName.ToLower().IndexOf(PlayerSearchText.ToLower()) == -1)
                        continue;

                if (RookiesOnly && !fa.Rookie)
                    continue;

                // Skipped entirely while the filter is "all". Otherwise the player's lowercased
                // position has to equal the filter exactly.
                if (!PlayerPositionFilter.Equals("all"))
                    if (!fa.Position.ToLower().Equals(PlayerPositionFilter))
                        continue;

                // The flag and label come from current bid group membership, so the same free
                // agent shows "Remove" after being added and "Add" after being removed, once this
                // method runs again.
                if (CurrentBidGroup.BidGroupRequestedPlayers.Any(p => p.PlayerID == fa.PlayerID))
                {
                    fa.AddedToBidGroup = true;
                    fa.AddButtonLabel = "Remove";
                    fa.AddButtonStyle = Application.Current.Resources["SetLineupMoveButton"] as Style;
                }
                else
                {
                    fa.AddedToBidGroup = false;
                    fa.AddButtonLabel = "Add";
                    fa.AddButtonStyle = Application.Current.Resources["SetLineupMoveButton"] as Style;
                }

                filteredPlayerPool.Add(fa);
            }

            // Sizes the list to its content. With 10 players, 10 × 43 + 100 gives 530.
            PlayersListHeight = (filteredPlayerPool.Count * 43) + 100;

            FilteredPlayerPool.ReplaceRange(filteredPlayerPool);
        }

        /// <summary>
        /// Toggles the search panel. Closing it hides the panel, restores the idle styles, clears
        /// the search text and reloads so the search no longer narrows the list. Opening it only
        /// shows the panel and changes styles, with no reload. ShowSearchPanel flips only after
        /// either branch finishes.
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
        /// Runs a reload with the current search text. A failure shows an alert instead of escaping
        /// the async void method.
        /// </summary>
        private async void SearchPlayers()
        {
            try
            {
                await GetFilteredPlayerPool();
            }
            catch (Exception)
            {
                DependencyService.Get<IMessage>().LongAlert("Unable to load players. Please try again.");
            }
        }

        /// <summary>
        /// Reacts only when the box becomes empty or whitespace-only: it reloads the unfiltered
        /// list and hides the keyboard. Typing non-blank text does nothing until SearchPlayers
        /// runs. Expects PlayerSearchText to be non-null.
        /// </summary>
        private async void SearchPlayersTextChanged()
        {
            if (PlayerSearchText.Trim() == String.Empty)
            {
                await GetFilteredPlayerPool();
                DependencyService.Get<IKeyboardHelper>().HideKeyboard();
            }
        }

        /// <summary>
        /// Resets to no position restriction. Clearing the shared list and reassigning it starts a
        /// reload. The all-positions chip becomes active and every single-position chip goes back
        /// to inactive.
        /// </summary>
        private void FilterByAllPositions()
        {
            tempPlayerPositionFilterList.Clear();
            PlayerPositionFilterList = tempPlayerPositionFilterList;

            AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            WLFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WLLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        /// <summary>
        /// Toggles "qb" in the multi-position list. The RB, WR, TE, PK, DF and WL handlers follow
        /// the same pattern with their own codes and styles. Turning the last active position off
        /// falls back to FilterByAllPositions, so the list is never left empty with the all chip
        /// shown as inactive.
        /// </summary>
        private void FilterByQB()
        {
            if (PlayerPositionFilterList.Contains("qb"))
            {
                // Removes from the shared working list, then reassigns it so the setter reloads
                // the pool.
                tempPlayerPositionFilterList.Remove("qb");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                // When removing this code empties the list, the all-positions reset restyles every
                // chip and returns early, skipping the per-chip restyle below.
                if (PlayerPositionFilterList.Count == 0)
                {
                    FilterByAllPositions();
                    return;
                }


                QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            }
            else
            {
                // Turning on any single position takes the all-positions chip out of its active
                // state.
                tempPlayerPositionFilterList.Add("qb");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

                QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            }
        }

        /// <summary>
        /// Same toggle as FilterByQB, for "rb".
        /// </summary>
        private void FilterByRB()
        {
            if (PlayerPositionFilterList.Contains("rb"))
            {
                tempPlayerPositionFilterList.Remove("rb");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                if (PlayerPositionFilterList.Count == 0)
                {
                    FilterByAllPositions();
                    return;
                }

                RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            }
            else
            {
                tempPlayerPositionFilterList.Add("rb");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

                RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            }
        }

        /// <summary>
        /// Same toggle as FilterByQB, for "wr".
        /// </summary>
        private void FilterByWR()
        {
            if (PlayerPositionFilterList.Contains("wr"))
            {
                tempPlayerPositionFilterList.Remove("wr");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                if (PlayerPositionFilterList.Count == 0)
                {
                    FilterByAllPositions();
                    return;
                }

                WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            }
            else
            {
                tempPlayerPositionFilterList.Add("wr");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

                WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            }
        }

        /// <summary>
        /// Same toggle as FilterByQB, for "te".
        /// </summary>
        private void FilterByTE()
        {
            if (PlayerPositionFilterList.Contains("te"))
            {
                tempPlayerPositionFilterList.Remove("te");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                if (PlayerPositionFilterList.Count == 0)
                {
                    FilterByAllPositions();
                    return;
                }

                TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            }
            else
            {
                tempPlayerPositionFilterList.Add("te");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

                TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            }
        }

        /// <summary>
        /// Same toggle as FilterByQB, for "pk".
        /// </summary>
        private void FilterByPK()
        {
            if (PlayerPositionFilterList.Contains("pk"))
            {
                tempPlayerPositionFilterList.Remove("pk");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                if (PlayerPositionFilterList.Count == 0)
                {
                    FilterByAllPositions();
                    return;
                }

                PKFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                PKLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            }
            else
            {
                tempPlayerPositionFilterList.Add("pk");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

                PKFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                PKLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            }
        }

        /// <summary>
        /// Same toggle as FilterByQB, for "df".
        /// </summary>
        private void FilterByDF()
        {
            if (PlayerPositionFilterList.Contains("df"))
            {
                tempPlayerPositionFilterList.Remove("df");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                if (PlayerPositionFilterList.Count == 0)
                {
                    FilterByAllPositions();
                    return;
                }

                DFFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                DFLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            }
            else
            {
                tempPlayerPositionFilterList.Add("df");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

                DFFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                DFLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            }
        }

        /// <summary>
        /// Same toggle as FilterByQB, for "wl".
        /// </summary>
        private void FilterByWL()
        {
            if (PlayerPositionFilterList.Contains("wl"))
            {
                tempPlayerPositionFilterList.Remove("wl");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                if (PlayerPositionFilterList.Count == 0)
                {
                    FilterByAllPositions();
                    return;
                }

                WLFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                WLLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            }
            else
            {
                tempPlayerPositionFilterList.Add("wl");
                PlayerPositionFilterList = tempPlayerPositionFilterList;

                AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

                WLFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                WLLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            }
        }

        /// <summary>
        /// Lowercases the requested column. Choosing the column already sorted flips the order;
        /// choosing a new column starts at that column's default order. For example, with "avgfp"
        /// descending, tapping "avgfp" gives ascending. Tapping "projfp" from there switches column
        /// and starts at descending. Any column not listed below starts ascending. A null column
        /// throws on ToLower.
        /// </summary>
        private async Task SortByColumn(string newSortColumn)
        {
            string defaultSortOrder = "asc";
            newSortColumn = newSortColumn.ToLower();

            // Only these three columns default to descending; every other column keeps the
            // ascending default.
            switch (newSortColumn)
            {
                case "avgfp":
                case "percentageowned":
                    defaultSortOrder = "desc";
                    break;
                case "projfp":
                    defaultSortOrder = "desc";
                    break;
            }

            if (newSortColumn == sortColumn)
            {
                if (sortOrder == "asc")
                    sortOrder = "desc";
                else
                    sortOrder = "asc";
            }
            else
            {
                sortOrder = defaultSortOrder;
            }

            sortColumn = newSortColumn;

            await GetFilteredPlayerPool();
        }
        /// <summary>
        /// Shows the team picker popup and waits for the code it returns when it closes. The code
        /// is matched against trimmed team codes with a case-sensitive comparison. No match,
        /// including a null result, leaves the current team filter and list unchanged. Depends on
        /// NFLTeams having been loaded by Appearing.
        /// </summary>
        async Task ShowNFLTeamsModal()
        {
            var modalPage = new NFLTeamSelectorPopup();
            await PopupNavigation.Instance.PushAsync(modalPage);

            var selectedNFLTeamCode = await modalPage.PopupClosedTask;
            var selectedNFLTeam = NFLTeams.Find(x => x.NFLTeamCode.Trim().Equals(selectedNFLTeamCode));

            if (selectedNFLTeam != null)
            {
                SelectedNFLTeamFilter = selectedNFLTeam;
                await GetFilteredPlayerPool();
            }
        }

        /// <summary>
        /// Maps the integer from CurrentBidGroup.Validate, which is checked against the team's
        /// current FAAB balance, onto the BidGroupValidationResults values. Each failure raises an
        /// alert and returns false. Only Passed returns true. An unrecognized code reports the raw
        /// number so it can be told apart.
        /// </summary>
        bool AllowTransitionToDropPlayersPage()
        {
            int result = CurrentBidGroup.Validate(FAABStateVM.FAABBalance);
            string message = string.Empty;

            switch (result)
            {
                case (int)BidGroupValidationResults.LessThanMinimumContingencyPlayerCount:
                    message = $"Bid group must have at least one requested player.";
                    DependencyService.Get<IMessage>().LongAlert(message);
                    return false;
                case (int)BidGroupValidationResults.BidAmountInvalid:
                    message = $"Bid amount must be between 1 and your FAAB balance.";
                    DependencyService.Get<IMessage>().LongAlert(message);
                    return false;
                case (int)BidGroupValidationResults.PrimaryPlayerDoesNotHaveHighestPriority:
                    message = $"Primary player must have highest bid.";
                    DependencyService.Get<IMessage>().LongAlert(message);
                    return false;
                case (int)BidGroupValidationResults.Passed:
                    return true;
                default:
                    message = $"Unknown bid group validation error. Please contact support. Result Code: {result.ToString()}";
                    DependencyService.Get<IMessage>().LongAlert(message);
                    return false;
            };
        }

        /// <summary>
        /// Setting doNotRefresh before navigating makes the next Appearing keep the edited
        /// CurrentBidGroup instead of rebuilding it from the original query value.
        /// </summary>
        async Task ShowPlayerCard(FAABFreeAgent playerSelected)
        {
            if (playerSelected == null)
                return;

            doNotRefresh = true;

            string uri = $"{nameof(PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(uri);
        }

        /// <summary>
        /// Only players present in the last fetched free-agent page can be added; anything else
        /// returns without change. The new requested player goes into a deep copy that is re-sorted
        /// and assigned back, so the primary and contingency bindings refresh. Adding a player
        /// already in the group changes nothing.
        /// </summary>
        async Task AddPlayer(FAABFreeAgent player)
        {
            if (player == null)
                return;

            var playerInPlayerPool = AvailablePlayersVM.Players.Find(fa => fa.PlayerID == player.PlayerID);

            if (playerInPlayerPool == null)
                return;

            if (CurrentBidGroup.BidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                // do nothing, player is already in list
            }
            else
            {
                // The first player added becomes the primary. The new priority is one more than
                // the highest held, so with priorities 1 and 3 requested, the new one gets 4.
                bool primary = CurrentBidGroup.BidGroupRequestedPlayers.Count == 0;
                int newPriority = (primary ? 0 : CurrentBidGroup.BidGroupRequestedPlayers.Max(p => p.Priority)) + 1;
                var rp = new BidGroupRequestedPlayer(player, primary, newPriority);
                var tempBidGroup = CurrentBidGroup.DeepCopy();
                tempBidGroup.BidGroupRequestedPlayers.Add(rp);
                tempBidGroup.SortPlayersByPriority();
                CurrentBidGroup = tempBidGroup;
                // Updates the matching pool entry's flag right away. Its button label is
                // recomputed only by the next GetFilteredPlayerPool.
                playerInPlayerPool.AddedToBidGroup = true;
            }
        }

        /// <summary>
        /// Swaps priorities with the entry just above in sorted order, then publishes a re-sorted
        /// deep copy. For example, with A=1, B=2, C=3, moving C up sets C to 2 and B to 3, which
        /// sorts to A, C, B. Index 0 cannot move up, so the primary player stays put.
        /// </summary>
        async Task MovePlayerUp(BidGroupRequestedPlayer player)
        {
            if (player == null)
                return;

            if (CurrentBidGroup.BidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                var playerInBidGroup = CurrentBidGroup.BidGroupRequestedPlayers.Find(p => p.PlayerID == player.PlayerID);
                int currentIndex = CurrentBidGroup.BidGroupRequestedPlayers.IndexOf(playerInBidGroup);

                if (currentIndex > 0)
                {
                    int playerCurrentPriority = playerInBidGroup.Priority;
                    // Both priorities are written on the current group before it is copied; the
                    // copy and re-sort then produce the new order and a new reference for the
                    // setter.
                    CurrentBidGroup.BidGroupRequestedPlayers[currentIndex].Priority = (playerCurrentPriority - 1);
                    CurrentBidGroup.BidGroupRequestedPlayers[currentIndex - 1].Priority = playerCurrentPriority;

                    var tempBidGroup = CurrentBidGroup.DeepCopy();
                    tempBidGroup.SortPlayersByPriority();
                    CurrentBidGroup = tempBidGroup;
                }
            }
        }

        /// <summary>
        /// Mirror of MovePlayerUp. Swaps priorities with the entry just below, so A=1, B=2, C=3
        /// with B moved down becomes A, C, B. The last entry cannot move down.
        /// </summary>
        async Task MovePlayerDown(BidGroupRequestedPlayer player)
        {
            if (player == null)
                return;

            if (CurrentBidGroup.BidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                int countMinusOne = CurrentBidGroup.BidGroupRequestedPlayers.Count - 1;
                var playerInBidGroup = CurrentBidGroup.BidGroupRequestedPlayers.Find(p => p.PlayerID == player.PlayerID);
                int currentIndex = CurrentBidGroup.BidGroupRequestedPlayers.IndexOf(playerInBidGroup);

                if (currentIndex != -1 && currentIndex < countMinusOne)
                {
                    int playerCurrentPriority = playerInBidGroup.Priority;
                    CurrentBidGroup.BidGroupRequestedPlayers[currentIndex].Priority = (playerCurrentPriority + 1);
                    CurrentBidGroup.BidGroupRequestedPlayers[currentIndex + 1].Priority = playerCurrentPriority;

                    var tempBidGroup = CurrentBidGroup.DeepCopy();
                    tempBidGroup.SortPlayersByPriority();
                    CurrentBidGroup = tempBidGroup;
                }
            }
        }

        /// <summary>
        /// Removal needs the player both in the last fetched free-agent page and in the bid group.
        /// If either is missing, it returns without change. Like AddPlayer, it edits a deep copy
        /// and assigns it back, then clears the pool entry's in-group flag.
        /// </summary>
        async Task RemovePlayer(BidGroupRequestedPlayer player)
        {
            if (player == null)
                return;

            var playerInPlayerPool = AvailablePlayersVM.Players.Find(fa => fa.PlayerID == player.PlayerID);
            if (playerInPlayerPool == null)
                return;

            if (CurrentBidGroup.BidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                var tempBidGroup = CurrentBidGroup.DeepCopy();
                // SortPlayersByPriority renumbers the remaining priorities from 1, so no gap is
                // left where the removed player was.
                tempBidGroup.BidGroupRequestedPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
                tempBidGroup.SortPlayersByPriority();
                CurrentBidGroup = tempBidGroup;
                playerInPlayerPool.AddedToBidGroup = false;
            }
        }

        /// <summary>
        /// Validation runs first, and a failed check keeps the user here with an alert. On success,
        /// the edited group is re-serialized into the query so the drop-player page gets the
        /// current state rather than the string this page received.
        /// </summary>
        async Task Next()
        {
            if (AllowTransitionToDropPlayersPage())
            {
                string uri = $"BidGroupsDropPlayerPage?BidGroupSerialized={CurrentBidGroup.BidGroupSerialized}";
                await Shell.Current.GoToAsync(uri);
            }
        }

        /// <summary>
        /// Pops back one level in the Shell navigation stack, leaving edits made here behind.
        /// </summary>
        async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Removes the handler that Appearing adds, so repeated appearances do not stack handlers.
        /// </summary>
        async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Records only whether full internet access is available. Any other access level counts as
        /// no connection.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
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
