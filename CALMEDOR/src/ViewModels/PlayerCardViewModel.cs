/*
 * Drives a player detail screen reached through Shell navigation. Query parameters supply the
 * source page, league and player. On appearing, it loads the player's card from the web API,
 * checks whether the current team watches the player, and chooses which position-specific stat
 * rows to show. Two pairs of toggle commands switch between the stats and news panels and between
 * current- and previous-season weekly stats by flipping paired style, underline and visibility
 * properties. The season toggles refill the shared PlayerStats collection from the loaded card, so
 * they depend on Appearing having set PlayerCardVM first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell assigns these three properties from the navigation query string, such as the route
    /// built by the add-player screen, which passes SourcePageID=1; Appearing reads them.
    /// </summary>
    [QueryProperty(nameof(SourcePageID), nameof(SourcePageID))]
    [QueryProperty(nameof(LeagueID), nameof(LeagueID))]
    [QueryProperty(nameof(PlayerID), nameof(PlayerID))]
    public class PlayerCardViewModel : ViewModelBase
    {

        #region READONLY / CONSTRUCTORS / PROPERTIES

        /// <summary>
        /// Card data from the last Appearing call; the season toggles read its weekly stat lists,
        /// so it stays null until the first load finishes.
        /// </summary>
        private PlayerCardViewModelForMobile playerCardVM;
        /// <summary>
        /// Starting layout only; Appearing overwrites both heights according to SourcePageID.
        /// </summary>
        private int playerSummaryGridRowHeight = 240;
        private int addButtonRowHeight = 40;
        /// <summary>
        /// These styles are looked up in the application resources when the view model is
        /// constructed, so the keys must already be defined at that point.
        /// </summary>
        private Style statsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
        private Style newsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        private bool statsUnderlineVisible = true;
        private bool newsUnderlineVisible = false;
        private bool showStats = true;
        private bool showNews = false;
        private bool watchlist = false;
        private bool showQBRows = false;
        private bool showRBRows = false;
        private bool showWRTERows = false;
        private bool showKRows = false;
        private bool showDSTRows = false;
        /// <summary>
        /// Starting values only; ShowCurrentSeasonStats, called at the end of Appearing, replaces
        /// both styles with the navigation-link styles.
        /// </summary>
        private Style currentSeasonStatsButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarButtonInactive"];
        private Style previousSeasonStatsButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarButtonActive"];
        private bool currentSeasonStatsUnderlineVisible = true;
        private bool previousSeasonStatsUnderlineVisible = false;
        /// <summary>
        /// Text and button style are both set by Appearing from the watchlist lookup; the style has
        /// no initial value.
        /// </summary>
        private string watchlistText = "";
        private Style watchlistButtonStyle;

        /// <summary>
        /// Appearing collapses the add-button row only for 1; any other value, including the
        /// default 0, shows it.
        /// </summary>
        public int SourcePageID { get; set; } = 0;

        public int LeagueID { get; set; } = 0;

        public string PlayerID { get; set; } = "";

        public PlayerCardViewModelForMobile PlayerCardVM
        {
            get => playerCardVM;
            set => SetProperty(ref playerCardVM, value);
        }

        public int PlayerSummaryGridRowHeight
        {
            get => playerSummaryGridRowHeight;
            set => SetProperty(ref playerSummaryGridRowHeight, value);
        }

        public int AddButtonRowHeight
        {
            get => addButtonRowHeight;
            set => SetProperty(ref addButtonRowHeight, value);
        }

        public Style StatsButtonStyle
        {
            get => statsButtonStyle;
            set => SetProperty(ref statsButtonStyle, value);
        }

        public Style NewsButtonStyle
        {
            get => newsButtonStyle;
            set => SetProperty(ref newsButtonStyle, value);
        }

        public bool StatsUnderlineVisible
        {
            get => statsUnderlineVisible;
            set => SetProperty(ref statsUnderlineVisible, value);
        }

        public bool NewsUnderlineVisible
        {
            get => newsUnderlineVisible;
            set => SetProperty(ref newsUnderlineVisible, value);
        }

        public bool ShowStats
        {
            get => showStats;
            set => SetProperty(ref showStats, value);
        }

        public bool ShowNews
        {
            get => showNews;
            set => SetProperty(ref showNews, value);
        }

        public bool ShowQBRows
        {
            get => showQBRows;
            set => SetProperty(ref showQBRows, value);
        }

        public bool ShowRBRows
        {
            get => showRBRows;
            set => SetProperty(ref showRBRows, value);
        }

        public bool ShowWRTERows
        {
            get => showWRTERows;
            set => SetProperty(ref showWRTERows, value);
        }

        public bool ShowKRows
        {
            get => showKRows;
            set => SetProperty(ref showKRows, value);
        }

        public bool ShowDSTRows
        {
            get => showDSTRows;
            set => SetProperty(ref showDSTRows, value);
        }

        public Style CurrentSeasonStatsButtonStyle
        {
            get => currentSeasonStatsButtonStyle;
            set => SetProperty(ref currentSeasonStatsButtonStyle, value);
        }

        public Style PreviousSeasonStatsButtonStyle
        {
            get => previousSeasonStatsButtonStyle;
            set => SetProperty(ref previousSeasonStatsButtonStyle, value);
        }

        public Style WatchlistButtonStyle
        {
            get => watchlistButtonStyle;
            set => SetProperty(ref watchlistButtonStyle, value);
        }

        public bool CurrentSeasonStatsUnderlineVisible
        {
            get => currentSeasonStatsUnderlineVisible;
            set => SetProperty(ref currentSeasonStatsUnderlineVisible, value);
        }

        public bool PreviousSeasonStatsUnderlineVisible
        {
            get => previousSeasonStatsUnderlineVisible;
            set => SetProperty(ref previousSeasonStatsUnderlineVisible, value);
        }

        /// <summary>
        /// Bound list of weekly stats; it is cleared and refilled rather than replaced, so bindings
        /// keep the same instance.
        /// </summary>
        public ObservableRangeCollection<PlayerStatsForMobile> PlayerStats { get; set; }

        /// <summary>
        /// Whether the player is currently watched; it picks the confirmation wording, the
        /// indicator sent for all leagues and the direction of the toggle.
        /// </summary>
        public bool Watchlist
        {
            get => watchlist;
            set => SetProperty(ref watchlist, value);
        }

        public string WatchlistText
        {
            get => watchlistText;
            set => SetProperty(ref watchlistText, value);
        }

        public AsyncCommand PageAppearingCommand { get;}

        public AsyncCommand CloseCommand { get; }

        public AsyncCommand ShowPlayerStatsCommand { get; }
        
        public AsyncCommand ShowPlayerNewsCommand { get; }

        public AsyncCommand ShowCurrentSeasonStatsCommand { get; }

        public AsyncCommand ShowPreviousSeasonStatsCommand { get; }

        public AsyncCommand WatchlistCommand { get; }

        #endregion READONLY / CONSTRUCTORS / PROPERTIES

        #region COMMANDS


        /// <summary>
        /// PlayerStats is created here, before any command can run, so Appearing and the season
        /// toggles can clear it without a null check.
        /// </summary>
        public PlayerCardViewModel()
        {
            Title = "Player Card";
            PlayerStats = new ObservableRangeCollection<PlayerStatsForMobile>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            CloseCommand = new AsyncCommand(ClosePlayerCard);
            ShowPlayerStatsCommand = new AsyncCommand(ShowPlayerStats);
            ShowPlayerNewsCommand = new AsyncCommand(ShowPlayerNews);
            ShowCurrentSeasonStatsCommand = new AsyncCommand(ShowCurrentSeasonStats);
            ShowPreviousSeasonStatsCommand = new AsyncCommand(ShowPreviousSeasonStats);
            WatchlistCommand = new AsyncCommand(WatchlistPlayer);
        }

        #endregion COMMANDS

        #region ACTION METHODS
        private async Task Appearing()
        {

            // For example, SourcePageID 1 gives a 240 summary row and a hidden add row of 0; any
            // other value gives 280 and 40.
            if (SourcePageID == 1)
            {
                PlayerSummaryGridRowHeight = 240;
                AddButtonRowHeight = 0;
            }
            else
            {
                PlayerSummaryGridRowHeight = 280;
                AddButtonRowHeight = 40;
            }

            // Emptied before the network calls so the previous player's rows are gone while the
            // new card loads.
            PlayerStats.Clear();
            // Awaited before the position checks below, which dereference PlayerCardVM.
            PlayerCardVM = await CALMEDORWebAPIService.GetPlayerCard(new PlayerCardInputModel(LeagueID, PlayerID));
            // see if player exists in league watchlist
            string playerID = await CALMEDORWebAPIService.CheckWatchlist(new CheckWatchlistInputModel(LeagueID, PlayerID, App.teamID));

            // Any result other than the empty string is treated as the player being on this
            // league's watchlist.
            if (playerID != string.Empty)
            {
                WatchlistButtonStyle = (Style)Application.Current.Resources["NormalButton"];
                WatchlistText = "Remove from Watchlist";
                Watchlist = true;
            }
            else
            {
                WatchlistButtonStyle = (Style)Application.Current.Resources["ActionButton"];
                WatchlistText = "Add to Watchlist";
                Watchlist = false;
            }

            // Each known code turns on exactly one group, with WR and TE sharing rows; a code
            // outside QB, RB, WR, TE, PK and DF leaves every group hidden.
            ShowQBRows = PlayerCardVM.Position == "QB";
            ShowRBRows = PlayerCardVM.Position == "RB";
            ShowWRTERows = PlayerCardVM.Position == "WR" || PlayerCardVM.Position == "TE";
            ShowKRows = PlayerCardVM.Position == "PK";
            ShowDSTRows = PlayerCardVM.Position == "DF";
            // The task is discarded, but ShowCurrentSeasonStats contains no await, so it runs to
            // completion here and resets the season tab on every appearance.
            _ = ShowCurrentSeasonStats();
        }

        /// <summary>
        /// ".." pops one level off the Shell navigation stack.
        /// </summary>
        private async Task ClosePlayerCard()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// This and ShowPlayerNews set the same six properties to mirror-image values, so exactly
        /// one panel, underline and active style shows at a time.
        /// </summary>
        private async Task ShowPlayerStats()
        {
            StatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            NewsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            StatsUnderlineVisible = true;
            NewsUnderlineVisible = false;
            ShowStats = true;
            ShowNews = false;
        }

        private async Task ShowPlayerNews()
        {
            StatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            NewsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            StatsUnderlineVisible = false;
            NewsUnderlineVisible = true;
            ShowStats = false;
            ShowNews = true;
        }

        /// <summary>
        /// Needs PlayerCardVM to be loaded; Clear followed by AddRange swaps the bound rows for
        /// this season's weeks.
        /// </summary>
        private async Task ShowCurrentSeasonStats()
        {
            CurrentSeasonStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            PreviousSeasonStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            CurrentSeasonStatsUnderlineVisible = true;
            PreviousSeasonStatsUnderlineVisible = false;
            PlayerStats.Clear();
            PlayerStats.AddRange(PlayerCardVM.CurrentSeasonWeeklyStats);
        }

        /// <summary>
        /// Mirror of ShowCurrentSeasonStats, filling the rows from the previous season's weekly
        /// stats.
        /// </summary>
        private async Task ShowPreviousSeasonStats()
        {
            CurrentSeasonStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            PreviousSeasonStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            CurrentSeasonStatsUnderlineVisible = false;
            PreviousSeasonStatsUnderlineVisible = true;
            PlayerStats.Clear();
            PlayerStats.AddRange(PlayerCardVM.PreviousSeasonWeeklyStats);
        }

        /// <summary>
        /// The dialog returns true for "All Leagues" and false for "Only This League". Both
        /// branches flip the button style, label and flag only after the API call returns, so a
        /// thrown exception leaves the displayed state unchanged.
        /// </summary>
        private async Task WatchlistPlayer()
        {
            bool allLeagues = await ShowConfirmationAlertAsync();

            if (allLeagues)
            {
                SaveWatchListInputModel inputModel = new SaveWatchListInputModel();
                inputModel.LeagueID = LeagueID.ToString();
                inputModel.PlayerID = PlayerID;
                inputModel.TeamID = App.teamID.ToString();
                // The indicator is the new state as text: a watched player (Watchlist true) sends
                // "False" to remove, and an unwatched one sends "True".
                inputModel.Indicator = Watchlist ? "False" : "True";

                try
                {
                    await CALMEDORWebAPIService.SaveWatchlistPLayerAllLeagues(inputModel);
                    // The flip runs from the value held before the call, turning Add into Remove
                    // and the reverse.
                    if (Watchlist)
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
                catch (Exception e)
                {
                }
            }
            else
            {
                try
                {
                    // This call passes only league, player and team, with no add or remove
                    // indicator; the local flip below still follows the current Watchlist value.
                    await CALMEDORWebAPIService.SaveWatchlistPLayer(new CheckWatchlistInputModel(LeagueID, PlayerID, App.teamID));
                    if (Watchlist)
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
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// The title wording follows the current Watchlist value; DisplayAlert's accept button is
        /// "All Leagues", so true means every league.
        /// </summary>
        private async Task<bool> ShowConfirmationAlertAsync()
        {
            string title = "";

            if (Watchlist)
            {
                title = "Remove player from watchlist on all leagues?";
            }
            else
            {
                title = "Add player to watchlist for all leagues?";
            }

            return await App.Current.MainPage.DisplayAlert("Watchlist", title, "All Leagues", "Only This League");
        }

        #endregion ACTION METHODS

    }
}
