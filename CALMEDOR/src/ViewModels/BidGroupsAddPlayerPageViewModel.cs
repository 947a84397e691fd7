/*
 * Backs a page for editing a FAAB bid group, a priority-ordered list of requested players with
 * bids, and checks it before moving on to the drop-player page. On appearing it rebuilds the group
 * from the serialized string passed in navigation, adds player details and loads the team's FAAB
 * state, then fetches a page of free agents. Every filter, search and sort change ends in
 * GetFilteredPlayerPool, which reloadLock serializes; it re-queries the web service and rebuilds
 * the bound collection. Edits replace CurrentBidGroup with a re-sorted deep copy so the dependent
 * properties refresh, and Next passes the edited group's serialized form to the next route.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using Microsoft.Maui.Graphics;
using Mopups.Services;

namespace CALMEDOR.ViewModels;

[QueryProperty("BidGroupSerialized", "BidGroupSerialized")]
[INotifyPropertyChanged]
public partial class BidGroupsAddPlayerPageViewModel : BaseViewModel
{
    #region Instance fields
    /// <summary>
    /// The team's FAAB state from the web service. Its FAABBalance is the limit that Validate
    /// checks bids against, so it stays null until AppearingAsync has loaded it.
    /// </summary>
    [ObservableProperty]
    private FAABStateForLeagueTeam fAABStateVM;

    /// <summary>
    /// Last free-agent page returned by GetFilteredPlayerPool. Its Players are the same objects
    /// placed in FilteredPlayerPoolCollection, so AddPlayer and RemovePlayer change the listed
    /// items themselves.
    /// </summary>
    [ObservableProperty]
    private FAABFreeAgentsPageForMobile availablePlayersVM;

    /// <summary>
    /// Set by ShowPlayerCard so that the next AppearingAsync, on return from the player card, skips
    /// the reload once and clears the flag.
    /// </summary>
    public bool doNotRefresh;

    /// <summary>
    /// Matched case-insensitively as a substring of each player's FullName, and also sent to the
    /// server. Empty means no name filter.
    /// </summary>
    [ObservableProperty]
    private string playerSearchText = string.Empty;

    /// <summary>
    /// Working list for the position toggles. Each FilterBy command mutates it and assigns it to
    /// PlayerPositionFilterList, so after the first assignment both refer to the same instance.
    /// </summary>
    private List<string> tempPlayerPositionFilterList = new();

    /// <summary>
    /// Players from the latest page that passed the local filters. It is rebuilt from scratch on
    /// every reload.
    /// </summary>
    private List<FAABFreeAgent> filteredPlayerPool;

    /// <summary>
    /// Lets only one GetFilteredPlayerPool run at a time. Property setters start reloads on
    /// thread-pool tasks, so without it overlapping reloads could assign AvailablePlayersVM and the
    /// filtered collection in mixed order.
    /// </summary>
    private readonly SemaphoreSlim reloadLock = new(1, 1);

    /// <summary>
    /// Column sent to the server for sorting. It starts on avgfp in descending order, the same
    /// direction SortByColumn picks when switching to that column.
    /// </summary>
    private string sortColumn = "avgfp";

    /// <summary>
    /// Holds either asc or desc, and SortByColumn toggles it.
    /// </summary>
    private string sortOrder = "desc";

    readonly IFFPCWebService calmedorWebService;

    /// <summary>
    /// True while the search panel is open. FilterBySearch flips it after applying the matching
    /// styles.
    /// </summary>
    [ObservableProperty]
    bool showSearchPanel = false;

    /// <summary>
    /// 0 while the search panel is closed and 50 while it is open.
    /// </summary>
    [ObservableProperty]
    int searchPanelHeight;

    /// <summary>
    /// Computed from the filtered row count in GetFilteredPlayerPool.
    /// </summary>
    [ObservableProperty]
    int playersListHeight;

    /// <summary>
    /// This frame style and the ones below are switched between the plain and Active resource keys
    /// by the filter commands to highlight which filters are on. Initially only the All Positions
    /// pair is active.
    /// </summary>
    [ObservableProperty]
    Style searchFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);

    [ObservableProperty]
    Style searchIconStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["VisibleButton"]);

    [ObservableProperty]
    Style searchIconWhiteStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["InvisibleButton"]);

    [ObservableProperty]
    Style allPositionsFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"]);

    [ObservableProperty]
    Style qBFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);

    [ObservableProperty]
    Style rBFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);

    [ObservableProperty]
    Style wRFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);

    [ObservableProperty]
    Style tEFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);

    [ObservableProperty]
    Style flexFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);

    [ObservableProperty]
    Style pKFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);

    [ObservableProperty]
    Style dFFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);

    [ObservableProperty]
    Style wLFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);

    [ObservableProperty]
    Style rookiesOnlyFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);

    [ObservableProperty]
    Style allPositionsLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"]);

    [ObservableProperty]
    Style qBLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);

    [ObservableProperty]
    Style rBLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);

    [ObservableProperty]
    Style wRLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);

    [ObservableProperty]
    Style tELabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);

    [ObservableProperty]
    Style flexLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);

    [ObservableProperty]
    Style pKLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);

    [ObservableProperty]
    Style dFLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);

    [ObservableProperty]
    Style wLLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);

    [ObservableProperty]
    Style rookiesOnlyLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);

    /// <summary>
    /// Team filter whose NFLTeamCode is sent with each reload. AppearingAsync sets it to the
    /// synthetic all entry.
    /// </summary>
    [ObservableProperty]
    NFLTeam selectedNFLTeamFilter;

    /// <summary>
    /// Teams from the web service plus an extra entry at index 0 with code all. Used to resolve the
    /// popup's choice.
    /// </summary>
    List<NFLTeam> NFLTeams;

    /// <summary>
    /// Bound list. Each reload replaces it with a new collection instead of editing it in place.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<FAABFreeAgent> filteredPlayerPoolCollection = new();

    #endregion

    #region Instance properties

    /// <summary>
    /// Single-position filter. GetFilteredPlayerPool applies it locally and also sends it to the
    /// server; the value all disables it. Setting it starts a background reload.
    /// </summary>
    public string PlayerPositionFilter
    {
        get => playerPositionFilter;
        set
        {
            SetProperty(ref playerPositionFilter, value);
            // Fire-and-forget reload on a thread-pool task. It runs whether or not SetProperty
            // reports a change, and reloadLock queues it behind any reload already running.
            _ = Task.Run(async () =>
            {
                await GetFilteredPlayerPool();
            });
        }
    }

    string playerPositionFilter = "all";

    /// <summary>
    /// Multi-position filter built by the FilterBy commands. It is only sent to the server;
    /// GetFilteredPlayerPool does not apply it locally. FilterByAllPositions sets it to an empty
    /// list.
    /// </summary>
    public List<string> PlayerPositionFilterList
    {
        get => playerPositionFilterList;
        set
        {
            SetProperty(ref playerPositionFilterList, value);
            // The reload does not depend on SetProperty's result, so it also runs when a FilterBy
            // command reassigns the same list instance.
            _ = Task.Run(async () =>
            {
                await GetFilteredPlayerPool();
            });
        }
    }

    /// <summary>
    /// Starts as a separate empty list; the first FilterBy command replaces it with
    /// tempPlayerPositionFilterList.
    /// </summary>
    List<string> playerPositionFilterList = new();

    /// <summary>
    /// The group being edited. Edits assign a new deep copy instead of mutating it, so the
    /// generated setter sees a different instance and also raises change notifications for the four
    /// derived properties below.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(PrimaryPlayer))]
    [NotifyPropertyChangedFor(nameof(ContingencyPlayers))]
    [NotifyPropertyChangedFor(nameof(PrimaryPlayerSet))]
    [NotifyPropertyChangedFor(nameof(ContingencyPlayersSet))]
    BidGroup currentBidGroup;

    /// <summary>
    /// The first entry after priority sorting. When the group is null or empty it returns a new
    /// placeholder, so bindings never receive null.
    /// </summary>
    public BidGroupRequestedPlayer PrimaryPlayer
    {
        get
        {
            if (CurrentBidGroup != null && CurrentBidGroup.BidGroupRequestedPlayers.Count > 0)
            {
                return CurrentBidGroup.BidGroupRequestedPlayers[0];
            }
            return new BidGroupRequestedPlayer();
        }
    }

    /// <summary>
    /// Every entry after the first, as a new list on each call; with four players it returns
    /// entries 1 to 3. It is empty when there are fewer than two players.
    /// </summary>
    public List<BidGroupRequestedPlayer> ContingencyPlayers
    {
        get
        {
            if (CurrentBidGroup != null && CurrentBidGroup.BidGroupRequestedPlayers.Count > 1)
            {
                var rangeCount = CurrentBidGroup.BidGroupRequestedPlayers.Count - 1;
                return CurrentBidGroup.BidGroupRequestedPlayers.GetRange(1, rangeCount);
            }
            return new List<BidGroupRequestedPlayer>();
        }
    }

    /// <summary>
    /// True exactly when PrimaryPlayer returns a real entry rather than the placeholder.
    /// </summary>
    public bool PrimaryPlayerSet
    {
        get
        {
            return CurrentBidGroup != null && CurrentBidGroup.BidGroupRequestedPlayers.Count > 0;
        }
    }

    /// <summary>
    /// True exactly when ContingencyPlayers is non-empty.
    /// </summary>
    public bool ContingencyPlayersSet
    {
        get
        {
            return CurrentBidGroup != null && CurrentBidGroup.BidGroupRequestedPlayers.Count > 1;
        }
    }

    /// <summary>
    /// Restricts the list to players whose Rookie flag is set. It reloads only on an actual change
    /// and raises no property-changed event itself.
    /// </summary>
    public bool RookiesOnly
    {
        get => rookiesOnly;
        set
        {
            if (rookiesOnly != value)
            {
                rookiesOnly = value;

                _ = Task.Run(async () =>
                {
                    await GetFilteredPlayerPool();
                });
            }
        }
    }

    bool rookiesOnly;

    /// <summary>
    /// Filled by Shell from the BidGroupSerialized query parameter. AppearingAsync parses it, and
    /// edits on this page never update it.
    /// </summary>
    public string BidGroupSerialized { get; set; } = string.Empty;

    #endregion

    #region Instance methods

    /// <summary>
    /// The injected web service is reused for every request and is also handed to the team-selector
    /// popup.
    /// </summary>
    public BidGroupsAddPlayerPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    /// <summary>
    /// The order matters. Teams come first so SelectedNFLTeamFilter is set before the reload reads
    /// it. The bid group is assigned before the reload walks its players. FAABStateVM must be
    /// loaded before Next can validate. A failed call shows a message and returns to the previous
    /// page.
    /// </summary>
    [RelayCommand]
    async Task AppearingAsync()
    {
        try
        {
            // One-shot skip that keeps the in-memory edits when returning from the player card. A
            // reload would rebuild the group from BidGroupSerialized, which this page never
            // updates.
            if (doNotRefresh)
            {
                doNotRefresh = false;
                return;
            }

            var nflTeams = await calmedorWebService.GetNFLTeams();
            NFLTeams = nflTeams.ToList();
            // Synthetic first entry whose code all means no team filter.
            var allNFLTeams = new NFLTeam("all", "All NFL Teams");
            NFLTeams.Insert(0, allNFLTeams);
            SelectedNFLTeamFilter = NFLTeams[0];

            // Sorted before the details request, so entries are in priority order from the start.
            var bg = new BidGroup(BidGroupSerialized);
            bg.SortPlayersByPriority();
            var bgi = new FAABBidGroupInputModel(SiteSettings.LTUID, SiteSettings.SessionID, bg);
            var fad = await calmedorWebService.GetBidGroupPlayerDetails(bgi);

            // Copies details onto each requested player whose PlayerID appears in the response.
            // Players without a match keep whatever the serialized group carried.
            foreach (var rp in bg.BidGroupRequestedPlayers)
            {
                var fadp = fad.ToList().Find(x => x.PlayerID == rp.PlayerID);
                if (fadp != null)
                {
                    rp.FillPlayerDetails(fadp);
                }
            }

            CurrentBidGroup = bg;

            FAABStateVM = await calmedorWebService.GetFAABStateForLeagueTeam(new FAABStateInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

            await GetFilteredPlayerPool();
        }
        catch (Exception)
        {
            // Any exception from parsing or from the web calls above shows a short toast and
            // navigates back, so the page is never left half loaded.
            await Toast.Make("Unable to load bid group data. Please try again.", CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show();
            await Back();
        }
    }

    [RelayCommand]
    async Task Back()
    {
        // The route .. pops one level off the Shell navigation stack.
        await Shell.Current.GoToAsync("..");
    }

    /// <summary>
    /// Requests page 1 of free agents with all current filters and the sort, refreshes details for
    /// requested players found on that page, then filters locally and marks each row as in or out
    /// of the group. It depends on SelectedNFLTeamFilter and CurrentBidGroup, which AppearingAsync
    /// sets.
    /// </summary>
    private async Task GetFilteredPlayerPool()
    {
        // The finally block releases the lock even if a request fails, so later reloads are not
        // blocked. Exceptions still reach the caller; for reloads started by setters they stay
        // inside the discarded task.
        await reloadLock.WaitAsync();
        try
        {
        var faaPageInputModel = new FAABFAPageInputModel(
            SiteSettings.SessionID,
            SiteSettings.LTUID,
            PlayerPositionFilter,
                        PlayerPositionFilterList,
            SelectedNFLTeamFilter.NFLTeamCode,
            PlayerSearchText,
            sortColumn,
            this.sortOrder,
            1,
            0);

        // Replaces the stored page. AddPlayer and RemovePlayer look players up in it.
        AvailablePlayersVM = await calmedorWebService.GetFreeAgentsPage(faaPageInputModel);

        // Requested players not on this page keep their earlier details.
        foreach (var rp in CurrentBidGroup.BidGroupRequestedPlayers)
        {
            var fap = AvailablePlayersVM.Players.Find(x => x.PlayerID == rp.PlayerID);
            if (fap != null)
            {
                rp.FillPlayerDetails(fap);
            }
        }

        filteredPlayerPool = new();

        foreach (var fa in this.AvailablePlayersVM.Players)
        {
            // A player must pass all three checks in turn: name substring, rookie flag, single
            // position. For example, search text ALL matches FullName Ballard because both sides
            // are lowercased.
            if (string.IsNullOrEmpty(this.PlayerSearchText) ||
                fa.FullName.ToLower().IndexOf(this.PlayerSearchText.ToLower()) != -1)
            {
                if (!this.RookiesOnly || fa.Rookie)
                {
                    // The player's position is lowercased but the filter is compared as stored, so
                    // the filter matches only if it is already lowercase.
                    if (this.playerPositionFilter.Equals("all") ||
                        fa.Position.ToLower().Equals(this.playerPositionFilter))
                    {
                        // The label reflects current membership: Remove for players in the group,
                        // Add otherwise. Both cases use the same button style.
                        if (CurrentBidGroup.BidGroupRequestedPlayers.Any(p => p.PlayerID == fa.PlayerID))
                        {
                            fa.AddedToBidGroup = true;
                            fa.AddButtonLabel = "Remove";
                            fa.AddButtonStyle = Microsoft.Maui.Controls.Application.Current.Resources["SetLineupMoveButton"] as Style;
                        }
                        else
                        {
                            fa.AddedToBidGroup = false;
                            fa.AddButtonLabel = "Add";
                            fa.AddButtonStyle = Microsoft.Maui.Controls.Application.Current.Resources["SetLineupMoveButton"] as Style;
                        }

                        filteredPlayerPool.Add(fa);
                    }
                }
            }
        }

        // 43 per row plus 100: 10 rows give 530 and an empty list gives 100.
        PlayersListHeight = this.filteredPlayerPool.Count * 43 + 100;

        FilteredPlayerPoolCollection = new ObservableCollection<FAABFreeAgent>(filteredPlayerPool);
        }
        finally
        {
            reloadLock.Release();
        }
    }

    /// <summary>
    /// Toggles the search panel. Closing clears the text, reloads the list without a name filter
    /// and asks the view through the messenger to hide the keyboard. Opening only shows the panel
    /// and highlights the search icon.
    /// </summary>
    [RelayCommand]
    async void FilterBySearch()
    {
        if (ShowSearchPanel)
        {
            SearchPanelHeight = 0;
            SearchFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
            SearchIconStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["VisibleButton"]);
            SearchIconWhiteStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["InvisibleButton"]);
            PlayerSearchText = string.Empty;
            await GetFilteredPlayerPool();
            _ = WeakReferenceMessenger.Default.Send("HideKeyboardForSearch");
        }
        else
        {
            SearchPanelHeight = 50;
            SearchFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"]);
            SearchIconStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["InvisibleButton"]);
            SearchIconWhiteStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["VisibleButton"]);
        }

        // Flipped last, so the branch above is chosen by the state before the tap.
        ShowSearchPanel = !ShowSearchPanel;
    }

    /// <summary>
    /// Runs the search for the current text, then asks the view to hide the keyboard.
    /// </summary>
    [RelayCommand]
    async Task SearchPlayers()
    {
        await GetFilteredPlayerPool();
        _ = WeakReferenceMessenger.Default.Send("HideKeyboardForSearch");
    }

    /// <summary>
    /// Reloads only when the text becomes empty or whitespace, which restores the list when the box
    /// is cleared. Ordinary typing sends no request.
    /// </summary>
    [RelayCommand]
    async Task SearchPlayersTextChanged()
    {
        if (PlayerSearchText.Trim() == string.Empty)
        {
            await GetFilteredPlayerPool();
            _ = WeakReferenceMessenger.Default.Send("HideKeyboardForSearch");
        }
    }

    /// <summary>
    /// Empties the position list, which GetFilteredPlayerPool then sends empty, and resets every
    /// position style so only All Positions is highlighted. The single PlayerPositionFilter and the
    /// rookie filter are left as they are.
    /// </summary>
    [RelayCommand]
    void FilterByAllPositions()
    {
        // Clearing the shared list and reassigning it starts the reload.
        tempPlayerPositionFilterList.Clear();
        PlayerPositionFilterList = tempPlayerPositionFilterList;
        AllPositionsFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"]);
        QBFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
        RBFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
        WRFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
        TEFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
        FlexFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
        PKFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
        DFFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
        WLFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
        AllPositionsLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"]);
        QBLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
        RBLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
        WRLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
        TELabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
        FlexLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
        PKLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
        DFLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
        WLLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
    }

    /// <summary>
    /// Toggles qb in the position list. Adding a position turns off the All Positions highlight.
    /// Removing the last one falls back to FilterByAllPositions.
    /// </summary>
    [RelayCommand]
    void FilterByQB()
    {
        if (PlayerPositionFilterList.Contains("qb"))
        {
            tempPlayerPositionFilterList.Remove("qb");
            PlayerPositionFilterList = tempPlayerPositionFilterList;

            // Count reads the list just edited. When it reaches 0, FilterByAllPositions reassigns
            // the list and starts a second reload, which reloadLock queues behind the first.
            if (PlayerPositionFilterList.Count == 0)
            {
                FilterByAllPositions();
            }
            else
            {
                QBFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
                QBLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            }
        }
        else
        {
            tempPlayerPositionFilterList.Add("qb");
            PlayerPositionFilterList = tempPlayerPositionFilterList;
            AllPositionsFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            QBFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"]);
            QBLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"]);
        }
    }

    /// <summary>
    /// Same toggle as FilterByQB, for rb.
    /// </summary>
    [RelayCommand]
    void FilterByRB()
    {
        if (PlayerPositionFilterList.Contains("rb"))
        {
            tempPlayerPositionFilterList.Remove("rb");
            PlayerPositionFilterList = tempPlayerPositionFilterList;

            if (PlayerPositionFilterList.Count == 0)
            {
                FilterByAllPositions();
            }
            else
            {
                RBFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
                RBLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            }
        }
        else
        {
            tempPlayerPositionFilterList.Add("rb");
            PlayerPositionFilterList = tempPlayerPositionFilterList;
            AllPositionsFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            RBFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"]);
            RBLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"]);
        }
    }

    /// <summary>
    /// Same toggle as FilterByQB, for wr.
    /// </summary>
    [RelayCommand]
    void FilterByWR()
    {
        if (PlayerPositionFilterList.Contains("wr"))
        {
            tempPlayerPositionFilterList.Remove("wr");
            PlayerPositionFilterList = tempPlayerPositionFilterList;

            if (PlayerPositionFilterList.Count == 0)
            {
                FilterByAllPositions();
            }
            else
            {
                WRFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
                WRLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            }
        }
        else
        {
            tempPlayerPositionFilterList.Add("wr");
            PlayerPositionFilterList = tempPlayerPositionFilterList;
            AllPositionsFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            WRFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"]);
            WRLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"]);
        }
    }

    /// <summary>
    /// Same toggle as FilterByQB, for te.
    /// </summary>
    [RelayCommand]
    void FilterByTE()
    {
        if (PlayerPositionFilterList.Contains("te"))
        {
            tempPlayerPositionFilterList.Remove("te");
            PlayerPositionFilterList = tempPlayerPositionFilterList;

            if (PlayerPositionFilterList.Count == 0)
            {
                FilterByAllPositions();
            }
            else
            {
                TEFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
                TELabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            }
        }
        else
        {
            tempPlayerPositionFilterList.Add("te");
            PlayerPositionFilterList = tempPlayerPositionFilterList;
            AllPositionsFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            TEFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"]);
            TELabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"]);
        }
    }

    /// <summary>
    /// Same toggle as FilterByQB, for pk.
    /// </summary>
    [RelayCommand]
    void FilterByPK()
    {
        if (PlayerPositionFilterList.Contains("pk"))
        {
            tempPlayerPositionFilterList.Remove("pk");
            PlayerPositionFilterList = tempPlayerPositionFilterList;

            if (PlayerPositionFilterList.Count == 0)
            {
                FilterByAllPositions();
            }
            else
            {
                PKFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
                PKLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            }
        }
        else
        {
            tempPlayerPositionFilterList.Add("pk");
            PlayerPositionFilterList = tempPlayerPositionFilterList;
            AllPositionsFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            PKFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"]);
            PKLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"]);
        }
    }

    /// <summary>
    /// Same toggle as FilterByQB, for df.
    /// </summary>
    [RelayCommand]
    void FilterByDF()
    {
        if (PlayerPositionFilterList.Contains("df"))
        {
            tempPlayerPositionFilterList.Remove("df");
            PlayerPositionFilterList = tempPlayerPositionFilterList;

            if (PlayerPositionFilterList.Count == 0)
            {
                FilterByAllPositions();
            }
            else
            {
                DFFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
                DFLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            }
        }
        else
        {
            tempPlayerPositionFilterList.Add("df");
            PlayerPositionFilterList = tempPlayerPositionFilterList;
            AllPositionsFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            DFFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"]);
            DFLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"]);
        }
    }

    /// <summary>
    /// Same toggle as FilterByQB, for wl.
    /// </summary>
    [RelayCommand]
    void FilterByWL()
    {
        if (PlayerPositionFilterList.Contains("wl"))
        {
            tempPlayerPositionFilterList.Remove("wl");
            PlayerPositionFilterList = tempPlayerPositionFilterList;

            if (PlayerPositionFilterList.Count == 0)
            {
                FilterByAllPositions();
            }
            else
            {
                WLFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
                WLLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            }
        }
        else
        {
            tempPlayerPositionFilterList.Add("wl");
            PlayerPositionFilterList = tempPlayerPositionFilterList;
            AllPositionsFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilter"]);
            AllPositionsLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPos"]);
            WLFrameStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterActive"]);
            WLLabelStyle = (Style)(Microsoft.Maui.Controls.Application.Current.Resources["DraftRoomPosFilterPosActive"]);
        }
    }

    /// <summary>
    /// Chooses the server sort. A new column starts descending for percentageowned, avgfp and
    /// projfp and ascending for any other; tapping the current column flips the order. For example,
    /// from avgfp desc, tapping AvgFP gives asc, ProjFP gives projfp desc, and Name gives name asc.
    /// </summary>
    [RelayCommand]
    async Task SortByColumn(string newSortColumn)
    {
        var midSortOrder = "asc";

        // Lowercased so it compares with sortColumn whatever case the view passes.
        newSortColumn = newSortColumn.ToLower();

        switch (newSortColumn)
        {
            case "percentageowned":
                {
                    midSortOrder = "desc";
                }
                break;
            case "avgfp":
                {
                    midSortOrder = "desc";
                }
                break;
            case "projfp":
                {
                    midSortOrder = "desc";
                }
                break;
            default:
                {
                    break;
                }
        }

        // For the same column midSortOrder is ignored and the current order is flipped.
        if (newSortColumn == this.sortColumn)
        {
            if (this.sortOrder == "asc")
            {
                this.sortOrder = "desc";
            }
            else
            {
                this.sortOrder = "asc";
            }
        }
        else
        {
            this.sortOrder = midSortOrder;
        }

        this.sortColumn = newSortColumn;

        await GetFilteredPlayerPool();
    }

    /// <summary>
    /// Shows the team selector popup and waits for the code it returns on close. If the code
    /// matches no team, the filter and the list stay unchanged.
    /// </summary>
    [RelayCommand]
    async Task ShowNFLTeamsModal()
    {
        var nflTeamSelectorPopup = new NFLTeamSelectorPopupViewModel(calmedorWebService);
        var modalPage = new NFLTeamSelectorPopup(nflTeamSelectorPopup);
        await MopupService.Instance.PushAsync(modalPage, true);
        var selectedNFLTeamCode = await modalPage.PopupClosedTask;
        // Only the stored codes are trimmed, not the returned one, so the match requires the
        // popup's exact code.
        var selectedNFLTeam = this.NFLTeams.Find(x => x.NFLTeamCode.Trim().Equals(selectedNFLTeamCode));
        if (selectedNFLTeam != null)
        {
            SelectedNFLTeamFilter = selectedNFLTeam;
            await GetFilteredPlayerPool();
        }
    }

    /// <summary>
    /// Maps the result code of Validate against the FAAB balance. 1 allows navigation; 2 to 4 show
    /// specific messages; any other value shows the code in a generic message. Every result other
    /// than 1 returns false.
    /// </summary>
    private bool AllowTransitionToDropPlayersPage()
    {
        var messageStatus = this.CurrentBidGroup.Validate(this.FAABStateVM.FAABBalance);

        var message = string.Empty;
        switch (messageStatus)
        {
            case 1:
                {
                    return true;
                }
            case 2:
                {
                    message = $"Bid group must have at least one requested player.";
                    var token2 = new CancellationTokenSource().Token;
                    // Each toast gets a token from a new source that is never cancelled. The toast
                    // is not awaited, so validation returns at once.
                    _ = Toast.Make(message, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(token2);
                }
                break;
            case 3:
                {
                    message = $"Bid amount must be between 1 and your FAAB balance.";
                    var token3 = new CancellationTokenSource().Token;
                    _ = Toast.Make(message, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(token3);
                }
                break;
            case 4:
                {
                    message = $"Primary player must have highest bid.";
                    var token4 = new CancellationTokenSource().Token;
                    _ = Toast.Make(message, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(token4);
                }
                break;
            default:
                {
                    message = $"Unknown bid group validation error. Please contact support. Result Code: {messageStatus}";
                    var token5 = new CancellationTokenSource().Token;
                    _ = Toast.Make(message, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(token5);
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Opens the player card route for the tapped free agent, passing the league and player IDs.
    /// Null taps are ignored.
    /// </summary>
    [RelayCommand]
    async Task ShowPlayerCard(FAABFreeAgent playerSelected)
    {
        if (playerSelected == null)
        {
            return;
        }

        // Set before navigating so the return skips the reload; AppearingAsync consumes it.
        this.doNotRefresh = true;

        await Shell.Current.GoToAsync($"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}");
    }

    /// <summary>
    /// Duplicates are ignored. The new player gets priority one above the highest in use, so with
    /// priorities 1 and 2 it gets 3. It is marked first only when the group was empty.
    /// </summary>
    [RelayCommand]
    async Task AddPlayer(FAABFreeAgent player)
    {
        if (player == null)
        {
            return;
        }

        // Only players on the currently loaded page can be added. The lookup also finds the page
        // object whose AddedToBidGroup is set below.
        var fa = AvailablePlayersVM.Players.Find(fa => fa.PlayerID == player.PlayerID);
        if (fa == null)
        {
            return;
        }

        if (!CurrentBidGroup.BidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
        {
            var isFirstPlayer = CurrentBidGroup.BidGroupRequestedPlayers.Count == 0;
            var playerPriority = CurrentBidGroup.BidGroupRequestedPlayers.Count == 0 ? 1 : CurrentBidGroup.BidGroupRequestedPlayers.Max(p => p.Priority) + 1;
            var bgrp = new BidGroupRequestedPlayer(player, isFirstPlayer, playerPriority);
            var bg = CurrentBidGroup.DeepCopy();
            bg.BidGroupRequestedPlayers.Add(bgrp);
            bg.SortPlayersByPriority();
            // Assigning the copy is what refreshes the bound group and its derived properties.
            CurrentBidGroup = bg;
            // Only the flag changes here; the Add/Remove label is updated on the next reload.
            fa.AddedToBidGroup = true;
        }
    }

    /// <summary>
    /// Swaps priority with the entry above, then re-sorts. With priorities 1, 2, 3 and the third
    /// moved up, it takes 2 and the second takes 3, giving order first, third, second. The first
    /// entry cannot move up, and unknown players are ignored.
    /// </summary>
    [RelayCommand]
    async Task MovePlayerUp(BidGroupRequestedPlayer player)
    {
        if (player == null)
        {
            return;
        }

        if (CurrentBidGroup.BidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
        {
            var bgrp = CurrentBidGroup.BidGroupRequestedPlayers.Find(p => p.PlayerID == player.PlayerID);
            var playerIndex = CurrentBidGroup.BidGroupRequestedPlayers.IndexOf(bgrp);
            if (playerIndex > 0)
            {
                var priority = bgrp.Priority;
                // Priorities change on the current entries before the deep copy, so the copy
                // carries them. The swap expects the entry above to hold priority minus one, as in
                // a consecutively numbered sorted list.
                CurrentBidGroup.BidGroupRequestedPlayers[playerIndex].Priority = priority - 1;
                CurrentBidGroup.BidGroupRequestedPlayers[playerIndex - 1].Priority = priority;
                var bg = CurrentBidGroup.DeepCopy();
                bg.SortPlayersByPriority();
                CurrentBidGroup = bg;
            }
        }
    }

    /// <summary>
    /// Mirror of MovePlayerUp that swaps with the entry below. The last entry and unknown players
    /// are left alone.
    /// </summary>
    [RelayCommand]
    async Task MovePlayerDown(BidGroupRequestedPlayer player)
    {
        if (player == null)
        {
            return;
        }

        if (CurrentBidGroup.BidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
        {
            var lastIndex = CurrentBidGroup.BidGroupRequestedPlayers.Count - 1;
            var bgrp = CurrentBidGroup.BidGroupRequestedPlayers.Find(p => p.PlayerID == player.PlayerID);
            var playerIndex = CurrentBidGroup.BidGroupRequestedPlayers.IndexOf(bgrp);
            // lastIndex is 2 for three players, so only indices 0 and 1 can move down.
            if (playerIndex != -1 && playerIndex < lastIndex)
            {
                var priority = bgrp.Priority;
                CurrentBidGroup.BidGroupRequestedPlayers[playerIndex].Priority = priority + 1;
                CurrentBidGroup.BidGroupRequestedPlayers[playerIndex + 1].Priority = priority;
                var bg = CurrentBidGroup.DeepCopy();
                bg.SortPlayersByPriority();
                CurrentBidGroup = bg;
            }
        }
    }

    /// <summary>
    /// Only players present in the current free-agent page can be removed. The remaining players
    /// are re-sorted and renumbered from 1 by SortPlayersByPriority.
    /// </summary>
    [RelayCommand]
    async Task RemovePlayer(BidGroupRequestedPlayer player)
    {
        if (player == null)
        {
            return;
        }

        var fa = AvailablePlayersVM.Players.Find(fa => fa.PlayerID == player.PlayerID);
        if (fa == null)
        {
            return;
        }

        if (CurrentBidGroup.BidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
        {
            var bg = CurrentBidGroup.DeepCopy();
            // RemoveAll drops every entry with that PlayerID. If the primary player is removed,
            // the next entry becomes PrimaryPlayer after sorting.
            bg.BidGroupRequestedPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
            bg.SortPlayersByPriority();
            CurrentBidGroup = bg;
            // As in AddPlayer, only the page object's flag changes until the next reload.
            fa.AddedToBidGroup = false;
        }
    }

    /// <summary>
    /// Proceeds only when validation passes. The route carries the edited group's serialized form,
    /// so the drop page starts from these edits and not from the original string.
    /// </summary>
    [RelayCommand]
    async Task Next()
    {
        if (AllowTransitionToDropPlayersPage())
        {
            var route = "bidgroupsdropplayerpage";

            var param = $"BidGroupSerialized={this.CurrentBidGroup.BidGroupSerialized}";

            route += "?" + param;

            await Shell.Current.GoToAsync(route);
        }

    }

    #endregion

}
