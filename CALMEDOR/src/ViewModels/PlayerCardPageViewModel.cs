/*
 * Backs a player card page whose source page, league and player IDs arrive as Shell query
 * properties. The Appearing command runs when the page shows. It sets the row heights, loads the
 * card and the watchlist state from the web service, sets the position row flags, and then selects
 * current-season stats. The season commands read PlayerCardVM, which is null until Appearing has
 * assigned it. The watchlist command asks whether the change applies to all leagues or one league,
 * calls the matching service method, and flips the button style, text and flag only if that call
 * returns without throwing.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using System.Collections.ObjectModel;


namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(SourcePageID), nameof(SourcePageID))]
    [QueryProperty(nameof(LeagueID), nameof(LeagueID))]
    [QueryProperty(nameof(PlayerID), nameof(PlayerID))]
    [INotifyPropertyChanged]
    public partial class PlayerCardPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Injected through the constructor and used to load the card, check the watchlist and save
        /// watchlist changes.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;
        public int SourcePageID { get; set; }
        public int LeagueID { get; set; }
        /// <summary>
        /// Passed unchanged into every service input model; unlike LeagueID it is not converted.
        /// </summary>
        public string PlayerID { get; set; }
        [ObservableProperty]
        PlayerCardViewModelForMobile playerCardVM;

        [ObservableProperty]
        int playerSummaryGridRowHeight = 240;

        [ObservableProperty]
        int addButtonRowHeight = 40;

        /// <summary>
        /// Starting styles are looked up from the application resources when the view model is
        /// built, so each keyed entry must exist and be a Style.
        /// </summary>
        [ObservableProperty]
        Style statsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];

        [ObservableProperty]
        Style newsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

        [ObservableProperty]
        bool statsUnderlineVisible = true;

        [ObservableProperty]
        bool newsUnderlineVisible = false;

        [ObservableProperty]
        bool showStats = true;

        [ObservableProperty]
        bool showNews = false;

        [ObservableProperty]
        bool watchlist = false;

        [ObservableProperty]
        bool showQBRows;

        [ObservableProperty]
        bool showRBRows;

        [ObservableProperty]
        bool showWRTERows;

        [ObservableProperty]
        bool showKRows;

        [ObservableProperty]
        bool showDSTRows;

        /// <summary>
        /// These starting styles are overwritten when Appearing calls ShowCurrentSeasonStats, which
        /// uses the TransparentNavLink keys instead.
        /// </summary>
        [ObservableProperty]
        Style currentSeasonStatsButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarButtonInactive"];

        [ObservableProperty]
        Style previousSeasonStatsButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarButtonActive"];

        /// <summary>
        /// Stays null until Appearing has checked the watchlist.
        /// </summary>
        [ObservableProperty]
        Style watchlistButtonStyle;

        [ObservableProperty]
        bool currentSeasonStatsUnderlineVisible = true;

        [ObservableProperty]
        bool previousSeasonStatsUnderlineVisible = false;

        [ObservableProperty]
        string watchlistText = "";

        /// <summary>
        /// Replaced with a new collection by the season commands rather than refilled, so bindings
        /// update through the property change.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<PlayerStatsForMobile> playerStats = new ObservableCollection<PlayerStatsForMobile>();

        public PlayerCardPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task Appearing()
        {
            // Only the value 1 collapses the add button row. Any other value, including the int
            // default 0 when no value is passed, gives heights 280 and 40.
            if (SourcePageID == 1) // Coming from players page
            {
                PlayerSummaryGridRowHeight = 240;
                AddButtonRowHeight = 0;
            }
            else
            {
                PlayerSummaryGridRowHeight = 280;
                AddButtonRowHeight = 40;
            }

            // Emptied before the awaited fetch, so the previous player's rows are not shown while
            // the new card loads.
            PlayerStats.Clear();
            PlayerCardVM = await calmedorWebService.GetPlayerCard(new PlayerCardInputModel(LeagueID, PlayerID));

            // Any non-empty reply counts as being on the watchlist; only an empty string means
            // not.
            if (await calmedorWebService.CheckWatchlist(new CheckWatchlistInputModel(LeagueID, PlayerID, SiteSettings.TeamID)) != string.Empty)
            {
                WatchlistButtonStyle = (Style)Application.Current.Resources["NormalButtonBorder"];
                WatchlistText = "Remove from Watchlist";
                Watchlist = true;
            }
            else
            {
                WatchlistButtonStyle = (Style)Application.Current.Resources["ActionButtonBorder"];
                WatchlistText = "Add to Watchlist";
                Watchlist = false;
            }

            // Exact, case-sensitive position codes. WR and TE share one row set, and any other
            // code leaves all five flags false.
            ShowQBRows = PlayerCardVM.Position == "QB";
            ShowRBRows = PlayerCardVM.Position == "RB";
            ShowWRTERows = (PlayerCardVM.Position == "WR" || PlayerCardVM.Position == "TE");
            ShowKRows = PlayerCardVM.Position == "PK";
            ShowDSTRows = PlayerCardVM.Position == "DF";
            // Runs last because it reads the weekly stats from the card loaded above.
            await ShowCurrentSeasonStats();
        }

        [RelayCommand]
        async Task Close()
        {
            // Navigates one level up the Shell stack, back to the calling page.
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Stats and news are exclusive: each command turns on its own style, underline and
        /// visibility and turns the other tab's off.
        /// </summary>
        [RelayCommand]
        async Task ShowPlayerStats()
        {
            StatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            NewsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            StatsUnderlineVisible = true;
            NewsUnderlineVisible = false;
            ShowStats = true;
            ShowNews = false;
        }

        [RelayCommand]
        async Task ShowPlayerNews()
        {
            StatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            NewsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            StatsUnderlineVisible = false;
            NewsUnderlineVisible = true;
            ShowStats = false;
            ShowNews = true;
        }

        [RelayCommand]
        async Task ShowCurrentSeasonStats()
        {
            CurrentSeasonStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            PreviousSeasonStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            CurrentSeasonStatsUnderlineVisible = true;
            PreviousSeasonStatsUnderlineVisible = false;

            // The collection constructor copies the current-season weekly list from the loaded
            // card.
            PlayerStats = new ObservableCollection<PlayerStatsForMobile>(PlayerCardVM.CurrentSeasonWeeklyStats);
        }

        [RelayCommand]
        async Task ShowPreviousSeasonStats()
        {
            CurrentSeasonStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            PreviousSeasonStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            CurrentSeasonStatsUnderlineVisible = false;
            PreviousSeasonStatsUnderlineVisible = true;

            PlayerStats = new ObservableCollection<PlayerStatsForMobile>(PlayerCardVM.PreviousSeasonWeeklyStats);
        }

        [RelayCommand]
        async Task WatchlistPlayer()
        {
            // DisplayAlert returns true for the accept button "All Leagues" and false for "Only
            // This League".
            bool ansConf = await ShowConfirmationAlertAsync();
            if (ansConf)
            {
                // WatchList across all leagues
                SaveWatchListInputModel saveWatchlist = new SaveWatchListInputModel();
                saveWatchlist.LeagueID = LeagueID.ToString();
                saveWatchlist.PlayerID = PlayerID;
                saveWatchlist.TeamID = SiteSettings.TeamID.ToString();
                // Sends the opposite of the current flag as text. For example, a player now on the
                // watchlist sends "False" to be removed everywhere.
                saveWatchlist.Indicator = Watchlist ? false.ToString() : true.ToString();

                try
                {
                    // If this call throws, the catch leaves the button, text and flag unchanged.
                    await calmedorWebService.SaveWatchlistPLayerAllLeagues(saveWatchlist);

                    // update buttons
                    if (Watchlist)  // What is being clicked
                    {
                        // The player was on the watchlist, so the button now offers to add them
                        // again.
                        WatchlistButtonStyle = (Style)Application.Current.Resources["ActionButton"];
                        WatchlistText = "Add to Watchlist";
                        Watchlist = false;
                    }
                    else
                    {
                        WatchlistButtonStyle = (Style)Application.Current.Resources["NormalButton"];
                        WatchlistText = "Remove from Watchlist";
                        Watchlist = true;
                    }
                }
                catch (Exception ex)
                {
                    // do nothing
                }
            }
            else
            {
                try
                {
                    // This single-league call passes no add-or-remove indicator. The local state
                    // is flipped the same way as in the all-leagues path.
                    await calmedorWebService.SaveWatchlistPLayer(new CheckWatchlistInputModel(LeagueID, PlayerID, SiteSettings.TeamID));

                    // update buttons
                    if (Watchlist)  // What is being clicked and current watchlist value
                    {
                        WatchlistButtonStyle = (Style)Application.Current.Resources["ActionButton"];
                        WatchlistText = "Add to Watchlist";
                        Watchlist = false;
                    }
                    else
                    {
                        WatchlistButtonStyle = (Style)Application.Current.Resources["NormalButton"];
                        WatchlistText = "Remove from Watchlist";
                        Watchlist = true;
                    }
                }
                catch (Exception ex)
                {
                    // do nothing
                }
            }
        }

        /// <summary>
        /// Builds its message from the flag before any change, so the question matches the action
        /// about to happen.
        /// </summary>
        private async Task<bool> ShowConfirmationAlertAsync()
        {
            string AlertMessage = "";

            if (Watchlist)
            {
                AlertMessage = "Remove player from watchlist on all leagues?";
            }
            else
            {
                AlertMessage = "Add player to watchlist for all leagues?";
            }
            // Shows the alert on the page of the application's first window.
            return await Application.Current.Windows[0].Page.DisplayAlert("Watchlist",
            AlertMessage, "All Leagues", "Only This League");
        }
    }
}
