/*
 * Backs a page that lists dynasty teams for sale. The user can narrow the list by league type,
 * price, watchlist and a searched player, then start a purchase or toggle a team's watchlist mark.
 * When the page appears, both filter lists are reset to all seven options and Refresh loads teams
 * and rostered players from the web API service. Later filter changes go through UpdateFilters,
 * which reloads only the teams and also sends the selected player's ID. Every request reads the
 * filter state, which is two string lists and a watchlist flag, and button Style properties are
 * recomputed from those lists to show which options are active. Busy and list-visibility flags are
 * flipped around each request so a busy grid shows while the page waits.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// View model whose commands are all async and are created once in the constructor, each
    /// wrapping one private method below.
    /// </summary>
    public class DynastyForSaleViewModel : ViewModelBase
    {
        #region Fields

        private bool firstLoad = true;
        private bool showLeagueFilters;
        
        /// <summary>
        /// When true, requests ask for watchlisted teams only, and removing a team from the
        /// watchlist also drops it from the displayed list. The two tab commands set it and
        /// Appearing resets it. It has no property, so changing it raises no notification.
        /// </summary>
        private bool showWatchlistedTeamsOnly;

        /// <summary>
        /// Backing fields for the tab and underline Style properties. The properties raise change
        /// notifications, so assign through them for bound views to update.
        /// </summary>
        public Style teamsAllFilterStyle;
        public Style teamsWatchlistFilterStyle;
        
        private bool busyGridIsVisible;
        private bool showTeamsForSale;

        /// <summary>
        /// League types sent with each request. A list holding all seven names is the "All" state,
        /// and the filter logic refills it rather than leave it empty.
        /// </summary>
        private List<string> leagueTypeFilterList = new List<string>();
        /// <summary>
        /// Appearing sets this to refer to the same list object as LeagueTypeFilterList at that
        /// moment, not to a copy of it.
        /// </summary>
        private List<string> tempLeagueTypeFilterList = new List<string>();

        public Style LeagueMenuActive;

        public Style LeagueMenuInactive;

        public Style teamsAllFilterUnderlineStyle;

        public Style teamsWatchlistFilterUnderlineStyle;

        /// <summary>
        /// Price options sent with each request, kept as strings and following the same
        /// seven-means-All rule as the league-type list.
        /// </summary>
        private List<string> teamPriceFilterList = new List<string>();
        private List<string> tempTeamPriceFilterList = new List<string>();

        /// <summary>
        /// Backing fields for the eight league-type button styles. SetLeagueTypeFilterButtonStyles
        /// sets each one to the active or the inactive resource.
        /// </summary>
        public Style leagueTypeFilterAllStyle;
        public Style leagueTypeFilterStandardStyle;
        public Style leagueTypeFilterBestBallStyle;
        public Style leagueTypeFilterSuperflexStyle;
        public Style leagueTypeFilterSuperflexBBStyle;
        public Style leagueTypeFilterRotovizStyle;
        public Style leagueTypeFilterRotovizBBStyle;
        public Style leagueTypeFilterEmpireStyle;

        /// <summary>
        /// Backing fields for the eight price button styles, set by SetTeamPriceFilterButtonStyles.
        /// </summary>
        public Style teamPriceFilterAllStyle;
        public Style teamPriceFilter77Style;
        public Style teamPriceFilter100Style;
        public Style teamPriceFilter250Style;
        public Style teamPriceFilter500Style;
        public Style teamPriceFilter750Style;
        public Style teamPriceFilter1250Style;
        public Style teamPriceFilter2500Style;

        /// <summary>
        /// Backing fields for the search selection. Their properties below start a reload whenever
        /// they are set.
        /// </summary>
        public string selectedSearchPlayerID;
        public DynastyForSaleMobile_RosteredPlayer selectedSearchPlayer;



        #endregion

        #region Properties

        /// <summary>
        /// Each filter row height is 0 while filters are hidden, which collapses that row. When
        /// shown, the heights are 20, 38 or 12.
        /// </summary>
        public int LeagueTypeFiltersHeaderRowHeight => !ShowLeagueFilters ? 0 : 20;

        public int LeagueTypeFiltersButtonsRowHeight => !ShowLeagueFilters ? 0 : 38;

        public int LeagueTypeFiltersSeparatorRowHeight => !ShowLeagueFilters ? 0 : 12;

        public int LeaguePriceFiltersHeaderRowHeight => !ShowLeagueFilters ? 0 : 20;

        public int LeaguePriceFiltersButtonsRowHeight => !ShowLeagueFilters ? 0 : 38;

        public bool ShowLeagueFilters
        {
            get { return showLeagueFilters; }
            set
            {
                // The five row heights are computed from this flag and have no setters, so this
                // setter raises their change notices by name so that bound rows resize.
                SetProperty(ref showLeagueFilters, value);
                OnPropertyChanged("LeagueTypeFiltersHeaderRowHeight");
                OnPropertyChanged("LeagueTypeFiltersButtonsRowHeight");
                OnPropertyChanged("LeagueTypeFiltersSeparatorRowHeight");
                OnPropertyChanged("LeaguePriceFiltersHeaderRowHeight");
                OnPropertyChanged("LeaguePriceFiltersButtonsRowHeight");
            }
        }

        public AsyncCommand PageAppearingCommand { get; }

        public AsyncCommand BackCommand { get; }

        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand ShowHideLeagueFiltersCommand { get; }
        public AsyncCommand<DynastyTeamForSaleMobile> PurchaseCommand { get; }
        public AsyncCommand<DynastyTeamForSaleMobile> WatchlistCommand { get; }
        public AsyncCommand TeamsWatchlistFilterCommand { get; }
        public AsyncCommand TeamsAllFilterCommand { get; }
        public AsyncCommand<string> SetLeagueTypeFilterCommand { get; }

        public AsyncCommand<string> SetTeamPriceFilterCommand { get; set; }



        /// <summary>
        /// Teams on display. Refresh and UpdateFilters both refill it in place with ReplaceRange,
        /// so bindings keep the same collection object.
        /// </summary>
        public ObservableRangeCollection<DynastyTeamForSaleMobile> DynastyTeams { get; set; }

        /// <summary>
        /// Filled only by Refresh, from the same response as the teams. UpdateFilters leaves it as
        /// it is.
        /// </summary>
        public ObservableRangeCollection<DynastyForSaleMobile_RosteredPlayer> RosteredPlayers { get; set; }

        /// <summary>
        /// Tab and button Style properties all follow one pattern: SetProperty stores the value in
        /// its public backing field and notifies the view.
        /// </summary>
        public Style TeamsAllFilterStyle
        {
            get { return teamsAllFilterStyle; }
            set { SetProperty(ref teamsAllFilterStyle, value); }
        }

        public Style TeamsWatchlistFilterStyle
        {
            get { return teamsWatchlistFilterStyle; }
            set { SetProperty(ref teamsWatchlistFilterStyle, value); }
        }

        public Style TeamsAllFilterUnderlineStyle
        {
            get { return teamsAllFilterUnderlineStyle; }
            set { SetProperty(ref teamsAllFilterUnderlineStyle, value); }
        }

        public Style TeamsWatchlistFilterUnderlineStyle
        {
            get { return teamsWatchlistFilterUnderlineStyle; }
            set { SetProperty(ref teamsWatchlistFilterUnderlineStyle, value); }
        }

        public Style LeagueTypeFilterAllStyle
        {
            get { return leagueTypeFilterAllStyle; }
            set { SetProperty(ref leagueTypeFilterAllStyle, value); }
        }

        public Style LeagueTypeFilterStandardStyle
        {
            get { return leagueTypeFilterStandardStyle; }
            set { SetProperty(ref leagueTypeFilterStandardStyle, value); }
        }

        public Style LeagueTypeFilterBestBallStyle
        {
            get { return leagueTypeFilterBestBallStyle; }
            set { SetProperty(ref leagueTypeFilterBestBallStyle, value); }
        }

        public Style LeagueTypeFilterSuperflexStyle
        {
            get { return leagueTypeFilterSuperflexStyle; }
            set { SetProperty(ref leagueTypeFilterSuperflexStyle, value); }
        }

        public Style LeagueTypeFilterSuperflexBBStyle
        {
            get { return leagueTypeFilterSuperflexBBStyle; }
            set { SetProperty(ref leagueTypeFilterSuperflexBBStyle, value); }
        }

        public Style LeagueTypeFilterRotovizStyle
        {
            get { return leagueTypeFilterRotovizStyle; }
            set { SetProperty(ref leagueTypeFilterRotovizStyle, value); }
        }

        public Style LeagueTypeFilterRotovizBBStyle
        {
            get { return leagueTypeFilterRotovizBBStyle; }
            set { SetProperty(ref leagueTypeFilterRotovizBBStyle, value); }
        }

        public Style LeagueTypeFilterEmpireStyle
        {
            get { return leagueTypeFilterEmpireStyle; }
            set { SetProperty(ref leagueTypeFilterEmpireStyle, value); }
        }

        public Style TeamPriceFilterAllStyle
        {
            get { return teamPriceFilterAllStyle; }
            set { SetProperty(ref teamPriceFilterAllStyle, value); }
        }

        public Style TeamPriceFilter77Style
        {
            get { return teamPriceFilter77Style; }
            set { SetProperty(ref teamPriceFilter77Style, value); }
        }

        public Style TeamPriceFilter100Style
        {
            get { return teamPriceFilter100Style; }
            set { SetProperty(ref teamPriceFilter100Style, value); }
        }

        public Style TeamPriceFilter250Style
        {
            get { return teamPriceFilter250Style; }
            set { SetProperty(ref teamPriceFilter250Style, value); }
        }

        public Style TeamPriceFilter500Style
        {
            get { return teamPriceFilter500Style; }
            set { SetProperty(ref teamPriceFilter500Style, value); }
        }

        public Style TeamPriceFilter750Style
        {
            get { return teamPriceFilter750Style; }
            set { SetProperty(ref teamPriceFilter750Style, value); }
        }

        public Style TeamPriceFilter1250Style
        {
            get { return teamPriceFilter1250Style; }
            set { SetProperty(ref teamPriceFilter1250Style, value); }
        }

        public Style TeamPriceFilter2500Style
        {
            get { return teamPriceFilter2500Style; }
            set { SetProperty(ref teamPriceFilter2500Style, value); }
        }

        /// <summary>
        /// The loaders set this true and ShowTeamsForSale false while a request is in flight, then
        /// swap both back.
        /// </summary>
        public bool BusyGridIsVisible
        {
            get { return busyGridIsVisible; }
            set { SetProperty(ref busyGridIsVisible, value); }
        }

        public bool ShowTeamsForSale
        {
            get { return showTeamsForSale; }
            set { SetProperty(ref showTeamsForSale, value); }
        }

        public string SelectedSearchPlayerID
        {
            get { return selectedSearchPlayerID; }
            set
            {
                SetProperty(ref selectedSearchPlayerID, value);
                // Starts a reload on the main thread without awaiting it. UpdateFilters builds its
                // request from SelectedSearchPlayer, not from this ID.
                Device.InvokeOnMainThreadAsync(UpdateFilters);
            }
        }

        public DynastyForSaleMobile_RosteredPlayer SelectedSearchPlayer
        {
            get { return selectedSearchPlayer; }
            set
            {
                SetProperty(ref selectedSearchPlayer, value);
                // Reloads on every assignment. Null is accepted, and UpdateFilters then sends an
                // empty player ID.
                UpdateFilters();
            }
        }

        /// <summary>
        /// Assigning a new list goes through SetProperty. The filter methods also edit the list in
        /// place and then restyle the buttons themselves.
        /// </summary>
        public List<string> LeagueTypeFilterList
        {
            get { return leagueTypeFilterList; }
            set { SetProperty(ref leagueTypeFilterList, value); }
        }

        public List<string> TeamPriceFilterList
        {
            get { return teamPriceFilterList; }
            set { SetProperty(ref teamPriceFilterList, value); }
        }

        #endregion

        public DynastyForSaleViewModel()
        {
            Title = "Dynasty Teams For Sale";

            DynastyTeams = new ObservableRangeCollection<DynastyTeamForSaleMobile>();
            RosteredPlayers = new ObservableRangeCollection<DynastyForSaleMobile_RosteredPlayer>();

            // Commands map one to one onto the private methods below.
            PageAppearingCommand = new AsyncCommand(Appearing);

            BackCommand = new AsyncCommand(Back);

            RefreshCommand = new AsyncCommand(Refresh);

            PurchaseCommand = new AsyncCommand<DynastyTeamForSaleMobile>(Purchase);

            ShowHideLeagueFiltersCommand = new AsyncCommand(ShowHideLeagueFilters);

            WatchlistCommand = new AsyncCommand<DynastyTeamForSaleMobile>(Watchlist);

            TeamsWatchlistFilterCommand = new AsyncCommand(TeamsWatchlistFilter);

            TeamsAllFilterCommand = new AsyncCommand(TeamsAllFilter);

            SetLeagueTypeFilterCommand = new AsyncCommand<string>(SetLeagueTypeFilter);
            SetTeamPriceFilterCommand = new AsyncCommand<string>(SetTeamPriceFilter);
        }

        private async Task Appearing()
        {
            // On each appearance the tabs return to the "All" style and both filter lists are
            // rebuilt with every option. The watchlist-only field is reset to match the tabs.
            showWatchlistedTeamsOnly = false;
            TeamsAllFilterStyle = (Style)App.Current.Resources["LeagueMenuActive"];
            TeamsWatchlistFilterStyle =
                (Style)App.Current.Resources["DynastyForSaleFilterButton"];

            TeamsAllFilterUnderlineStyle =
            (Style)App.Current.Resources["LeagueMenuUnderlineActive"];
            TeamsWatchlistFilterUnderlineStyle =
            (Style)App.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            // Each option list has exactly seven distinct entries, because the filter and style
            // methods treat a count of seven as the All state.
            LeagueTypeFilterList = new List<string>
                        {
                            "Standard",
                            "BestBall",
                            "Superflex",
                            "SuperflexBestBall",
                            "Rotoviz",
                            "RotovizBestBall",
                            "Empire",
                        };

            TeamPriceFilterList = new List<string>
                        {
                            "77",
                            "100",
                            "250",
                            "500",
                            "750",
                            "1250",
                            "2500",
                        };

            // These assignments copy references, not contents, so the temp fields share the list
            // objects just created.
            tempLeagueTypeFilterList = LeagueTypeFilterList;
            tempTeamPriceFilterList = TeamPriceFilterList;

            // Styles are derived from the lists, so they must be set after them. With seven
            // entries in each list, only the two All buttons become active.
            SetLeagueTypeFilterButtonStyles();
            SetTeamPriceFilterButtonStyles();

            // The load runs after the flags and lists are reset, so the first request uses every
            // option and no watchlist restriction.
            await Refresh();
        }

        private async Task Back()
        {
            // ".." moves back one level in Shell navigation.
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Loads teams and rostered players in one request, using the watchlist flag and both
        /// filter lists. Unlike UpdateFilters, it sends no player ID. Both collections are replaced
        /// in place.
        /// </summary>
        private async Task Refresh()
        {
            BusyGridIsVisible = true;
            ShowTeamsForSale = false;
            IsBusy = true;
            var vm = await CALMEDORWebAPIService.GetDynastyForSaleVM(
                new DynastyForSaleInputModel(App.siteUserID, showWatchlistedTeamsOnly, LeagueTypeFilterList, TeamPriceFilterList));
            // The response's team sequence is copied to a list before it replaces the displayed
            // collection.
            var teams = vm.TeamsForSale.ToList<DynastyTeamForSaleMobile>();

            DynastyTeams.ReplaceRange(teams);

            RosteredPlayers.ReplaceRange(vm.RosteredPlayers);

            // The busy grid is hidden before the list is shown again, the reverse of the order
            // used at the start.
            BusyGridIsVisible = false;
            IsBusy = false;
            ShowTeamsForSale = true;

            firstLoad = false;
        }

        /// <summary>
        /// Reloads only the team list, sending the watchlist flag, the selected player's ID and
        /// both filter lists. RosteredPlayers is not touched. Every filter command and both
        /// search-selection setters end up here.
        /// </summary>
        private async Task UpdateFilters()
        {
            // Any exception here clears the busy flags, shows the team list again and
            // displays a notice.
            try
            {
                BusyGridIsVisible = true;
                ShowTeamsForSale = false;
                IsBusy = true;

                // A null selection becomes an empty ID, so the request can still be built when no
                // player is chosen.
                var selectedPlayerID = SelectedSearchPlayer == null ? string.Empty : SelectedSearchPlayer.PlayerID;

                var vm = await CALMEDORWebAPIService.GetDynastyForSaleVM(
                new DynastyForSaleInputModel(App.siteUserID, showWatchlistedTeamsOnly, selectedPlayerID, LeagueTypeFilterList, TeamPriceFilterList));
                var teams = vm.TeamsForSale.ToList<DynastyTeamForSaleMobile>();

                DynastyTeams.ReplaceRange(teams);

                BusyGridIsVisible = false;
                IsBusy = false;
                ShowTeamsForSale = true;
            }
            catch (Exception e)
            {
                BusyGridIsVisible = false;
                IsBusy = false;
                ShowTeamsForSale = true;
                await App.Current.MainPage.DisplayAlert("Dynasty Teams For Sale",
                    "Sorry, the teams could not be loaded.", "OK");
            }
        }

        /// <summary>
        /// Opens a confirmation popup for the tapped team and waits for the result string it
        /// returns on close. The result is lower-cased first, so letter case does not matter.
        /// Results other than "cancelled" and "confirmed" fall out of the switch with no action.
        /// Any exception thrown here is caught, and nothing further happens.
        /// </summary>
        private async Task Purchase(DynastyTeamForSaleMobile team)
        {
            try
            {
                var p = new DynastyForSalePurchaseConfirmationPopup();

                // The popup gets its own new view model that carries the tapped team.
                var vm = new DynastyForSalePurchaseConfirmationPopupViewModel();
                vm.TeamForSale = team;

                p.BindingContext = vm;

                await PopupNavigation.Instance.PushAsync(p);

                // Awaiting this suspends the method until the popup closes and supplies its
                // result.
                var popupResult = await p.PopupClosedTask;

                switch (popupResult.ToLower())
                {
                    case "cancelled":
                        {
                            break;
                        }
                    case "confirmed":
                        {
                            // The purchase request carries only the user ID and the team-for-sale
                            // ID.
                            var response = await CALMEDORWebAPIService.CreateDynastyTeamForSalePurchaseRequest(new DynastyForSaleInputModel(App.siteUserID, team.DynastyTeamForSaleID));

                            // Success needs both a true Status and a positive ResultCode, and the
                            // ResultCode is then used as the purchase request ID in the route
                            // query. For example, ResultCode 42 routes to
                            // DynastyForSalePurchasePage?DynastyForSalePurchaseRequestID=42.
                            if (response.Status && response.ResultCode > 0)
                            {
                                var route = $"{nameof(DynastyForSalePurchasePage)}?DynastyForSalePurchaseRequestID={response.ResultCode}";
                                await Shell.Current.GoToAsync(route);
                            }
                            else
                            {
                                // Any other response, including a true Status with ResultCode 0,
                                // shows this alert and stays on the page.
                                await App.Current.MainPage.DisplayAlert("Create Purchase Request",
                                    "Sorry, this team is no longer available for purchase.", "OK");
                            }

                            break;
                        }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Toggles the team's watchlist mark. The local flag changes before the API call, so the
        /// bound item updates right away instead of after the call finishes.
        /// </summary>
        private async Task Watchlist(DynastyTeamForSaleMobile team)
        {
            var inputModel = new DynastyWatchListInputModel(App.siteUserID, team.DynastyTeamForSaleID);

            if (team != null)
            {
                // Only an explicit false adds the team to the watchlist; a true flag takes the
                // removal branch.
                if (team.OnUsersWatchList == false)
                {
                    team.OnUsersWatchList = true;

                    await CALMEDORWebAPIService.DynastyForSaleAddTeamToWatchlist(inputModel);
                }
                else
                {
                    team.OnUsersWatchList = false;

                    await CALMEDORWebAPIService.DynastyForSaleRemoveTeamFromWatchlist(inputModel);

                    // if we're only showing watchlisted teams, remove this from the list
                    if (showWatchlistedTeamsOnly)
                        DynastyTeams.Remove(team);
                }
            }
        }

        /// <summary>
        /// Switches to all teams: clears the watchlist flag, marks the All tab and its underline
        /// active and the watchlist tab inactive, then reloads the teams with the current filters.
        /// </summary>
        private async Task TeamsAllFilter()
        {
            showWatchlistedTeamsOnly = false;

            TeamsAllFilterStyle = (Style)App.Current.Resources["LeagueMenuActive"];
            TeamsWatchlistFilterStyle = (Style)App.Current.Resources["LeagueMenuInactive"];

            TeamsAllFilterUnderlineStyle =
                (Style)App.Current.Resources["LeagueMenuUnderlineActive"];
            TeamsWatchlistFilterUnderlineStyle =
                (Style)App.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            // The flag is set before this call because UpdateFilters reads it when it builds the
            // request.
            UpdateFilters();
        }

        /// <summary>
        /// Mirror of TeamsAllFilter. It sets the watchlist flag, makes the watchlist tab and
        /// underline active, and reloads so that only watchlisted teams come back.
        /// </summary>
        private async Task TeamsWatchlistFilter()
        {
            showWatchlistedTeamsOnly = true;

            TeamsAllFilterStyle = (Style)App.Current.Resources["LeagueMenuInactive"];
            TeamsWatchlistFilterStyle =
                (Style)App.Current.Resources["LeagueMenuActive"];

            TeamsAllFilterUnderlineStyle =
            (Style)App.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            TeamsWatchlistFilterUnderlineStyle =
            (Style)App.Current.Resources["LeagueMenuUnderlineActive"];

            UpdateFilters();
        }

        /// <summary>
        /// Handles a tap on a league-type button, where "All" is its own button. From All, tapping
        /// a type narrows the list to that type alone, and tapping All does nothing. From a subset,
        /// All restores all seven, and any other type is toggled on or off. Example: from All,
        /// Empire gives [Empire]; Rotoviz then gives [Empire, Rotoviz]; tapping both again empties
        /// the list, which resets to all seven.
        /// </summary>
        private async Task SetLeagueTypeFilter(string leagueTypeFilter)
        {
            // Toggling through Contains keeps entries distinct, so a count of seven means every
            // option as long as only the seven known names are passed.
            if (LeagueTypeFilterList.Count == 7)
            {
                if (leagueTypeFilter != "All")
                {
                    LeagueTypeFilterList.Clear();

                    LeagueTypeFilterList.Add(leagueTypeFilter);
                }
            }
            else if (leagueTypeFilter == "All")
            {
                // Clear empties the old list object before a fresh one replaces it, so anything
                // still referring to the old list, such as the temp field, sees it empty.
                LeagueTypeFilterList.Clear();

                LeagueTypeFilterList = new List<string>
                {
                    "Standard",
                    "BestBall",
                    "Superflex",
                    "SuperflexBestBall",
                    "Rotoviz",
                    "RotovizBestBall",
                    "Empire",
                };
            }
            else
            {
                if (LeagueTypeFilterList.Contains(leagueTypeFilter))
                {
                    LeagueTypeFilterList.Remove(leagueTypeFilter);
                }
                else
                {
                    LeagueTypeFilterList.Add(leagueTypeFilter);
                }
            }

            // Removing the last selected type would leave nothing to filter by, so an empty list
            // falls back to all seven, which also makes the All button active.
            if (LeagueTypeFilterList.Count == 0)
            {
                LeagueTypeFilterList = new List<string>
                {
                    "Standard",
                    "BestBall",
                    "Superflex",
                    "SuperflexBestBall",
                    "Rotoviz",
                    "RotovizBestBall",
                    "Empire",
                };
            }

            // The buttons are restyled before the reload, so they show the new selection while the
            // request runs.
            SetLeagueTypeFilterButtonStyles();

            await UpdateFilters();
        }

        /// <summary>
        /// Same tap rules as SetLeagueTypeFilter, applied to the seven price strings. Example: from
        /// All, tapping 250 gives [250]; tapping 2500 then gives [250, 2500]; tapping All restores
        /// all seven.
        /// </summary>
        private async Task SetTeamPriceFilter(string teamPriceFilter)
        {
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

                TeamPriceFilterList = new List<string>
                {
                    "77",
                    "100",
                    "250",
                    "500",
                    "750",
                    "1250",
                    "2500",
                };
            }
            else
            {
                if (TeamPriceFilterList.Contains(teamPriceFilter))
                {
                    TeamPriceFilterList.Remove(teamPriceFilter);
                }
                else
                {
                    TeamPriceFilterList.Add(teamPriceFilter);
                }
            }

            // An empty price list falls back to all seven, so every request carries at least one
            // price option.
            if (TeamPriceFilterList.Count == 0)
            {
                TeamPriceFilterList = new List<string>
                {
                    "77",
                    "100",
                    "250",
                    "500",
                    "750",
                    "1250",
                    "2500",
                };
            }

            SetTeamPriceFilterButtonStyles();

            await UpdateFilters();
        }

        /// <summary>
        /// Resets all eight league-type buttons, All included, to the inactive style. It then
        /// activates either All alone, when seven entries are present, or each listed type.
        /// Example: [BestBall, Empire] activates those two buttons and leaves All inactive. A
        /// string that is not one of the seven cases matches no button.
        /// </summary>
        private void SetLeagueTypeFilterButtonStyles()
        {
            LeagueTypeFilterAllStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterStandardStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterBestBallStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterSuperflexStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterSuperflexBBStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterRotovizStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterRotovizBBStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            LeagueTypeFilterEmpireStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];

            // Returning here keeps the individual type buttons inactive when everything is
            // selected.
            if (LeagueTypeFilterList.Count == 7)
            {
                LeagueTypeFilterAllStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                return;
            }

            foreach (string filter in LeagueTypeFilterList)
            {
                switch (filter)
                {
                    case "Standard":
                        LeagueTypeFilterStandardStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "BestBall":
                        LeagueTypeFilterBestBallStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "Superflex":
                        LeagueTypeFilterSuperflexStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "SuperflexBestBall":
                        LeagueTypeFilterSuperflexBBStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "Rotoviz":
                        LeagueTypeFilterRotovizStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "RotovizBestBall":
                        LeagueTypeFilterRotovizBBStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "Empire":
                        LeagueTypeFilterEmpireStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                }
            }
        }

        /// <summary>
        /// Same steps as SetLeagueTypeFilterButtonStyles, applied to the price buttons and using
        /// the same two style resources.
        /// </summary>
        private void SetTeamPriceFilterButtonStyles()
        {
            TeamPriceFilterAllStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter77Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter100Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter250Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter500Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter750Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter1250Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];
            TeamPriceFilter2500Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButton"];

            // With all seven prices present, only the All button is active and the per-price
            // buttons stay inactive.
            if (TeamPriceFilterList.Count == 7)
            {
                TeamPriceFilterAllStyle = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                return;
            }

            foreach (string filter in TeamPriceFilterList)
            {
                switch (filter)
                {
                    case "77":
                        TeamPriceFilter77Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "100":
                        TeamPriceFilter100Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "250":
                        TeamPriceFilter250Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "500":
                        TeamPriceFilter500Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "750":
                        TeamPriceFilter750Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "1250":
                        TeamPriceFilter1250Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                    case "2500":
                        TeamPriceFilter2500Style = (Style)App.Current.Resources["DynastyForSaleLeagueTypeFilterButtonActive"];
                        break;
                }
            }
        }

        /// <summary>
        /// Only flips the flag. The ShowLeagueFilters setter raises the row-height notices that
        /// show or collapse the filter rows.
        /// </summary>
        private async Task ShowHideLeagueFilters()
        {
            ShowLeagueFilters = !ShowLeagueFilters;
        }
    }
}
