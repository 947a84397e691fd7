/*
 * Drives the drop-players step of building a global bid group: it loads the user's teams and the
 * current group from the web service, shows a filterable, sortable pool of rostered players, and
 * lets the user build a prioritized list of players to drop. Loading starts in Appearing, which
 * reads the group from SiteSettings.CurrentGlobalBidGroup; list edits then replace
 * CurrentGlobalBidGroup with a sorted deep copy instead of changing the bound object. Picking a
 * player fetches the leagues where that player is rostered, and UpdateUsersTeams rebuilds the
 * league list with per-league availability styles. Pool requests go through
 * GetFilteredRosteredPlayersPool, which drops results from any request that a newer one has
 * overtaken. The next and previous commands save the group, write it back to SiteSettings and
 * navigate according to the group's primary purpose.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;

namespace CALMEDOR.ViewModels
{
    [ObservableObject]
    public partial class GlobalBidGroupAddDropPlayersPageViewModel : BaseViewModel
    {
        #region Observable Properties

        /// <summary>
        /// Set together with BusyGridIsVisible while Appearing loads; both are cleared on success
        /// and in the catch block, so the busy overlay does not stay up after a failed load.
        /// </summary>
        [ObservableProperty]
        bool isBusy;

        /// <summary>
        /// Cleared in both the bidding-open and bidding-closed branches of Appearing and again on
        /// error.
        /// </summary>
        [ObservableProperty]
        private bool busyGridIsVisible;

        // Bid Groups Variables
        [ObservableProperty]
        bool biddingDisabled;

        [ObservableProperty]
        bool showRosteredPlayers;

        [ObservableProperty]
        bool showYourLeagues;

        [ObservableProperty]
        private bool showPreviousButton;

        [ObservableProperty]
        private bool showNextButton;

        /// <summary>
        /// "2" when the group's primary purpose is AddPlayer and "1" otherwise, as set in
        /// Appearing.
        /// </summary>
        [ObservableProperty]
        private string stepNumber;

        [ObservableProperty]
        private string biddingDisabledMessage;

        [ObservableProperty]
        bool showSearchPanel;

        /// <summary>
        /// 0 while the search panel is closed and 50 while it is open; FilterBySearch switches
        /// between the two.
        /// </summary>
        [ObservableProperty]
        int searchPanelHeight;

        /// <summary>
        /// The count of user teams from the last load; GetFilteredRosteredPlayersPool copies it
        /// onto every player row it keeps.
        /// </summary>
        [ObservableProperty]
        int numUsersLeagues;

        /// <summary>
        /// Derived from the number of rows shown, at 44 units per row, so the list is sized to fit
        /// its content.
        /// </summary>
        [ObservableProperty]
        int playersListViewHeight;

        /// <summary>
        /// Starts empty so that the client-side name filter lets every fetched player through until
        /// the user types; the same text is also sent with each pool request.
        /// </summary>
        [ObservableProperty]
        string playerSearchText = string.Empty;


        /// <summary>
        /// These styles are read from the application resources when the view model is created, so
        /// those keys must already be in the resources by then. Their starting values match the
        /// default state: the All filter highlighted, every position filter plain, the dark search
        /// icon shown and the white one hidden.
        /// </summary>
        [ObservableProperty]
        Style searchFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

        [ObservableProperty]
        Style searchIconStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["VisibleButton"];

        [ObservableProperty]
        Style searchIconWhiteStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["InvisibleButton"];

        [ObservableProperty]
        Style allPositionsFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"];

        [ObservableProperty]
        Style qBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

        [ObservableProperty]
        Style rBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

        [ObservableProperty]
        Style wRFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

        [ObservableProperty]
        Style tEFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

        [ObservableProperty]
        Style flexFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

        [ObservableProperty]
        Style pKFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

        [ObservableProperty]
        Style dFFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

        [ObservableProperty]
        Style allPositionsLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"];

        [ObservableProperty]
        Style qBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];

        [ObservableProperty]
        Style rBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];

        [ObservableProperty]
        Style wRLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];

        [ObservableProperty]
        Style tELabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];

        [ObservableProperty]
        Style flexLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];

        [ObservableProperty]
        Style pKLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];

        [ObservableProperty]
        Style dFLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];


        /// <summary>
        /// Kept lower-case because SortByColumn lowercases the incoming column name before
        /// comparing it with this value. The pool starts sorted by this column in descending order.
        /// </summary>
        private string sortColumn = "ytdfp";
        private string sortOrder = "desc";

        /// <summary>
        /// Changed only through the PlayerPositionFilter property, whose setter also triggers a
        /// pool refetch.
        /// </summary>
        private string playerPositionFilter = "all";  //  "all", "qb", "rb", "wr", "te", "pk", "df"

        [ObservableProperty]
        int targetPlayerBidAmount = 1;

        /// <summary>
        /// Filled by ShowPlayerAvailability for the currently targeted player; UpdateUsersTeams
        /// looks each league up in it by LeagueID to decide availability.
        /// </summary>
        [ObservableProperty]
        List<CreateGlobalBidGroupVM_UsersTeam> currentRosteredPlayerSearchLeagueAndTeamsList = new();

        /// <summary>
        /// Replaced by a new collection on every UpdateUsersTeams call instead of being edited in
        /// place.
        /// </summary>
        [ObservableProperty]
        ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup> usersTeamsAndAvailabilityMap = new();

        [ObservableProperty]
        private NFLTeam selectedNFLTeamFilter;

        /// <summary>
        /// Holds the result of the most recent pool fetch that was not superseded; AddDropPlayer,
        /// ShowPlayerAvailability and RemovePlayer look players up by PlayerID in its
        /// RosteredPlayers list.
        /// </summary>
        [ObservableProperty]
        private FilteredRosteredPlayersForCreateGlobalBidGroupVM rosteredPlayersVM;

        [ObservableProperty]
        private List<NFLTeam> nFLTeams;

        /// <summary>
        /// Built from FilteredRosteredPlayers at the end of each accepted fetch, as a new instance
        /// each time.
        /// </summary>
        [ObservableProperty]
        ObservableRangeCollection<CreateGlobalBidGroupVM_RosteredPlayer> filteredRosteredPlayersCollection = new();

        /// <summary>
        /// The players from the fetched pool that pass the client-side name filter, each tagged
        /// with its drop-list membership.
        /// </summary>
        [ObservableProperty]
        List<CreateGlobalBidGroupVM_RosteredPlayer> filteredRosteredPlayers;

        /// <summary>
        /// Loaded in Appearing; UpdateUsersTeams groups its user teams by league type, and its
        /// SystemBiddingState decides whether bidding controls are shown.
        /// </summary>
        [ObservableProperty]
        private CreateGlobalBidGroupVM createGlobalBidGroupVM;

        #endregion Observable Properties

        #region Fields

        /// <summary>
        /// The only route to the server here: every load, pool fetch, league lookup and save goes
        /// through this service.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;

        /// <summary>
        /// When set, the next Appearing call returns at once and clears the flag, so exactly one
        /// reload is skipped.
        /// </summary>
        private bool doNotRefresh = false;

        #endregion Fields
        #region Constructor

        /// <summary>
        /// Only stores the service; nothing is loaded until the Appearing command runs.
        /// </summary>
        public GlobalBidGroupAddDropPlayersPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        #endregion Constructor

        #region Commands

        /// <summary>
        /// Loads everything the page needs each time the page appears. Any exception from the load
        /// is caught here and shown as an alert, so a failed load leaves the page without data
        /// rather than crashing it.
        /// </summary>
        [RelayCommand]
        private async Task Appearing()
        {
            try
            {
                // The flag is reset before returning so that the following appearance reloads
                // normally.
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }

                BusyGridIsVisible = true;
                IsBusy = true;

                // Copies the session's group into the bound property; edits below change only this
                // local copy until GoToNextStep or GoToPreviousStep writes it back to
                // SiteSettings.
                CurrentGlobalBidGroup = SiteSettings.CurrentGlobalBidGroup;

                GlobalBidGroupInputModel inputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);

                // Assigns the backing field, not the generated property; UpdateUsersTeams reads
                // the same field through CreateGlobalBidGroupVM.
                createGlobalBidGroupVM = await calmedorWebService.GetCreateGlobalBidGroupVM(inputModel);

                // Also written through the backing field; GetFilteredRosteredPlayersPool reads it
                // back through NumUsersLeagues for each row.
                numUsersLeagues = createGlobalBidGroupVM.UsersTeams.Count;

                // The server's bidding state picks the branch: open shows the players pool, closed
                // shows only the status message.
                if (createGlobalBidGroupVM.SystemBiddingState.BiddingOpen)
                {

                    // Example: an AddPlayer group shows step "2" with a Previous button, because
                    // the requested-players page comes before this one in that flow; any other
                    // purpose shows step "1" with no Previous button.
                    StepNumber = CurrentGlobalBidGroup.PrimaryPurposeCode == GlobalBidGroupPrimaryPurposeCode.AddPlayer ? "2" : "1";

                    ShowPreviousButton = CurrentGlobalBidGroup.PrimaryPurposeCode == GlobalBidGroupPrimaryPurposeCode.AddPlayer ? true : false;

                    ShowNextButton = true;

                    // Builds the league list before the pool fetch; with no target player chosen
                    // yet, every league gets the default styles.
                    UpdateUsersTeams();

                    // Awaited so the pool is loaded before the panels switch and the busy grid is
                    // hidden.
                    await GetFilteredRosteredPlayersPool();

                    BiddingDisabled = false;
                    ShowRosteredPlayers = true;
                    ShowYourLeagues = false;
                    BusyGridIsVisible = false;
                }
                else
                {
                    // With bidding closed both panels are hidden, leaving only the server's status
                    // message on screen.
                    BiddingDisabledMessage = createGlobalBidGroupVM.SystemBiddingState.StatusMessage;
                    BiddingDisabled = true;
                    ShowRosteredPlayers = false;
                    ShowYourLeagues = false;
                    BusyGridIsVisible = false;
                }

                // Runs only when neither branch threw; the catch block clears the same flags on
                // failure.
                IsBusy = false;
            }
            catch (Exception)
            {
                // Hides the busy state before the alert so that the alert is not shown behind the
                // overlay.
                BusyGridIsVisible = false;
                IsBusy = false;
                await Shell.Current.DisplayAlert("Error", "Unable to load players. Please try again.", "OK");
            }
        }


        /// <summary>
        /// The two panels are mutually exclusive; each command sets both flags so exactly one is
        /// visible.
        /// </summary>
        [RelayCommand]
        private void ShowRosteredPlayersPanel()
        {
            ShowRosteredPlayers = true;
            ShowYourLeagues = false;
        }

        [RelayCommand]
        private void ShowYourLeaguesPanel()
        {
            ShowRosteredPlayers = false;
            ShowYourLeagues = true;
        }


        /// <summary>
        /// Raises no change notification itself; it rebuilds the league list only when the value
        /// really changes and passes the flag to GetUsersTeamsByLeagueTypeGroup to choose the
        /// ordering.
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

        private bool orderTeamsByUsersSortOrder;

        /// <summary>
        /// The setter refetches the pool even when the value is unchanged, so every FilterBy
        /// command that sets it causes a server request.
        /// </summary>
        public string PlayerPositionFilter
        {
            get => playerPositionFilter;
            set
            {
                SetProperty(ref playerPositionFilter, value);

                // The fetch is queued on the main thread because a property setter cannot await.
                // Exceptions are caught inside the lambda, since nothing outside it observes that
                // task.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        await GetFilteredRosteredPlayersPool();
                    }
                    catch (Exception)
                    {
                        await Shell.Current.DisplayAlert("Error", "Unable to load players. Please try again.", "OK");
                    }
                });
            }
        }

        /// <summary>
        /// Rebuilds the league list only on a real change. While it is on and a target player is
        /// set, UpdateUsersTeams leaves out leagues whose entry has PlayerLockedFromBidding set to
        /// true.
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

        private bool showOnlyLeaguesWherePlayerIsRostered;


        /// <summary>
        /// Treated as immutable by the edit commands: AddDropPlayer and RemovePlayer replace it
        /// with a sorted deep copy so that bindings get a change notification.
        /// </summary>
        [ObservableProperty]
        GlobalBidGroup currentGlobalBidGroup;

        [ObservableProperty]
        CreateGlobalBidGroupVM_RosteredPlayer targetPlayer;

        /// <summary>
        /// Raises a TargetPlayer change notification too, so views bound to TargetPlayer re-read it
        /// when this flag flips.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(TargetPlayer))]
        bool targetPlayerSet;

        /// <summary>
        /// Rebuilds the grouped league list, setting each team's availability styles from the
        /// targeted player's status in that league. Teams are taken from CreateGlobalBidGroupVM, so
        /// that must be loaded first, and when a target is set
        /// CurrentRosteredPlayerSearchLeagueAndTeamsList must already hold that player's leagues.
        /// </summary>
        public void UpdateUsersTeams()
        {
            List<CreateGlobalBidGroupVM_LeagueTypeGroup> lltg = new();

            foreach (var leagueTypeGroup in CreateGlobalBidGroupVM.GetUsersTeamsByLeagueTypeGroup(OrderTeamsByUsersSortOrder))
            {
                List<CreateGlobalBidGroupVM_UsersTeam> tempLtg = new();

                foreach (var usersTeam in leagueTypeGroup.UsersTeams)
                {
                    // Three outcomes per team: with a target set, locked leagues get the
                    // unavailable styles and all other leagues get the green available styles;
                    // with no target, every league gets the default styles and no icon.
                    if (TargetPlayerSet)
                    {
                        // Matches the team to the fetched league list by LeagueID;
                        // PlayerLockedFromBidding from that entry is the only thing that decides
                        // availability.
                        if (CurrentRosteredPlayerSearchLeagueAndTeamsList.Find(ut => ut.LeagueID == usersTeam.LeagueID).PlayerLockedFromBidding)
                        {
                            // With the filter on, locked leagues are skipped entirely and never
                            // reach tempLtg.
                            if (ShowOnlyLeaguesWherePlayerIsRostered)
                            {
                                continue;
                            }

                            // this user/team has the player rostered, so the bid button won't be enabled for this league

                            usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidUnavailableContainer"];
                            usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidUnavailable"];
                            usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidLabelUnavailable"];
                            usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_unavailable.png";
                        }
                        else
                        {
                            usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidAvailableContainer"];
                            usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidAvailableGreen"];
                            usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidLabelAvailableGreen"];
                            usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_available_green.png";
                        }
                    }
                    else
                    {
                        // Resets any styles left from an earlier target, because the same team
                        // objects are restyled in place on every rebuild.
                        usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidAvailableContainer"];
                        usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidAvailableDefault"];
                        usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidLabelDefault"];
                        usersTeam.LeaguePlayerAvailabilityImageSourceFilename = string.Empty;
                    }

                    tempLtg.Add(usersTeam);
                }

                // Groups whose teams were all filtered out are dropped, so no empty league-type
                // header is shown.
                if (tempLtg.Count > 0)
                {
                    // A new group object is built from the source group, and the kept teams are
                    // added to its UsersTeams, so the filtered list here does not change the
                    // source group's team list.
                    CreateGlobalBidGroupVM_LeagueTypeGroup cgbgvm_ltg = new(leagueTypeGroup);

                    cgbgvm_ltg.UsersTeams.AddRange(tempLtg);

                    lltg.Add(cgbgvm_ltg); 
                }
            }
            // replace the collection so that the view looks updated
            UsersTeamsAndAvailabilityMap = new ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup>(lltg);
        }


        /// <summary>
        /// Counts pool requests; each request records the value it started with and compares it
        /// afterwards to detect that it has been overtaken.
        /// </summary>
        private int poolFetchVersion;

        /// <summary>
        /// Fetches the pool for the current position filter, search text and sort, then applies a
        /// case-insensitive name filter on the client and marks players already in the drop list.
        /// Several commands call it without waiting for each other, so overlapping calls are
        /// expected.
        /// </summary>
        private async Task GetFilteredRosteredPlayersPool()
        {
            // Example: a request starts as version 3, then a filter tap starts version 4; when
            // version 3 returns, 3 does not equal 4, so its result is discarded and only version
            // 4's result is shown.
            int fetchVersion = ++poolFetchVersion;

            // The search text is sent to the server here and also checked again locally below.
            GlobalBidGroupInputModel inputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, PlayerPositionFilter, "all", PlayerSearchText, sortColumn, sortOrder, 1);

            var fetchedPlayersVM = await calmedorWebService.GetFilteredRosteredPlayersForGlobalBidGroupCreation(inputModel);

            // A newer fetch has started since this one, so its result is stale.
            if (fetchVersion != poolFetchVersion)
            {
                return;
            }

            // Set only after the staleness check, so RosteredPlayersVM always comes from the
            // newest request that has completed.
            RosteredPlayersVM = fetchedPlayersVM;

            FilteredRosteredPlayers = new List<CreateGlobalBidGroupVM_RosteredPlayer>();

            foreach (var rp in RosteredPlayersVM.RosteredPlayers)
            {
                // Case-insensitive substring match: the search text "ken" keeps a player named
                // "Kenneth". Each kept row is then marked as added or not added according to
                // whether its PlayerID is in the group's drop list.
                if (string.IsNullOrEmpty(PlayerSearchText) || rp.PlayerName.ToLower().IndexOf(PlayerSearchText.ToLower()) != -1)
                {
                    // update AddedToGlobalBidGroup property

                    if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Any(p => p.PlayerID == rp.PlayerID))
                    {
                        rp.AddedToGlobalBidGroup = true;
                    }
                    else
                    {
                        rp.AddedToGlobalBidGroup = false;
                    }

                    // Copied onto every kept row so that each row can show the number of leagues.
                    rp.NumUsersLeagues = NumUsersLeagues;

                    FilteredRosteredPlayers.Add(rp);
                }
            }
            // Example: 10 kept players give a list height of 440.
            PlayersListViewHeight = FilteredRosteredPlayers.Count * 44;

            // A new collection is assigned instead of clearing the old one, so the list binding
            // gets one property change for the whole result.
            FilteredRosteredPlayersCollection = new ObservableRangeCollection<CreateGlobalBidGroupVM_RosteredPlayer>(FilteredRosteredPlayers);

        }



        // button event handlers
        [RelayCommand]
        private async Task SortByColumn(string newSortColumn)
        {
            // Most columns sort ascending on the first tap; the three columns listed below start
            // descending.
            string newSortOrder = "asc"; // default to asc
            newSortColumn = newSortColumn.ToLower();

            // The incoming name is lowercased first, so the case labels and the comparison with
            // sortColumn both work on lower-case names.
            switch (newSortColumn)
            {
                case "percentageowned":
                case "avgfp":
                case "rosteredinleagues":
                    newSortOrder = "desc";
                    break;
            }

            // Tapping the current column reverses its order; tapping a new column uses that
            // column's default. Example: with "ytdfp" descending, tapping "avgfp" gives
            // descending, and tapping "avgfp" again gives ascending.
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
            // Stored after the order is decided, because the comparison above needs the previous
            // column.
            sortColumn = newSortColumn;

            // The sort is applied by the server, so each change means a new fetch.
            await GetFilteredRosteredPlayersPool();
        }

        /// <summary>
        /// Toggles the search panel; ShowSearchPanel still holds the old state in the branch below
        /// and is flipped only at the end.
        /// </summary>
        [RelayCommand]
        private async void FilterBySearch()
        {
            // Closing the panel also clears the text and refetches, so a search the user can no
            // longer see does not keep filtering the list.
            if (ShowSearchPanel)
            {
                SearchPanelHeight = 0;

                SearchFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
                SearchIconStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["VisibleButton"];
                SearchIconWhiteStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["InvisibleButton"];
                PlayerSearchText = string.Empty;
                await GetFilteredRosteredPlayersPool();
            }
            else
            {
                // Opening only shows the panel and swaps the icon styles; no fetch runs until the
                // user searches.
                SearchPanelHeight = 50;

                SearchFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"];
                SearchIconStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["InvisibleButton"];
                SearchIconWhiteStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["VisibleButton"];

            }
            ShowSearchPanel = !ShowSearchPanel;
        }

        /// <summary>
        /// Runs the search with the current text; typing alone does not fetch.
        /// </summary>
        [RelayCommand]
        private async void SearchPlayers()
        {
            await GetFilteredRosteredPlayersPool();
        }

        /// <summary>
        /// Refetches only when the text has become blank or whitespace, so clearing the box
        /// restores the full list while typing does not send a request per keystroke.
        /// </summary>
        [RelayCommand]
        private async void SearchPlayersTextChanged()
        {
            if (PlayerSearchText.Trim() == string.Empty)
            {
                await GetFilteredRosteredPlayersPool();
            }
        }

        /// <summary>
        /// Setting PlayerPositionFilter triggers the refetch through its setter; the lines after it
        /// only restyle the filter buttons so that All is highlighted.
        /// </summary>
        [RelayCommand]
        private void FilterByAllPositions()
        {
            PlayerPositionFilter = "all";

            AllPositionsFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"];
            QBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            QBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];


        }

        /// <summary>
        /// Each position command works the same way: tapping the filter that is already active
        /// falls back to All, and otherwise it sets its lower-case code, which refetches through
        /// the setter, and highlights only its own button and label.
        /// </summary>
        [RelayCommand]
        private void FilterByQB()
        {
            // Second tap on the active QB filter clears it rather than leaving nothing selected.
            if (PlayerPositionFilter == "qb")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "qb";

            AllPositionsFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"];
            RBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            RBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        [RelayCommand]
        private void FilterByRB()
        {
            // Same toggle-back-to-All rule as the other position filters.
            if (PlayerPositionFilter == "rb")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "rb";

            AllPositionsFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"];
            WRFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            FlexFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            WRLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        [RelayCommand]
        private void FilterByWR()
        {
            if (PlayerPositionFilter == "wr")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "wr";

            AllPositionsFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"];
            TEFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            FlexFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            TELabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        [RelayCommand]
        private void FilterByTE()
        {
            if (PlayerPositionFilter == "te")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "te";

            AllPositionsFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"];
            FlexFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            FlexLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        [RelayCommand]
        private void FilterByPK()
        {
            if (PlayerPositionFilter == "pk")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "pk";

            AllPositionsFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            FlexFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"];
            DFFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];

            AllPositionsLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            DFLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
        }

        [RelayCommand]
        private void FilterByDF()
        {
            if (PlayerPositionFilter == "df")
            {
                FilterByAllPositions();
                return;
            }


            PlayerPositionFilter = "df";

            AllPositionsFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            RBFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            WRFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            TEFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            FlexFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            PKFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"];
            DFFrameStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"];

            AllPositionsLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            PKLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"];
            DFLabelStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"];
        }


        /// <summary>
        /// Opens the player card page for the chosen row through a Shell route with query
        /// parameters.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCard(CreateGlobalBidGroupVM_RosteredPlayer playerSelected)
        {
            if (playerSelected == null)   // this happens twice when the view is changed
            {
                return;
            }

            // Example: league 12 and player "abc" give
            // "playercardpage?SourcePageID=1&LeagueID=12&PlayerID=abc".
            string uri = "playercardpage" + "?SourcePageID=1&LeagueID=" + SiteSettings.LeagueID + "&PlayerID=" + playerSelected.PlayerID;
            await Shell.Current.GoToAsync(uri);
        }


        /// <summary>
        /// Makes the given player the target, fetches the leagues where that player is rostered,
        /// rebuilds the league list with availability styles and switches to the leagues panel. The
        /// drop list is checked first, then the fetched pool.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerAvailability(string playerID)
        {
            // first, check whether the player is already in the drop list
            var dropPlayer = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == playerID);

            // A fresh object each call, so no field from an earlier target carries over into this
            // one.
            TargetPlayer = new CreateGlobalBidGroupVM_RosteredPlayer();
            if (dropPlayer == null)  // if the dropPlayer is null, this is not a player we PLAN to drop
            {
                // Only reached for players not in the drop list; the current pool is the only
                // other source of their details.
                var sourcePlayer = RosteredPlayersVM.RosteredPlayers.Find(p => p.PlayerID == playerID);

                // If the player is in neither list, PlayerID stays empty and the fetch below is
                // skipped, but TargetPlayerSet keeps whatever value it had before.
                if (sourcePlayer != null)
                {
                    TargetPlayer.PlayerID = playerID;
                    TargetPlayer.PlayerName = sourcePlayer.PlayerName;
                    TargetPlayer.Position = sourcePlayer.Position;
                    TargetPlayer.NFLTeam = sourcePlayer.NFLTeam;
                    TargetPlayer.SportsDataForeignKey = sourcePlayer.SportsDataForeignKey;
                    TargetPlayerSet = true;
                }
            }
            else
            {
                // Drop-list entries store the position as PositionCode, which is copied into the
                // target's Position.
                TargetPlayer.PlayerID = playerID;
                TargetPlayer.PlayerName = dropPlayer.PlayerName;
                TargetPlayer.Position = dropPlayer.PositionCode;
                TargetPlayer.NFLTeam = dropPlayer.NFLTeam;
                TargetPlayer.SportsDataForeignKey = dropPlayer.SportsDataForeignKey;

                TargetPlayerSet = true;
            }

            // The league list must be fetched before UpdateUsersTeams runs, because that method
            // looks up every league in it by LeagueID.
            if (!string.IsNullOrEmpty(TargetPlayer.PlayerID))
            {
                GlobalBidGroupInputModel inputModel = new GlobalBidGroupInputModel();
                inputModel.SessionID = SiteSettings.SessionID;
                inputModel.PlayerID = TargetPlayer.PlayerID;
                CurrentRosteredPlayerSearchLeagueAndTeamsList = (await calmedorWebService.GetLeaguesPlayerRosteredInForGlobalBidGroupCreation(inputModel)).ToList();

                // now rebuild the leagues list with the player's availability
                UpdateUsersTeams();

                // Switches to the leagues panel only after the list has been rebuilt, so the panel
                // opens already showing this player's availability.
                ShowYourLeaguesPanel();
            }
        }

        /// <summary>
        /// Adds a pool player to the drop list at the lowest priority. A player missing from the
        /// current pool or already in the list causes no change.
        /// </summary>
        [RelayCommand]
        private async Task AddDropPlayer(CreateGlobalBidGroupVM_RosteredPlayer player)
        {
            if (player == null)
            {
                return;
            }

            // Only players in the last fetched pool can be added, since the pool entry is marked
            // as added below.
            if (!RosteredPlayersVM.RosteredPlayers.Exists(fa => fa.PlayerID == player.PlayerID))
            {
                // somehow this is not an player we can work with here
                return;
            }

            // Duplicate guard: a player already in the drop list is not added a second time.
            if (!CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                // Appends at lowest priority. Example: with priorities 1, 3 listed, the new one
                // gets priority 4.
                int theFakePriority = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Count == 0 ? 1 : CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Max(p => p.Priority) + 1;

                GlobalBidGroupDropPlayer newPlayer = new GlobalBidGroupDropPlayer(player, theFakePriority );

                // The edit is made on a deep copy, then assigned back, so the UI sees one
                // replacement of the bound group.
                GlobalBidGroup newGBG = CurrentGlobalBidGroup.DeepCopy();
                    
                newGBG.GlobalBidGroupDropPlayers.Add(newPlayer);
                newGBG.SortPlayersByPriority();
                
                // Replacing the GlobalBidGroup is effectively "saving" it in memory.
                // This triggers the OnPropertyChanged() that ObservablePropery generates.
                // The UI, which is bound to CurrentGlobalBidGroup, is able to update accordingly.
                
                CurrentGlobalBidGroup = newGBG;  

                // Marks the pool row so it shows as added without another fetch.
                var fakePlayer = RosteredPlayersVM.RosteredPlayers.Find(fa => fa.PlayerID == player.PlayerID);

                if (fakePlayer != null)
                {
                    fakePlayer.AddedToGlobalBidGroup = true;
                }
            }

        }


        /// <summary>
        /// Moves a drop player one place up by swapping priorities with the entry just above it in
        /// list order; the first entry stays where it is.
        /// </summary>
        [RelayCommand]
        private async Task MovePlayerUp(GlobalBidGroupDropPlayer player)
        {

            if (player == null)
            {
                return;
            }

            // The match is by PlayerID, so the row's object need not be the same instance as the
            // one in the list.
            if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                GlobalBidGroupDropPlayer dp = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID); 
                int playerIndex = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.IndexOf(dp);
                // Index 0 is already highest, so nothing happens for it.
                if (playerIndex > 0)
                {
                    // Example: entries at index 1 and 2 with priorities 2 and 3; moving index 2 up
                    // gives it 2 and gives index 1 priority 3, and sorting then swaps their
                    // places.
                    int currentPriority = dp.Priority;
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[playerIndex].Priority = currentPriority - 1;
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[playerIndex - 1].Priority = currentPriority;
                           
                    // The priorities were changed on the current list above; the deep copy carries
                    // them, is sorted, and replaces the bound group.
                    GlobalBidGroup newGBG = CurrentGlobalBidGroup.DeepCopy();
                    newGBG.SortPlayersByPriority();

                    // Replacing the GlobalBidGroup is effectively "saving" it in memory.
                    // This triggers the OnPropertyChanged() that ObservablePropery generates.
                    // The UI, which is bound to CurrentGlobalBidGroup, is able to update accordingly.

                    CurrentGlobalBidGroup = newGBG; 
                }
            }

        }

        /// <summary>
        /// Moves a drop player one place down by swapping priorities with the entry just below it;
        /// the last entry stays where it is.
        /// </summary>
        [RelayCommand]
        private async Task MovePlayerDown(GlobalBidGroupDropPlayer player)
        {

            if (player == null)
            {
                return;
            }

            if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                // The index of the last entry; a player at this index has nothing below to swap
                // with.
                int playerCountMax = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Count - 1;
                GlobalBidGroupDropPlayer dp = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID); 
                int playerIndex = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.IndexOf(dp);
                // Example: in a list of 3, indexes 0 and 1 can move down and index 2 cannot.
                if (playerIndex != -1 && playerIndex < playerCountMax)
                {
                    // Mirror of MovePlayerUp: this entry takes priority + 1 and the next entry
                    // takes its old priority, then the sorted copy replaces the group.
                    int currentPriority = dp.Priority;
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[playerIndex].Priority = currentPriority + 1;
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[playerIndex + 1].Priority = currentPriority;

                    GlobalBidGroup newGBG = CurrentGlobalBidGroup.DeepCopy();
                    newGBG.SortPlayersByPriority();

                    // Replacing the GlobalBidGroup is effectively "saving" it in memory.
                    // This triggers the OnPropertyChanged() that ObservablePropery generates.
                    // The UI, which is bound to CurrentGlobalBidGroup, is able to update accordingly.

                    CurrentGlobalBidGroup = newGBG; 
                }
            }

        }

        /// <summary>
        /// Removes a player from the drop list and clears that player's added mark in the pool.
        /// </summary>
        [RelayCommand]
        private async Task RemovePlayer(GlobalBidGroupDropPlayer player)
        {

            if (player == null)
            {
                return;
            }

            if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                GlobalBidGroup newGBG = CurrentGlobalBidGroup.DeepCopy();
                    
                // Removes every entry with that PlayerID, in the copy only.
                newGBG.GlobalBidGroupDropPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
                
                // The remaining priorities are not renumbered, so removing priority 2 from 1, 2, 3
                // leaves 1 and 3; AddDropPlayer's max + 1 still puts new players after them.
                newGBG.SortPlayersByPriority();

                // Replacing the GlobalBidGroup is effectively "saving" it in memory.
                // This triggers the OnPropertyChanged() that ObservablePropery generates.
                // The UI, which is bound to CurrentGlobalBidGroup, is able to update accordingly.

                CurrentGlobalBidGroup = newGBG; 

                // update the rostered player so it no longer shows as added
                var fakePlayer = RosteredPlayersVM.RosteredPlayers.Find(rp => rp.PlayerID == player.PlayerID);
                // The player may not be in the current pool, for example after a filter change, so
                // the mark is cleared only when found.
                if (fakePlayer != null)
                {
                    fakePlayer.AddedToGlobalBidGroup = false;
                }
            }
        }

        /// <summary>
        /// Leaves the flow without saving the drop list.
        /// </summary>
        [RelayCommand]
        private async Task ReturnToBidGroupsLanding()
        {
            // The leading "//" makes this an absolute Shell route, so the navigation stack is
            // rebuilt along this path instead of pushing onto it.
            string uri = "//MyTeamsPage/setlineuppage/bidgroupslandingpage";
            await Shell.Current.GoToAsync(uri);
        }


        /// <summary>
        /// Saves the group before leaving; if the save throws, the exception leaves the command and
        /// no navigation happens.
        /// </summary>
        [RelayCommand]
        async Task GoToNextStep()
        {
            GlobalBidGroupInputModel inputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, CurrentGlobalBidGroup);

            // The local copy reaches the server only here and in GoToPreviousStep; the edit
            // commands change it in memory alone.
            await calmedorWebService.SaveGlobalBidGroupPlayers(inputModel);

            // The purpose decides the next page: AddPlayer groups go on to review, and any other
            // purpose continues to the requested-players page.
            if (CurrentGlobalBidGroup.PrimaryPurposeCode == GlobalBidGroupPrimaryPurposeCode.AddPlayer)
            {
                SiteSettings.CurrentGlobalBidGroup = CurrentGlobalBidGroup;  // set session
                await Shell.Current.GoToAsync("globalbidgroupreviewpage");
            }
            else
            {
                SiteSettings.CurrentGlobalBidGroup = CurrentGlobalBidGroup;  // set session
                await Shell.Current.GoToAsync("globalbidgroupaddrequestedplayerspage");
            }
        }

        /// <summary>
        /// Acts only for AddPlayer groups, the same case in which Appearing shows the Previous
        /// button; for other purposes it does nothing.
        /// </summary>
        [RelayCommand]
        async Task GoToPreviousStep()
        {
            if (CurrentGlobalBidGroup.PrimaryPurposeCode == GlobalBidGroupPrimaryPurposeCode.AddPlayer)
            {
                // Saves before going back so the drop list is kept when the earlier step loads the
                // group from SiteSettings.
                GlobalBidGroupInputModel inputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, CurrentGlobalBidGroup);

                await calmedorWebService.SaveGlobalBidGroupPlayers(inputModel);

                SiteSettings.CurrentGlobalBidGroup = CurrentGlobalBidGroup;  // set session
                await Shell.Current.GoToAsync("globalbidgroupaddrequestedplayerspage");

            }
        }



        #endregion Commands
    }
}
