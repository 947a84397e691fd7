/*
 * Drives the dynasty-teams-for-sale page: it loads the teams and rostered players from the
 * injected web service and turns the user's filter taps into new queries. Three filter groups each
 * keep a list of selected string codes, either league type, team price or other. Every tap toggles
 * a code, rebuilds that group's button styles and refetches the teams through UpdateFilters.
 * AppearingAsync resets all three lists to "everything selected" and then calls Refresh. Refresh
 * and UpdateFilters share the same busy and visibility flags, setting them before the service call
 * and clearing them afterwards. Purchase opens a confirmation popup and, once confirmed, creates a
 * purchase request and navigates to the purchase page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using Microsoft.Maui.Controls;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class DynastyForSalePageViewModel : BaseViewModel
    {
        /// <summary>
        /// Service used for every server call here: loading teams, adding or removing watchlist
        /// entries and creating purchase requests.
        /// </summary>
        readonly IFFPCWebService calmedorWebService;

        #region Local Variables

        /// <summary>
        /// Backing field for the collapsible filter panel; false keeps every filter row at height
        /// 0.
        /// </summary>
        bool showLeagueFilters = false;
        /// <summary>
        /// The seven row-height properties are get-only and computed from this flag, so the setter
        /// raises their change notifications itself after storing the new value.
        /// </summary>
        public bool ShowLeagueFilters
        {
            get => showLeagueFilters;
            set
            {
                SetProperty(ref showLeagueFilters, value);
                OnPropertyChanged(nameof(LeagueTypeFiltersHeaderRowHeight));
                OnPropertyChanged(nameof(LeagueTypeFiltersButtonsRowHeight));
                OnPropertyChanged(nameof(LeagueTypeFiltersSeparatorRowHeight));
                OnPropertyChanged(nameof(LeaguePriceFiltersHeaderRowHeight));
                OnPropertyChanged(nameof(LeaguePriceFiltersButtonsRowHeight));
                OnPropertyChanged(nameof(LeagueOtherFiltersHeaderRowHeight));
                OnPropertyChanged(nameof(LeagueOtherFiltersButtonsRowHeight));
            }
        }
        /// <summary>
        /// The [ObservableProperty] fields generate public PascalCase properties, such as IsBusy,
        /// that raise change notifications; the code below always uses those properties, not the
        /// fields.
        /// </summary>
        [ObservableProperty]
        bool isBusy = false;
        /// <summary>
        /// Sent with every query; when true the service is asked only for the user's watchlisted
        /// teams, and Watchlist also removes un-watchlisted teams from the shown list.
        /// </summary>
        [ObservableProperty]
        bool showWatchlistedTeamsOnly = false;
        [ObservableProperty]
        bool busyGridIsVisible = false;
        /// <summary>
        /// False while a query is running and true after it ends, whether it succeeded or failed,
        /// so the list reappears after an error alert too.
        /// </summary>
        [ObservableProperty]
        bool showTeamsForSale = false;

        /// <summary>
        /// These initial values match what TeamsAllFilter sets, so the "All" tab looks selected
        /// before any tap; the keys must exist in the application resources when the view model is
        /// constructed.
        /// </summary>
        [ObservableProperty]
        Style teamsAllFilterStyle = (Style)Application.Current.Resources["LeagueMenuActive"];
        [ObservableProperty]
        Style teamsWatchlistFilterStyle = (Style)Application.Current.Resources["DynastyForSaleFilterButton"];
        [ObservableProperty]
        Style teamsAllFilterUnderlineStyle = (Style)Application.Current.Resources["LeagueMenuUnderlineActive"];
        [ObservableProperty]
        Style teamsWatchlistFilterUnderlineStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

        /// <summary>
        /// One style per league-type button, including "All"; they stay null until
        /// SetLeagueTypeFilterButtonStyles runs from AppearingAsync.
        /// </summary>
        [ObservableProperty]
        Style leagueTypeFilterAllStyle;
        [ObservableProperty]
        Style leagueTypeFilterStandardStyle;
        [ObservableProperty]
        Style leagueTypeFilterBestBallStyle;
        [ObservableProperty]
        Style leagueTypeFilterSuperflexStyle;
        [ObservableProperty]
        Style leagueTypeFilterSuperflexBBStyle;
        [ObservableProperty]
        Style leagueTypeFilterRotovizStyle;
        [ObservableProperty]
        Style leagueTypeFilterRotovizBBStyle;
        [ObservableProperty]
        Style leagueTypeFilterEmpireStyle;
        
        /// <summary>
        /// Selected league-type codes sent to the service; holding all 7 codes means "All".
        /// </summary>
        [ObservableProperty]
        List<string> leagueTypeFilterList = new List<string>();
        /// <summary>
        /// Assigned in AppearingAsync to the same list object as LeagueTypeFilterList, so it is an
        /// alias, not a copy.
        /// </summary>
        List<string> tempLeagueTypeFilterList = new List<string>();

        [ObservableProperty]
        Style teamPriceFilterAllStyle;
        [ObservableProperty]
        Style teamPriceFilter77Style;
        [ObservableProperty]
        Style teamPriceFilter100Style;
        [ObservableProperty]
        Style teamPriceFilter250Style;
        [ObservableProperty]
        Style teamPriceFilter500Style;
        [ObservableProperty]
        Style teamPriceFilter750Style;
        [ObservableProperty]
        Style teamPriceFilter1250Style;
        [ObservableProperty]
        Style teamPriceFilter2500Style;

        /// <summary>
        /// Selected price codes sent to the service; all 7 codes present means "All".
        /// </summary>
        [ObservableProperty]
        List<string> teamPriceFilterList = new List<string>();
        List<string> tempTeamPriceFilterList = new List<string>();

        [ObservableProperty]
        Style otherFilterAllStyle;
        [ObservableProperty]
        Style otherFilterFirstPickStyle;
        [ObservableProperty]
        Style otherFilterThreePlusR1Picks;
        [ObservableProperty]
        Style otherFilterDisc50PlusStyle;
        [ObservableProperty]
        Style otherFilterTop3FinisherStyle;

        /// <summary>
        /// Selected other-filter codes; this group has 4 codes, so its "All" test compares against
        /// 4 instead of 7.
        /// </summary>
        [ObservableProperty]
        List<string> otherFilterList = new List<string>();
        List<string> tempOtherFilterList = new List<string>();

        /// <summary>
        /// Teams shown on the page; replaced with a new collection after each successful query
        /// rather than edited item by item, except in Watchlist.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<DynastyTeamForSaleMobile> dynastyTeams = new ObservableCollection<DynastyTeamForSaleMobile>();

        /// <summary>
        /// Players offered for the player search; filled only by Refresh, so UpdateFilters leaves
        /// it as it is.
        /// </summary>
        [ObservableProperty]
        public ObservableCollection<DynastyForSaleMobile_RosteredPlayer> rosteredPlayers = new ObservableCollection<DynastyForSaleMobile_RosteredPlayer>();
        /// <summary>
        /// Setting this runs OnSelectedSearchPlayerChanged, which re-queries the teams using the
        /// player's ID.
        /// </summary>
        [ObservableProperty]
        public DynastyForSaleMobile_RosteredPlayer selectedSearchPlayer;

        /*Mobile sizing*/
        public int LeagueTypeFiltersHeaderRowHeight
        {
            // Each row height returns 0 when the panel is hidden so the grid row collapses; when
            // shown, header rows are 20, button rows 38 and the separator 12.
            get
            {
                if (!ShowLeagueFilters)
                    return 0;
                else
                    return 20;
            }
        }
        public int LeagueTypeFiltersButtonsRowHeight
        {
            get
            {
                if (!ShowLeagueFilters)
                    return 0;
                else
                    return 38;
            }
        }
        public int LeagueTypeFiltersSeparatorRowHeight
        {
            get
            {
                if (!ShowLeagueFilters)
                    return 0;
                else
                    return 12;
            }
        }
        public int LeaguePriceFiltersHeaderRowHeight
        {
            get
            {
                if (!ShowLeagueFilters)
                    return 0;
                else
                    return 20;
            }
        }
        public int LeaguePriceFiltersButtonsRowHeight
        {
            get
            {
                if (!ShowLeagueFilters)
                    return 0;
                else
                    return 38;
            }
        }
        public int LeagueOtherFiltersHeaderRowHeight
        {
            get
            {
                if (!ShowLeagueFilters)
                    return 0;
                else
                    return 20;
            }
        }
        public int LeagueOtherFiltersButtonsRowHeight
        {
            get
            {
                if (!ShowLeagueFilters)
                    return 0;
                else
                    return 38;
            }
        }
        #endregion
        #region Object Life Cycle
        /// <summary>
        /// Only stores the service; filter lists and styles are set up later, when the page
        /// appears.
        /// </summary>
        public DynastyForSalePageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }
        #endregion
        #region Commands
        /// <summary>
        /// Runs each time the page appears, so any earlier filter selection is dropped and all
        /// three groups return to "All".
        /// </summary>
        [RelayCommand]
        async Task AppearingAsync()
        {
            try
            {
                LeagueTypeFilterList = new List<string>(new string[7] { "Standard", "BestBall", "Superflex", "SuperflexBestBall", "Rotoviz", "RotovizBestBall", "Empire" });
                TeamPriceFilterList = new List<string>(new string[7] { "77", "100", "250", "500", "750", "1250", "2500" });
                OtherFilterList = new List<string>(new string[4] { "HasFirstPick", "ThreeOrMoreFirstRoundPicks", "DiscountedOver50Percent", "Top3Finisher" });

                // These are reference assignments: each temp list and its property point at the
                // same List object.
                tempLeagueTypeFilterList = LeagueTypeFilterList;
                tempTeamPriceFilterList = TeamPriceFilterList;
                tempOtherFilterList = OtherFilterList;

                // Styles must be rebuilt after the lists are replaced; with full lists each group
                // marks only its "All" button active.
                SetLeagueTypeFilterButtonStyles();
                SetTeamPriceFilterButtonStyles();
                SetOtherFilterButtonStyles();

                // Refresh has no handler of its own, so a failed service call lands in the catch
                // below, which restores the list view and shows an alert.
                await Refresh();
            }
            catch (Exception _ex)
            {
                BusyGridIsVisible = false;
                IsBusy = false;
                ShowTeamsForSale = true;
                await Application.Current.Windows[0].Page.DisplayAlert("Dynasty For Sale", "Sorry, the teams could not be loaded. Please try again.", "OK");
            }
        }
        [RelayCommand]
        async Task DisappearingAsync()
        { }

        [RelayCommand]
        async Task Back()
        {
            // ".." is Shell's route for going back one level in the navigation stack.
            await Shell.Current.GoToAsync("..");
        }
        #endregion
        #region Page Functions
        /// <summary>
        /// Runs the first load: it fetches teams and rostered players together, and the caller
        /// handles any exception it raises.
        /// </summary>
        async Task Refresh()
        {
            BusyGridIsVisible = true;
            ShowTeamsForSale = false;
            IsBusy = true;
            // This constructor takes no search-player ID, unlike the one in UpdateFilters, because
            // no player is selected on the first load.
            DynastyForSaleInputModel dsm = new DynastyForSaleInputModel(SiteSettings.SiteUserID, ShowWatchlistedTeamsOnly, LeagueTypeFilterList, TeamPriceFilterList, OtherFilterList);

            DynastyForSaleMobileVM dsvm = await calmedorWebService.GetDynastyForSaleVM(dsm);
            List<DynastyTeamForSaleMobile> teams = dsvm.TeamsForSale.ToList();
            // Assigning new collections raises property change notifications, so bound views
            // switch to the fresh data in one step.
            DynastyTeams = new ObservableCollection<DynastyTeamForSaleMobile>(teams);
            RosteredPlayers = new ObservableCollection<DynastyForSaleMobile_RosteredPlayer>(dsvm.RosteredPlayers);

            // Reached only on success; on failure these flags are reset by the catch in
            // AppearingAsync.
            BusyGridIsVisible = false;
            IsBusy = false;
            ShowTeamsForSale = true;
        }
        /// <summary>
        /// Rebuilds the league-type button styles from LeagueTypeFilterList: every button is first
        /// reset to inactive, then the selected ones are marked active.
        /// </summary>
        void SetLeagueTypeFilterButtonStyles()
        {
            // Resetting all eight first means a code removed from the list loses its active style
            // on this pass.
            LeagueTypeFilterAllStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterStandardStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterBestBallStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterSuperflexStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterSuperflexBBStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterRotovizStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterRotovizBBStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterEmpireStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];

            // A full list of 7 highlights only "All", not the seven single buttons; e.g.
            // {Standard, Empire} leaves "All" inactive and makes those two buttons active.
            if (LeagueTypeFilterList.Count == 7)
                LeagueTypeFilterAllStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
            else
            {
                // Codes without a matching case fall to default and change no style.
                foreach (string filter in LeagueTypeFilterList)
                {
                    switch (filter)
                    {
                        case "Standard":
                            LeagueTypeFilterStandardStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "BestBall":
                            LeagueTypeFilterBestBallStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "Superflex":
                            LeagueTypeFilterSuperflexStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "SuperflexBestBall":
                            LeagueTypeFilterSuperflexBBStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "Rotoviz":
                            LeagueTypeFilterRotovizStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "RotovizBestBall":
                            LeagueTypeFilterRotovizBBStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "Empire":
                            LeagueTypeFilterEmpireStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Same reset-then-mark pattern as the league-type method, for the seven price buttons; it
        /// also uses the league-type style keys.
        /// </summary>
        void SetTeamPriceFilterButtonStyles()
        {
            TeamPriceFilterAllStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter77Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter100Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter250Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter500Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter750Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter1250Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter2500Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];

            // With all 7 prices selected only "All" is active; a partial list such as {"250",
            // "500"} highlights just those two buttons.
            if (TeamPriceFilterList.Count == 7)
                TeamPriceFilterAllStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
            else
            {
                foreach (string filter in TeamPriceFilterList)
                {
                    switch (filter)
                    {
                        case "77":
                            TeamPriceFilter77Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "100":
                            TeamPriceFilter100Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "250":
                            TeamPriceFilter250Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "500":
                            TeamPriceFilter500Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "750":
                            TeamPriceFilter750Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "1250":
                            TeamPriceFilter1250Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "2500":
                            TeamPriceFilter2500Style = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Same reset-then-mark pattern for the four other-filter buttons plus their "All" button.
        /// </summary>
        void SetOtherFilterButtonStyles()
        {
            OtherFilterAllStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            OtherFilterFirstPickStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            OtherFilterThreePlusR1Picks = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            OtherFilterDisc50PlusStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            OtherFilterTop3FinisherStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];

            // The full set here is 4 codes, so a count of 4 marks "All" active.
            if (OtherFilterList.Count == 4)
                OtherFilterAllStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
            else
            {
                foreach (string filter in OtherFilterList)
                {
                    switch (filter)
                    {
                        case "HasFirstPick":
                            OtherFilterFirstPickStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "ThreeOrMoreFirstRoundPicks":
                            OtherFilterThreePlusR1Picks = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "DiscountedOver50Percent":
                            OtherFilterDisc50PlusStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        case "Top3Finisher":
                            OtherFilterTop3FinisherStyle = (Style)Application.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Re-queries only the team list after any filter change; it catches its own exceptions,
        /// resets the busy flags and shows an alert, so callers can start it without awaiting.
        /// </summary>
        async Task UpdateFilters()
        {
            try
            {
                BusyGridIsVisible = true;
                ShowTeamsForSale = false;
                IsBusy = true;

                // With no player selected an empty ID is sent, so the query is not limited to one
                // player.
                string selectedSearchPlayerID = SelectedSearchPlayer == null ? string.Empty : SelectedSearchPlayer.PlayerID;
                // Built from the current state of all filters, so every filter input must be
                // updated before this method is called.
                DynastyForSaleInputModel dsm = new DynastyForSaleInputModel(SiteSettings.SiteUserID, ShowWatchlistedTeamsOnly, selectedSearchPlayerID, LeagueTypeFilterList, TeamPriceFilterList, OtherFilterList);
                DynastyForSaleMobileVM dsvm = await calmedorWebService.GetDynastyForSaleVM(dsm);

                List<DynastyTeamForSaleMobile> teams = dsvm.TeamsForSale.ToList();
                // RosteredPlayers is left untouched here, which keeps the search list stable while
                // the results change.
                DynastyTeams = new ObservableCollection<DynastyTeamForSaleMobile>(teams);

                BusyGridIsVisible = false;
                IsBusy = false;
                ShowTeamsForSale = true;
            }
            catch (Exception _ex)
            {
                BusyGridIsVisible = false;
                IsBusy = false;
                ShowTeamsForSale = true;
                await Application.Current.Windows[0].Page.DisplayAlert("Dynasty For Sale", "Sorry, the teams could not be loaded. Please try again.", "OK");
            }
        }
        /// <summary>
        /// Shows a confirmation popup for the tapped team and, only if it is confirmed, asks the
        /// server to create a purchase request.
        /// </summary>
        [RelayCommand]
        async Task Purchase(DynastyTeamForSaleMobile team)
        {
            try
            {
                // The popup gets its own view model sharing the same service; TeamForSale is set
                // before the popup is pushed, so the popup has it when it opens.
                DynastyForSalePurchaseConfirmationPopupViewModel viewModel = new DynastyForSalePurchaseConfirmationPopupViewModel(calmedorWebService);
                DynastyForSalePurchaseConfirmationPopup modalPage = new DynastyForSalePurchaseConfirmationPopup(viewModel);
                viewModel.TeamForSale = team;
                
                await MopupService.Instance.PushAsync(modalPage);
                // PopupClosedTask completes with a result string once the popup closes; the switch
                // compares it lowercased, so "Confirmed" and "confirmed" act the same.
                string result = await modalPage.PopupClosedTask;
                switch (result.ToLower())
                {
                    case "confirmed":
                        DynastyForSaleInputModel dsim = new DynastyForSaleInputModel(SiteSettings.SiteUserID, team.DynastyTeamForSaleID);

                        ResponseModel response = await calmedorWebService.CreateDynastyTeamForSalePurchaseRequest(dsim);
                        // Both checks must hold: Status true and a positive ResultCode, which is
                        // then used as the new request's ID.
                        if (response.Status && response.ResultCode > 0)
                        {
                            // E.g. ResultCode 42 gives the route
                            // "dynastyforsalepurchasepage?DynastyForSalePurchaseRequestID=42".
                            string redirect = $"dynastyforsalepurchasepage?DynastyForSalePurchaseRequestID={response.ResultCode}";
                            await Shell.Current.GoToAsync(redirect);
                            break;
                        }
                        else
                        {
                            // Any other response is reported to the user as the team no longer
                            // being for sale.
                            await Application.Current.Windows[0].Page.DisplayAlert("Create Purchase Request", "Sorry, this team is no longer available for purchase.", "OK");
                            break;
                        }
                    // "cancelled" and any other result do nothing and leave the page as it is.
                    case "cancelled":
                        break;
                    default:
                        break;
                }
            }
            catch (Exception _ex)
            { }
        }
        /// <summary>
        /// Toggles a team's watchlist state: the local flag is flipped first, then the matching add
        /// or remove call is sent to the server.
        /// </summary>
        [RelayCommand]
        async Task Watchlist(DynastyTeamForSaleMobile team)
        {
            DynastyWatchListInputModel watchlistInputModel = new DynastyWatchListInputModel(SiteSettings.SiteUserID, team.DynastyTeamForSaleID);
            if (team != null)
            {
                if (!team.OnUsersWatchList)
                {
                    // Flipping the flag before awaiting the service lets the view reflect the
                    // change straight away.
                    team.OnUsersWatchList = true;
                    await calmedorWebService.DynastyForSaleAddTeamToWatchlist(watchlistInputModel);
                }
                else
                {
                    team.OnUsersWatchList = false;
                    await calmedorWebService.DynastyForSaleRemoveTeamFromWatchlist(watchlistInputModel);
                    // In watchlist-only mode a team taken off the watchlist no longer belongs in
                    // the results, so it is removed locally instead of refetching.
                    if (ShowWatchlistedTeamsOnly)
                        DynastyTeams.Remove(team);
                }
            }
        }
        /// <summary>
        /// Switches to showing all teams: the flag is cleared before UpdateFilters so the query
        /// uses it, and the tab styles show "All" as the selected tab.
        /// </summary>
        [RelayCommand]
        async Task TeamsAllFilter()
        {
            ShowWatchlistedTeamsOnly = false;
            TeamsAllFilterStyle = (Style)Application.Current.Resources["LeagueMenuActive"];
            TeamsWatchlistFilterStyle = (Style)Application.Current.Resources["LeagueMenuInactive"];
            TeamsAllFilterUnderlineStyle = (Style)Application.Current.Resources["LeagueMenuUnderlineActive"];
            TeamsWatchlistFilterUnderlineStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            await UpdateFilters();
        }
        /// <summary>
        /// Mirror of TeamsAllFilter: it sets the watchlist-only flag, swaps the active and inactive
        /// tab styles, then re-queries.
        /// </summary>
        [RelayCommand]
        async Task TeamsWatchlistFilter()
        {
            ShowWatchlistedTeamsOnly = true;
            TeamsAllFilterStyle = (Style)Application.Current.Resources["LeagueMenuInactive"];
            TeamsWatchlistFilterStyle = (Style)Application.Current.Resources["LeagueMenuActive"];
            TeamsAllFilterUnderlineStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            TeamsWatchlistFilterUnderlineStyle = (Style)Application.Current.Resources["LeagueMenuUnderlineActive"];

            await UpdateFilters();
        }

        /// <summary>
        /// Applies one tap on a league-type button, where "All" is the pseudo-code for the whole
        /// set.
        /// </summary>
        [RelayCommand]
        async Task SetLeagueTypeFilter(string leagueTypeFilter)
        {
            // From a full list, tapping a single type narrows the selection to just that type;
            // tapping "All" again changes nothing. E.g. 7 codes plus a "Rotoviz" tap gives
            // {Rotoviz}.
            if(LeagueTypeFilterList.Count == 7)
            {
                if(leagueTypeFilter != "All")
                {
                    LeagueTypeFilterList.Clear();
                    LeagueTypeFilterList.Add(leagueTypeFilter);
                }
            }
            else if(leagueTypeFilter == "All")
            {
                // From a partial list, "All" replaces the list with a new full one; assigning
                // through the property raises its change notification.
                LeagueTypeFilterList.Clear();
                LeagueTypeFilterList = new List<string>(new string[7] { "Standard", "BestBall", "Superflex", "SuperflexBestBall", "Rotoviz", "RotovizBestBall", "Empire" });
            }
            else
            {
                // Otherwise the tap toggles that code: e.g. {Standard, Empire} plus "Standard"
                // gives {Empire}, and plus "BestBall" gives {Standard, Empire, BestBall}; the
                // Contains check prevents duplicates.
                if (LeagueTypeFilterList.Contains(leagueTypeFilter))
                    LeagueTypeFilterList.Remove(leagueTypeFilter);
                else
                    LeagueTypeFilterList.Add(leagueTypeFilter);
            }

            // Deselecting the last remaining code would leave nothing, so the list falls back to
            // all 7, e.g. {Empire} plus "Empire" gives the full list again.
            if (LeagueTypeFilterList.Count == 0)
                LeagueTypeFilterList = new List<string>(new string[7] { "Standard", "BestBall", "Superflex", "SuperflexBestBall", "Rotoviz", "RotovizBestBall", "Empire" });

            // Clear, Add and Remove change the list in place without a property notification, so
            // the rebuilt styles are what update the buttons before the refetch.
            SetLeagueTypeFilterButtonStyles();
            await UpdateFilters();
        }

        /// <summary>
        /// Same tap rules as SetLeagueTypeFilter, applied to the seven price codes.
        /// </summary>
        [RelayCommand]
        async Task SetTeamPriceFilter(string teamPriceFilter)
        {
            // Full list plus a single price, e.g. "500", narrows the selection to {"500"}; full
            // list plus "All" changes nothing.
            if (TeamPriceFilterList.Count == 7)
            {
                if (teamPriceFilter != "All")
                {
                    TeamPriceFilterList.Clear();
                    TeamPriceFilterList.Add(teamPriceFilter);
                }
            }
            else if (teamPriceFilter == "All")
            {
                TeamPriceFilterList.Clear();
                TeamPriceFilterList = new List<string>(new string[7] { "77", "100", "250", "500", "750", "1250", "2500" });
            }
            else
            {
                if (TeamPriceFilterList.Contains(teamPriceFilter))
                    TeamPriceFilterList.Remove(teamPriceFilter);
                else
                    TeamPriceFilterList.Add(teamPriceFilter);
            }

            // An emptied price list reverts to all 7 codes, so the query never goes out with no
            // price selected.
            if (TeamPriceFilterList.Count == 0)
                TeamPriceFilterList = new List<string>(new string[7] { "77", "100", "250", "500", "750", "1250", "2500" });

            SetTeamPriceFilterButtonStyles();
            await UpdateFilters();
        }

        /// <summary>
        /// Same tap rules again, for the four other-filter codes.
        /// </summary>
        [RelayCommand]
        async Task SetOtherFilter(string otherFilter)
        {
            // Full here means 4 codes; e.g. all 4 plus "Top3Finisher" gives {Top3Finisher}.
            if (OtherFilterList.Count == 4)
            {
                if (otherFilter != "All")
                {
                    OtherFilterList.Clear();
                    OtherFilterList.Add(otherFilter);
                }
            }
            else if (otherFilter == "All")
            {
                OtherFilterList.Clear();
                OtherFilterList = new List<string>(new string[4] { "HasFirstPick", "ThreeOrMoreFirstRoundPicks", "DiscountedOver50Percent", "Top3Finisher" });
            }
            else
            {
                if (OtherFilterList.Contains(otherFilter))
                    OtherFilterList.Remove(otherFilter);
                else
                    OtherFilterList.Add(otherFilter);
            }

            // An empty list falls back to all 4 codes, which also turns the "All" button active
            // again.
            if (OtherFilterList.Count == 0)
                OtherFilterList = new List<string>(new string[4] { "HasFirstPick", "ThreeOrMoreFirstRoundPicks", "DiscountedOver50Percent", "Top3Finisher" });

            SetOtherFilterButtonStyles();
            await UpdateFilters();
        }

        /// <summary>
        /// Flipping the flag goes through the ShowLeagueFilters setter, which notifies all seven
        /// row heights so the panel opens or collapses.
        /// </summary>
        [RelayCommand]
        async Task ShowHideLeagueFilters()
        {
            ShowLeagueFilters = !ShowLeagueFilters;
        }

        /// <summary>
        /// Hook generated for SelectedSearchPlayer; it runs on every change, including a change to
        /// null, which refetches without a player restriction.
        /// </summary>
        partial void OnSelectedSearchPlayerChanged(DynastyForSaleMobile_RosteredPlayer oldValue, DynastyForSaleMobile_RosteredPlayer newValue)
        {
            // The task is discarded instead of awaited because this hook returns void;
            // UpdateFilters handles its own exceptions and busy state.
            _ = UpdateFilters();
        }
        #endregion
    }
}
