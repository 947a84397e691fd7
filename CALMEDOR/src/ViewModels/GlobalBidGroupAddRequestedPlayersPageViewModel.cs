/*
 * Runs the step of a global bid group where the user picks the requested players. It shows a
 * free-agent pool that can be filtered and sorted, and for each of the user's leagues it shows
 * whether a chosen player can be bid on there. Appearing loads NFL teams and the group's create
 * data from the web service. GetFilteredPlayerPool then rebuilds the player list from the
 * position, team, search and sort values, and UpdateUsersTeams rebuilds the league groups from the
 * availability that ShowPlayerAvailability loads for TargetPlayer. Each add, move or remove ends
 * by assigning a deep copy back to CurrentGlobalBidGroup, and the step buttons validate, save and
 * pass the group on through SiteSettings.
 */
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Maui.Controls.Internals;
using CALMEDOR.Communications;
using Mopups.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CALMEDOR.Pages;

namespace CALMEDOR.ViewModels;

[ObservableObject]
public partial class GlobalBidGroupAddRequestedPlayersPageViewModel : BaseViewModel
{
    /// <summary>
    /// Web service injected through the constructor; every load, availability lookup and save on
    /// this page goes through it.
    /// </summary>
    private readonly IFFPCWebService _calmedorWebService;


    #region Properties
    /// <summary>
    /// Set true when a full load starts in Appearing, and cleared when that load ends or fails.
    /// </summary>
    [ObservableProperty]
    private bool _isBusy;

    /// <summary>
    /// Shown together with IsBusy during a full load; every exit path of Appearing clears it,
    /// including the catch.
    /// </summary>
    [ObservableProperty]
    private bool _busyGridIsVisible;

    /// <summary>
    /// ShowPlayerCard sets this before it leaves the page. The next Appearing sees it, clears it
    /// and skips the reload once, so returning keeps the filters and the group edits made so far.
    /// </summary>
    [ObservableProperty]
    private bool _doNotRefresh;



    [ObservableProperty]
    private bool _biddingEnabled;

    /// <summary>
    /// True only when the server reports that system bidding is closed; BiddingDisabledMessage then
    /// holds the server's status text.
    /// </summary>
    [ObservableProperty]
    private bool _biddingDisabled;

    /// <summary>
    /// This flag and ShowYourLeagues are always set as a pair, so at most one of the two panels is
    /// visible.
    /// </summary>
    [ObservableProperty]
    private bool _showAvailablePlayers;

    [ObservableProperty]
    private bool _showYourLeagues;

    /// <summary>
    /// Passed to GetUsersTeamsByLeagueTypeGroup to choose how the teams are ordered inside each
    /// league group.
    /// </summary>
    [ObservableProperty]
    private bool _orderTeamsByUsersSortOrder;


    /// <summary>
    /// True only for purpose code 2. GoToPreviousStep also does nothing for purpose code 1.
    /// </summary>
    [ObservableProperty]
    private bool _showPreviousButton;

    [ObservableProperty]
    private bool _showNextButton;
    #endregion



    /// <summary>
    /// "1" when the group's purpose code is 1, otherwise "2"; set on each full load while bidding
    /// is open.
    /// </summary>
    [ObservableProperty]
    private string stepNumber;

    [ObservableProperty]
    private string biddingDisabledMessage;


    /// <summary>
    /// Starts as "ytdfp" with "desc". SortByColumn lowercases the column it receives so that the
    /// comparison against this value matches.
    /// </summary>
    [ObservableProperty]
    private string sortColumn = "ytdfp";

    [ObservableProperty]
    private string sortOrder = "desc";


    /// <summary>
    /// This style and the two icon styles below are swapped by FilterBySearch to show whether the
    /// search panel is open.
    /// </summary>
    [ObservableProperty]
    private Style searchFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

    [ObservableProperty]
    private Style searchIconStyle = Application.Current.Resources["VisibleButton"] as Style;

    [ObservableProperty]
    private Style searchIconWhiteStyle = Application.Current.Resources["InvisibleButton"] as Style;

    [ObservableProperty]
    private bool showSearchPanel;

    /// <summary>
    /// 0 while the search panel is closed and 50 while it is open.
    /// </summary>
    [ObservableProperty]
    private int searchPanelHeight;

    /// <summary>
    /// The number of the user's teams from the create data. It is copied onto every free agent so
    /// each row can show it.
    /// </summary>
    [ObservableProperty]
    private int numUsersLeagues;

    /// <summary>
    /// 44 per listed player, so 12 players give 528.
    /// </summary>
    [ObservableProperty]
    private int playersListViewHeight;


    /// <summary>
    /// The All filter starts as the active style and every position starts inactive. The position
    /// commands keep exactly one frame and label style in the active state.
    /// </summary>
    [ObservableProperty]
    private Style allPositionsFrameStyle = Application.Current.Resources["DraftRoomPosFilterActive"] as Style;

    [ObservableProperty]
    private Style qBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

    [ObservableProperty]
    private Style rBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

    [ObservableProperty]
    private Style wRFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

    [ObservableProperty]
    private Style tEFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

    [ObservableProperty]
    private Style flexFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

    [ObservableProperty]
    private Style pKFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

    [ObservableProperty]
    private Style dFFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;


    [ObservableProperty]
    private Style allPositionsLabelStyle = Application.Current.Resources["DraftRoomPosFilterPosActive"] as Style;

    [ObservableProperty]
    private Style qBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;

    [ObservableProperty]
    private Style rBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;

    [ObservableProperty]
    private Style wRLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;

    [ObservableProperty]
    private Style tELabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;

    [ObservableProperty]
    private Style flexLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;

    [ObservableProperty]
    private Style pKLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;

    [ObservableProperty]
    private Style dFLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;


    [ObservableProperty]
    private string playerSearchText = string.Empty;

    /// <summary>
    /// "all" or a lowercase position code. It is sent to the server by GetFilteredPlayerPool.
    /// </summary>
    [ObservableProperty]
    private string playerPositionFilter = "all";


    /// <summary>
    /// Starts as the synthetic "all" entry that Appearing inserts at the front of NFLTeams; its
    /// NFLTeamCode is sent with every pool request.
    /// </summary>
    [ObservableProperty]
    private NFLTeam selectedNFLTeamFilter;


    /// <summary>
    /// The latest server result for the pool. AddPlayer, RemovePlayer and ShowPlayerAvailability
    /// look players up in its FreeAgents list, not in the locally filtered copy.
    /// </summary>
    [ObservableProperty]
    private FilteredFreeAgentsForCreateGlobalBidGroupVM availableFreeAgentsVM;

    /// <summary>
    /// The server's team list with the "all" entry inserted at index 0. ShowNFLTeamsModal matches
    /// the popup's returned code against it.
    /// </summary>
    private List<NFLTeam> NFLTeams;

    /// <summary>
    /// The free agents that passed the local name filter on the last rebuild; FilteredFreeAgentPool
    /// is built from it.
    /// </summary>
    private List<CreateGlobalBidGroupVM_FreeAgent> filteredAvailableFreeAgents;


    /// <summary>
    /// Holds the user's teams and the system bidding state, reloaded on each full Appearing.
    /// </summary>
    [ObservableProperty]
    private CreateGlobalBidGroupVM createGlobalBidGroupVM;

    /// <summary>
    /// Assigning a new instance raises change notifications for every derived property listed here.
    /// Changing the contained list in place does not raise them, which is why the list commands
    /// assign a copy.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(PrimaryPlayer), nameof(ContingencyPlayers), nameof(PrimaryPlayerSet), nameof(ContingencyPlayersSet), nameof(StepNavigationButtonsRowHeight), nameof(ShowStepNavigationButtons), nameof(ContingencyPlayersLabelRowHeight), nameof(ContingencyPlayersSeparatorRowHeight), nameof(ContingencyPlayersRowHeight))]
    [ObservableProperty]
    private GlobalBidGroup currentGlobalBidGroup;


    /// <summary>
    /// Set true once ShowPlayerAvailability has a player to show. From then on UpdateUsersTeams
    /// colors the leagues by that player's availability instead of using default styles.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(TargetPlayer))]
    [ObservableProperty]
    private bool targetPlayerSet;

    /// <summary>
    /// Compared against each team's FAAB balance to choose the green or red style. New players
    /// start at 1; a player already in the group keeps its BidAmount.
    /// </summary>
    [ObservableProperty]
    private int targetPlayerBidAmount = 1;


    [ObservableProperty]
    private CreateGlobalBidGroupVM_FreeAgent targetPlayer;

    /// <summary>
    /// Replaced with a new collection on each UpdateUsersTeams rather than edited in place.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<CreateGlobalBidGroupVM_LeagueTypeGroup> usersTeamsAndAvailabilityMap = new ObservableCollection<CreateGlobalBidGroupVM_LeagueTypeGroup>();
    /// <summary>
    /// Per-league availability for TargetPlayer, matched to the user's teams by LeagueID. Filled by
    /// ShowPlayerAvailability and read by UpdateUsersTeams only while TargetPlayerSet is true.
    /// </summary>
    private List<CreateGlobalBidGroupVM_UsersTeam> CurrentFreeAgentSearchLeagueAndTeamsList;



    /// <summary>
    /// Bound list of free agents, replaced as a whole on each pool rebuild.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<CreateGlobalBidGroupVM_FreeAgent> filteredFreeAgentPool = new ObservableCollection<CreateGlobalBidGroupVM_FreeAgent>();
    private bool showOnlyLeaguesWherePlayerIsAvailable;

    /// <summary>
    /// Written out by hand so that a real change triggers an availability rebuild; assigning the
    /// current value does nothing.
    /// </summary>
    public bool ShowOnlyLeaguesWherePlayerIsAvailable
    {
        get { return showOnlyLeaguesWherePlayerIsAvailable; }
        set
        {
            if (value != showOnlyLeaguesWherePlayerIsAvailable)
            {
                showOnlyLeaguesWherePlayerIsAvailable = value;
                // Setting the value runs the rebuild on the main thread and does not wait for it.
                // The leagues list may change before or after the setter returns.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        await UpdateUsersTeams();
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the rebuild is shown as an alert on the first window's
                        // page.
                        await Application.Current.Windows[0].Page.DisplayAlert("Error", ex.Message, "OK");
                    }
                });
            }
        }
    }

    #region Computed Properties

    /// <summary>
    /// 38 units tall once the group has at least one requested player, and collapsed to 0
    /// otherwise.
    /// </summary>
    public GridLength StepNavigationButtonsRowHeight
    {
        get
        {
            if (CurrentGlobalBidGroup != null && CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0)
            {
                return 38;
            }
            else
            {
                return 0;
            }
        }
    }

    public bool ShowStepNavigationButtons
    {
        get
        {
            if (CurrentGlobalBidGroup != null && CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0)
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
    /// The contingency rows appear only with two or more requested players, because index 0 is
    /// always the primary player.
    /// </summary>
    public GridLength ContingencyPlayersLabelRowHeight
    {
        get
        {
            if (CurrentGlobalBidGroup != null && CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1)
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
            if (CurrentGlobalBidGroup != null && CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1)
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
            if (CurrentGlobalBidGroup != null && CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1)
            {
                return GridLength.Auto;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Returns the entry at index 0, or a new empty player so bindings still have an object when
    /// the group is null or empty.
    /// </summary>
    public GlobalBidGroupRequestedPlayer PrimaryPlayer
    {
        get
        {
            if (CurrentGlobalBidGroup != null && CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0)
            {
                return CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[0];
            }
            else
            {
                return new GlobalBidGroupRequestedPlayer();
            }
        }
    }

    /// <summary>
    /// All requested players after the primary. With 4 players, cnt is 3 and GetRange(1, 3) returns
    /// indices 1 to 3. A new list is built on each get.
    /// </summary>
    public List<GlobalBidGroupRequestedPlayer> ContingencyPlayers
    {
        get
        {
            if (CurrentGlobalBidGroup != null && CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1)
            {
                var cnt = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count - 1;
                return CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.GetRange(1, cnt);
            }
            else
            {
                return new List<GlobalBidGroupRequestedPlayer>();
            }
        }
    }

    public bool PrimaryPlayerSet
    {
        get
        {
            return CurrentGlobalBidGroup != null && CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0;
        }
    }

    public bool ContingencyPlayersSet
    {
        get
        {
            return CurrentGlobalBidGroup != null && CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1;
        }
    }
    #endregion



    public GlobalBidGroupAddRequestedPlayersPageViewModel(IFFPCWebService calmedorWebService)
    {
        _calmedorWebService = calmedorWebService;
    }

    /// <summary>
    /// Runs when the page appears. Unless DoNotRefresh skips it once, it reloads the teams, the
    /// group and the create data, then either builds both panels or shows the closed-bidding
    /// message.
    /// </summary>
    [RelayCommand]
    async Task Appearing()
    {
        try
        {
            if (DoNotRefresh)
            {
                DoNotRefresh = false;
            }
            else
            {
                BusyGridIsVisible = true;
                IsBusy = true;


                // The "all" entry is inserted at the front and selected, so every full load resets
                // the team filter.
                var nflTeamsFromResult = await _calmedorWebService.GetNFLTeams();
                NFLTeams = nflTeamsFromResult.ToList();
                NFLTeam allNFLTeams = new NFLTeam("all", "All NFL Teams");
                NFLTeams.Insert(0, allNFLTeams);
                SelectedNFLTeamFilter = NFLTeams[0];

                // The group comes from SiteSettings, where it was stored before navigating here.
                // Edits made on this page are not written back there until a step button saves.
                CurrentGlobalBidGroup = SiteSettings.CurrentGlobalBidGroup;

                GlobalBidGroupInputModel inputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);
                CreateGlobalBidGroupVM = await _calmedorWebService.GetCreateGlobalBidGroupVM(inputModel);

                // Must be set before GetFilteredPlayerPool runs, because that method copies it
                // onto each free agent.
                NumUsersLeagues = CreateGlobalBidGroupVM.UsersTeams.Count;


                if (CreateGlobalBidGroupVM.SystemBiddingState.BiddingOpen)
                {
                    // Purpose code 1 shows step "1" with no Previous button. Code 2 shows "2" with
                    // Previous. Any other code shows "2" without Previous.
                    StepNumber = CurrentGlobalBidGroup.PrimaryPurposeCode == 1 ? "1" : "2";
                    ShowPreviousButton = CurrentGlobalBidGroup.PrimaryPurposeCode == 2;
                    ShowNextButton = true;


                    // No target player is set on a fresh load unless one was chosen earlier, so
                    // the leagues normally come out with default styles. The pool is then fetched
                    // with the current filters.
                    await UpdateUsersTeams();
                    await GetFilteredPlayerPool();

                    BiddingDisabled = false;
                    ShowAvailablePlayers = true;
                    ShowYourLeagues = false;

                    BusyGridIsVisible = false;
                }
                else
                {
                    // With bidding closed, both panels are hidden and only the server's status
                    // message is meant to show.
                    BiddingDisabledMessage = CreateGlobalBidGroupVM.SystemBiddingState.StatusMessage;
                    BiddingDisabled = true;
                    ShowAvailablePlayers = false;
                    ShowYourLeagues = false;


                    BusyGridIsVisible = false;
                }

                IsBusy = false;
            }
        }
        catch (Exception ex)
        {
            // Clears both busy flags before the alert so the page does not stay behind the busy
            // grid after a failure.
            BusyGridIsVisible = false;
            IsBusy = false;
            await Application.Current.Windows[0].Page.DisplayAlert("Error", ex.Message, "OK");
        }
    }

    [RelayCommand]
    void ShowAvailablePlayersPanel()
    {
        ShowAvailablePlayers = true;
        ShowYourLeagues = false;
    }

    [RelayCommand]
    void ShowYourLeaguesPanel()
    {
        ShowAvailablePlayers = false;
        ShowYourLeagues = true;
    }

    /// <summary>
    /// Rebuilds the league groups. Without a target player, every team is kept with the default
    /// styles. With one, each team is matched by LeagueID to the availability list. A locked team
    /// is either dropped, when only available leagues are shown, or given the unavailable styles.
    /// Otherwise the team is green if its FAAB balance covers the bid and red if not; with a bid of
    /// 5, a balance of 5 is green and 4 is red.
    /// </summary>
    private async Task UpdateUsersTeams()
    {
        List<CreateGlobalBidGroupVM_LeagueTypeGroup> lltgs = new List<CreateGlobalBidGroupVM_LeagueTypeGroup>();
        foreach (var lltg in CreateGlobalBidGroupVM.GetUsersTeamsByLeagueTypeGroup(OrderTeamsByUsersSortOrder))
        {
            List<CreateGlobalBidGroupVM_UsersTeam> utpvms = new List<CreateGlobalBidGroupVM_UsersTeam>();
            foreach (var usersTeam in lltg.UsersTeams)
            {
                if (TargetPlayerSet)
                {
                    var currentFaUsersTeam = CurrentFreeAgentSearchLeagueAndTeamsList.Find(ut => ut.LeagueID == usersTeam.LeagueID);
                    if (currentFaUsersTeam.PlayerLockedFromBidding)
                    {
                        if (ShowOnlyLeaguesWherePlayerIsAvailable)
                        {
                            continue;
                        }
                        else
                        {
                            // The styles and icon name are written onto the team objects
                            // themselves, which is what the league rows bind to.
                            usersTeam.LeaguePlayerAvailabilityContainerStyle = Application.Current.Resources["GlobalBidUnavailableContainer"] as Style;
                            usersTeam.LeaguePlayerAvailabilityFrameStyle = Application.Current.Resources["GlobalBidUnavailable"] as Style;
                            usersTeam.LeaguePlayerAvailabilityLabelStyle = Application.Current.Resources["GlobalBidLabelUnavailable"] as Style;
                            usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_unavailable.png";
                        }
                    }
                    else
                    {
                        usersTeam.LeaguePlayerAvailabilityContainerStyle = Application.Current.Resources["GlobalBidAvailableContainer"] as Style;

                        if (usersTeam.FAABBalance >= TargetPlayerBidAmount)
                        {
                            usersTeam.LeaguePlayerAvailabilityFrameStyle = Application.Current.Resources["GlobalBidAvailableGreen"] as Style;
                            usersTeam.LeaguePlayerAvailabilityLabelStyle = Application.Current.Resources["GlobalBidLabelAvailableGreen"] as Style;
                            usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_available_green.png";
                        }
                        else
                        {
                            usersTeam.LeaguePlayerAvailabilityFrameStyle = Application.Current.Resources["GlobalBidAvailableRed"] as Style;
                            usersTeam.LeaguePlayerAvailabilityLabelStyle = Application.Current.Resources["GlobalBidLabelAvailableRed"] as Style;
                            usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_available_red.png";
                        }
                    }
                }
                else
                {
                    usersTeam.LeaguePlayerAvailabilityContainerStyle = Application.Current.Resources["GlobalBidAvailableContainer"] as Style;
                    usersTeam.LeaguePlayerAvailabilityFrameStyle = Application.Current.Resources["GlobalBidAvailableDefault"] as Style;
                    usersTeam.LeaguePlayerAvailabilityLabelStyle = Application.Current.Resources["GlobalBidLabelDefault"] as Style;
                    usersTeam.LeaguePlayerAvailabilityImageSourceFilename = string.Empty;
                }

                utpvms.Add(usersTeam);
            }

            // A group whose teams were all filtered out is left out, so no empty league-type
            // header is shown.
            if (utpvms.Count > 0)
            {
                // A new group is built from lltg and only the kept teams are added to it.
                var lltg2 = new CreateGlobalBidGroupVM_LeagueTypeGroup(lltg);
                lltg2.UsersTeams.AddRange(utpvms);
                lltgs.Add(lltg2);
            }
        }

        UsersTeamsAndAvailabilityMap = new ObservableCollection<CreateGlobalBidGroupVM_LeagueTypeGroup>(lltgs);
    }

    /// <summary>
    /// Asks the server for the pool using the session, position, NFL team code, search text and
    /// sort settings. It then keeps only players whose name contains the search text, ignoring
    /// case; empty text keeps everyone. Each kept player is marked as added or not by checking its
    /// PlayerID against the current group, so the flags match the group after any earlier add or
    /// remove.
    /// </summary>
    private async Task GetFilteredPlayerPool()
    {
        GlobalBidGroupInputModel inputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID,
                                                                            PlayerPositionFilter,
                                                                            SelectedNFLTeamFilter.NFLTeamCode,
                                                                            PlayerSearchText,
                                                                            SortColumn,
                                                                            SortOrder,
                                                                            1);

        AvailableFreeAgentsVM = await _calmedorWebService.GetFilteredFreeAgentsForGlobalBidGroupCreation(inputModel);

        filteredAvailableFreeAgents = new List<CreateGlobalBidGroupVM_FreeAgent>();
        foreach (var fa in AvailableFreeAgentsVM.FreeAgents)
        {
            if (!string.IsNullOrEmpty(PlayerSearchText) && fa.PlayerName.ToLower().IndexOf(PlayerSearchText.ToLower()) == -1)
            {
                continue;
            }

            if (CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Any(p => p.PlayerID == fa.PlayerID))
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

            fa.NumUsersLeagues = NumUsersLeagues;
            filteredAvailableFreeAgents.Add(fa);
        }

        PlayersListViewHeight = 44 * filteredAvailableFreeAgents.Count;

        // A new collection is assigned so that the bound list redraws as a whole.
        FilteredFreeAgentPool = new ObservableCollection<CreateGlobalBidGroupVM_FreeAgent>(filteredAvailableFreeAgents);
    }

    /// <summary>
    /// Three columns (percentage owned, average points, available-in-leagues) default to descending
    /// order and all others to ascending. Tapping the current column flips the order; tapping a new
    /// column starts at that column's default. From ytdfp/desc, tapping ytdfp gives asc, and
    /// tapping avgfp gives desc. The pool is then refetched.
    /// </summary>
    [RelayCommand]
    private async Task SortByColumn(string newSortColumn)
    {
        string periodCommon = "asc";
        string periodNotCommon = "desc";

        newSortColumn = newSortColumn.ToLower();

        switch (newSortColumn)
        {
            case "percentageowned":
            case "avgfp":
            case "availableinleagues":
                periodCommon = "desc";
                periodNotCommon = "asc";
                break;
        }

        if (newSortColumn == SortColumn)
        {
            if (SortOrder == periodCommon)
            {
                SortOrder = periodNotCommon;
            }
            else
            {
                SortOrder = periodCommon;
            }
        }
        else
        {
            SortOrder = periodCommon;
        }
        SortColumn = newSortColumn;

        await GetFilteredPlayerPool();
    }

    /// <summary>
    /// Toggles the search panel, choosing the branch from the value before the flip at the end.
    /// Closing the panel collapses it, restores the styles, clears the text and refetches so the
    /// unfiltered list returns. Opening it only changes the layout and styles.
    /// </summary>
    [RelayCommand]
    private async Task FilterBySearch()
    {
        if (ShowSearchPanel)
        {
            SearchPanelHeight = 0;
            SearchFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            SearchIconStyle = Application.Current.Resources["VisibleButton"] as Style;
            SearchIconWhiteStyle = Application.Current.Resources["InvisibleButton"] as Style;

            PlayerSearchText = string.Empty;

            await GetFilteredPlayerPool();
        }
        else
        {
            SearchPanelHeight = 50;
            SearchFrameStyle = Application.Current.Resources["DraftRoomPosFilterActive"] as Style;

            SearchIconStyle = Application.Current.Resources["InvisibleButton"] as Style;
            SearchIconWhiteStyle = Application.Current.Resources["VisibleButton"] as Style;
        }
        ShowSearchPanel = !ShowSearchPanel;
    }

    [RelayCommand]
    private async Task SearchPlayers()
    {
        await GetFilteredPlayerPool();
    }

    /// <summary>
    /// Refetches only when the text becomes empty or whitespace-only, so clearing the box restores
    /// the full list. Other edits wait for SearchPlayers.
    /// </summary>
    [RelayCommand]
    private async Task SearchPlayersTextChanged()
    {
        if (PlayerSearchText.Trim() == string.Empty)
        {
            await GetFilteredPlayerPool();
        }
    }

    /// <summary>
    /// This and the position commands below change only the filter value and the styles. The new
    /// filter is used the next time GetFilteredPlayerPool runs.
    /// </summary>
    [RelayCommand]
    private void FilterByAllPositions()
    {
        PlayerPositionFilter = "all";

        AllPositionsFrameStyle = Application.Current.Resources["DraftRoomPosFilterActive"] as Style;
        QBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
        RBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
        WRFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
        TEFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
        PKFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
        DFFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

        AllPositionsLabelStyle = Application.Current.Resources["DraftRoomPosFilterPosActive"] as Style;
        QBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
        RBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
        WRLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
        TELabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
        PKLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
        DFLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
    }

    [RelayCommand]
    private void FilterByQB()
    {
        // Tapping the position that is already active falls back to All.
        if (PlayerPositionFilter == "qb")
        {
            FilterByAllPositions();
        }
        else
        {
            PlayerPositionFilter = "qb";

            AllPositionsFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            QBFrameStyle = Application.Current.Resources["DraftRoomPosFilterActive"] as Style;
            RBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            WRFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            TEFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            PKFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            DFFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

            AllPositionsLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            QBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPosActive"] as Style;
            RBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            WRLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            TELabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            PKLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            DFLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
        }
    }

    [RelayCommand]
    private void FilterByRB()
    {
        if (PlayerPositionFilter == "rb")
        {
            FilterByAllPositions();
        }
        else
        {
            PlayerPositionFilter = "rb";

            AllPositionsFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            QBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            RBFrameStyle = Application.Current.Resources["DraftRoomPosFilterActive"] as Style;
            WRFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            TEFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            FlexFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            PKFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            DFFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

            AllPositionsLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            QBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            RBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPosActive"] as Style;
            WRLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            TELabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            FlexLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            PKLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            DFLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
        }
    }

    [RelayCommand]
    private void FilterByWR()
    {
        if (PlayerPositionFilter == "wr")
        {
            FilterByAllPositions();
        }
        else
        {
            PlayerPositionFilter = "wr";

            AllPositionsFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            QBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            RBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            WRFrameStyle = Application.Current.Resources["DraftRoomPosFilterActive"] as Style;
            TEFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            FlexFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            PKFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            DFFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

            AllPositionsLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            QBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            RBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            WRLabelStyle = Application.Current.Resources["DraftRoomPosFilterPosActive"] as Style;
            TELabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            FlexLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            PKLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            DFLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
        }
    }

    [RelayCommand]
    private void FilterByTE()
    {
        if (PlayerPositionFilter == "te")
        {
            FilterByAllPositions();
        }
        else
        {
            PlayerPositionFilter = "te";

            AllPositionsFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            QBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            RBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            WRFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            TEFrameStyle = Application.Current.Resources["DraftRoomPosFilterActive"] as Style;
            FlexFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            PKFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            DFFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

            AllPositionsLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            QBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            RBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            WRLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            TELabelStyle = Application.Current.Resources["DraftRoomPosFilterPosActive"] as Style;
            FlexLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            PKLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            DFLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
        }
    }

    [RelayCommand]
    private void FilterByPK()
    {
        if (PlayerPositionFilter == "pk")
        {
            FilterByAllPositions();
        }
        else
        {
            PlayerPositionFilter = "pk";

            AllPositionsFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            QBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            RBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            WRFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            TEFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            FlexFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            PKFrameStyle = Application.Current.Resources["DraftRoomPosFilterActive"] as Style;
            DFFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;

            AllPositionsLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            QBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            RBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            WRLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            TELabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            FlexLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            PKLabelStyle = Application.Current.Resources["DraftRoomPosFilterPosActive"] as Style;
            DFLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
        }
    }

    [RelayCommand]
    private void FilterByDF()
    {
        if (PlayerPositionFilter == "df")
        {
            FilterByAllPositions();
        }
        else
        {
            PlayerPositionFilter = "df";

            AllPositionsFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            QBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            RBFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            WRFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            TEFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            FlexFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            PKFrameStyle = Application.Current.Resources["DraftRoomPosFilter"] as Style;
            DFFrameStyle = Application.Current.Resources["DraftRoomPosFilterActive"] as Style;

            AllPositionsLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            QBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            RBLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            WRLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            TELabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            FlexLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            PKLabelStyle = Application.Current.Resources["DraftRoomPosFilterPos"] as Style;
            DFLabelStyle = Application.Current.Resources["DraftRoomPosFilterPosActive"] as Style;
        }
    }

    /// <summary>
    /// Opens the team selector popup and waits on its PopupClosedTask for a team code. The code is
    /// matched against each team's trimmed NFLTeamCode. If no team matches, the filter and the list
    /// stay as they were; otherwise the pool is refetched for the chosen team.
    /// </summary>
    [RelayCommand]
    private async Task ShowNFLTeamsModal()
    {
        var nflTeamSelectorPopupViewModel = new NFLTeamSelectorPopupViewModel(_calmedorWebService);
        var modalPage = new NFLTeamSelectorPopup(nflTeamSelectorPopupViewModel);
        await MopupService.Instance.PushAsync(modalPage, true);
        string selectedNFLTeamCode = await modalPage.PopupClosedTask;
        NFLTeam nflTeam = NFLTeams.Find(x => x.NFLTeamCode.Trim() == selectedNFLTeamCode);
        if (nflTeam != null)
        {
            SelectedNFLTeamFilter = nflTeam;
            await GetFilteredPlayerPool();
        }
    }

    [RelayCommand]
    private async Task ShowPlayerCard(CreateGlobalBidGroupVM_FreeAgent playerSelected)
    {
        if (playerSelected == null)
        {
            return; // player not found
        }

        // Set before navigating so that the Appearing on return keeps the current state instead of
        // reloading it from SiteSettings.
        DoNotRefresh = true;
        string sRoute = $"playercardpage?SourcePageID={1}&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
        await Shell.Current.GoToAsync(sRoute);
    }

    /// <summary>
    /// Makes the given player the target for the league availability view. A player already in the
    /// group supplies its own bid amount; otherwise the player is taken from the server pool with a
    /// bid of 1. If the ID is found in neither, TargetPlayer is left with no PlayerID and nothing
    /// is fetched.
    /// </summary>
    [RelayCommand]
    private async Task ShowPlayerAvailability(string playerID)
    {
        var player = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(p => p.PlayerID == playerID);
        // A new object on each call, so fields from the previous target never carry over.
        TargetPlayer = new CreateGlobalBidGroupVM_FreeAgent();

        if (player == null)
        {
            var newPlayer = AvailableFreeAgentsVM.FreeAgents.Find(p => p.PlayerID == playerID);
            if (newPlayer != null)
            {
                TargetPlayerBidAmount = 1;

                TargetPlayer.PlayerID = playerID;
                TargetPlayer.PlayerName = newPlayer.PlayerName;
                TargetPlayer.Position = newPlayer.Position;
                TargetPlayer.NFLTeam = newPlayer.NFLTeam;
                TargetPlayer.SportsDataForeignKey = newPlayer.SportsDataForeignKey;

                TargetPlayerSet = true;
            }
        }
        else
        {
            TargetPlayerBidAmount = player.BidAmount;

            TargetPlayer.PlayerID = playerID;
            TargetPlayer.PlayerName = player.PlayerName;
            TargetPlayer.Position = player.PositionCode;
            TargetPlayer.NFLTeam = player.NFLTeam;
            TargetPlayer.SportsDataForeignKey = player.SportsDataForeignKey;

            TargetPlayerSet = true;
        }

        // Only a resolved player gets the per-league lookup. The leagues are then rebuilt with the
        // new availability and the leagues panel is shown.
        if (!string.IsNullOrEmpty(TargetPlayer.PlayerID))
        {
            var inputModel = new GlobalBidGroupInputModel()
            {
                SessionID = SiteSettings.SessionID,
                PlayerID = TargetPlayer.PlayerID,
            };

            CurrentFreeAgentSearchLeagueAndTeamsList = (await _calmedorWebService.GetLeaguesPlayerFreeAgentInForGlobalBidGroupCreation(inputModel)).ToList();

            await UpdateUsersTeams();
            ShowYourLeaguesPanel();
        }
    }

    /// <summary>
    /// Adds a pool player to the end of the group. It is ignored if the player is not in the server
    /// pool or is already requested. Only the first player added is flagged as initial, and its
    /// priority is the count plus one, so with 2 already requested the new one gets 3.
    /// </summary>
    [RelayCommand]
    private async Task AddPlayer(CreateGlobalBidGroupVM_FreeAgent player)
    {
        if (player == null)
        {
            return;
        }

        var faPool = AvailableFreeAgentsVM.FreeAgents.Find(fa => fa.PlayerID == player.PlayerID);
        if (faPool == null)
        {
            return;
        }

        var requestedPlayerInBidGroup = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID);
        if (!requestedPlayerInBidGroup)
        {
            var initialPlayer = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count == 0;
            var priority = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count + 1;

            GlobalBidGroupRequestedPlayer newReqPlay = new GlobalBidGroupRequestedPlayer(player, initialPlayer, priority);

            // The change is made on a deep copy, which is then assigned, so the setter raises
            // notifications for PrimaryPlayer, ContingencyPlayers and the row heights.
            var copyOfGlobalBidGroup = CurrentGlobalBidGroup.DeepCopy();
            copyOfGlobalBidGroup.GlobalBidGroupRequestedPlayers.Add(newReqPlay);
            copyOfGlobalBidGroup.SortPlayersByPriority();

            CurrentGlobalBidGroup = copyOfGlobalBidGroup;

            // Only the flag on the pool entry changes here; its button label and style are set on
            // the next pool rebuild.
            faPool.AddedToGlobalBidGroup = true;
        }
    }

    /// <summary>
    /// Swaps priorities with the player just above, then sorts a copy. With priorities 2 and 3 at
    /// indices 1 and 2, moving index 2 gives it 2 and its neighbor 3, so the sort swaps them. The
    /// player at index 0 cannot move up.
    /// </summary>
    [RelayCommand]
    private async Task MovePlayerUp(GlobalBidGroupRequestedPlayer player)
    {
        if (player == null)
        {
            return;
        }

        if (CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
        {
            var playerInBidGroup = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(p => p.PlayerID == player.PlayerID);
            var playerInBidGroupIndex = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.IndexOf(playerInBidGroup);

            if (playerInBidGroupIndex > 0)
            {
                var priority = playerInBidGroup.Priority;

                // These priority writes change the current group's entries before the copy is
                // taken; the sorted copy is what becomes visible.
                CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[playerInBidGroupIndex].Priority = priority - 1;
                CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[playerInBidGroupIndex - 1].Priority = priority;

                var copyOfGlobalBidGroup = CurrentGlobalBidGroup.DeepCopy();
                copyOfGlobalBidGroup.SortPlayersByPriority();

                CurrentGlobalBidGroup = copyOfGlobalBidGroup;
            }
        }
    }

    /// <summary>
    /// Mirror of MovePlayerUp. The player's priority rises by one and the player below takes the
    /// old value. cnt is the last index, so the last player cannot move down.
    /// </summary>
    [RelayCommand]
    private async Task MovePlayerDown(GlobalBidGroupRequestedPlayer player)
    {
        if (player == null)
        {
            return;
        }

        if (CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
        {
            var playerInBidGroup = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(p => p.PlayerID == player.PlayerID);
            var playerInBidGroupIndex = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.IndexOf(playerInBidGroup);
            var cnt = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count - 1;

            if (playerInBidGroupIndex < 0)
            {
                return;
            }

            if (playerInBidGroupIndex < cnt)
            {
                var priority = playerInBidGroup.Priority;

                CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[playerInBidGroupIndex].Priority = priority + 1;
                CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[playerInBidGroupIndex + 1].Priority = priority;

                var copyOfGlobalBidGroup = CurrentGlobalBidGroup.DeepCopy();
                copyOfGlobalBidGroup.SortPlayersByPriority();

                CurrentGlobalBidGroup = copyOfGlobalBidGroup;
            }
        }
    }

    /// <summary>
    /// Removes every group entry with the player's ID from a deep copy, sorts it and assigns it
    /// back. The matching pool entry, if the player is still in the last server result, is then
    /// marked as not added.
    /// </summary>
    [RelayCommand]
    private async Task RemovePlayer(GlobalBidGroupRequestedPlayer player)
    {
        if (player == null)
        {
            return;
        }

        if (CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
        {
            var copyOfGlobalBidGroup = CurrentGlobalBidGroup.DeepCopy();
            copyOfGlobalBidGroup.GlobalBidGroupRequestedPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
            copyOfGlobalBidGroup.SortPlayersByPriority();

            CurrentGlobalBidGroup = copyOfGlobalBidGroup;

            var faPool = AvailableFreeAgentsVM.FreeAgents.Find(fa => fa.PlayerID == player.PlayerID);
            if (faPool != null)
            {
                faPool.AddedToGlobalBidGroup = false;
            }
        }
    }

    [RelayCommand]
    private async Task ReturnToBidGroupsLanding()
    {
        // An absolute route from MyTeamsPage, so the page stack is rebuilt down to the bid groups
        // landing page.
        string sRoute = "//MyTeamsPage/setlineuppage/bidgroupslandingpage";
        await Shell.Current.GoToAsync(sRoute);
    }

    /// <summary>
    /// An invalid group only shows the validation message and stays on the page. A valid group is
    /// saved, stored in SiteSettings for the next page, and then leads to the add/drop page for
    /// purpose code 1 or to the review page for any other code.
    /// </summary>
    [RelayCommand]
    private async Task GoToNextStep()
    {
        var result = CurrentGlobalBidGroup.Validate();

        if (!result.IsValid)
        {
            await Application.Current.Windows[0].Page.DisplayAlert("Invalid Global Bid Group", result.Message, "OK");
        }
        else
        {
            var inputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, CurrentGlobalBidGroup);
            await _calmedorWebService.SaveGlobalBidGroupPlayers(inputModel);

            if (CurrentGlobalBidGroup.PrimaryPurposeCode == 1)
            {
                SiteSettings.CurrentGlobalBidGroup = CurrentGlobalBidGroup;
                await Shell.Current.GoToAsync("globalbidgroupadddropplayerspage");
            }
            else
            {
                SiteSettings.CurrentGlobalBidGroup = CurrentGlobalBidGroup;
                await Shell.Current.GoToAsync("globalbidgroupreviewpage");
            }
        }
    }

    /// <summary>
    /// For purpose code 1 this does nothing, which matches the hidden Previous button. For other
    /// codes it validates and saves like GoToNextStep, then goes to the add/drop page.
    /// </summary>
    [RelayCommand]
    private async Task GoToPreviousStep()
    {
        if (CurrentGlobalBidGroup.PrimaryPurposeCode != 1)
        {
            var result = CurrentGlobalBidGroup.Validate();

            if (!result.IsValid)
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Invalid Global Bid Group", result.Message, "OK");
            }
            else
            {
                var inputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, CurrentGlobalBidGroup);
                await _calmedorWebService.SaveGlobalBidGroupPlayers(inputModel);

                SiteSettings.CurrentGlobalBidGroup = CurrentGlobalBidGroup;
                await Shell.Current.GoToAsync("globalbidgroupadddropplayerspage");
            }
        }
    }
}
