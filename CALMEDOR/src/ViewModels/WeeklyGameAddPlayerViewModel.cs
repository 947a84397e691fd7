/*
 * Lets the user pick a player to add to a weekly contest roster for one position category, as a
 * Xamarin.Forms Shell view model. Each time the page appears it records connectivity, loads the
 * current roster and a position-filtered player pool from the web API, and flags pool players who
 * are already on the roster or share an NFL team label with a rostered player. It then copies the
 * players matching the search text into the bound collection. Searching filters the cached
 * PlayerPool locally without a new request. Adding a player posts to the API, then navigates back
 * on success or shows the API message on failure.
 */
using CALMEDOR.Constants;
using CALMEDOR.Database;
using CALMEDOR.Database.Services;
using CALMEDOR.Models;
using CALMEDOR.Services;
using CALMEDOR.Views;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Utilities;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Humanizer;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell fills PositionCategoryCode from the navigation query parameter of the same name. It
    /// must be set before Appearing runs, because it is sent as the position filter for the pool
    /// request.
    /// </summary>
    [QueryProperty(nameof(PositionCategoryCode), nameof(PositionCategoryCode))]
    public class WeeklyGameAddPlayerViewModel : ViewModelBase
    {
        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound has no backing field and is derived from this one, so
                // raising its change here keeps bindings on both properties in step.
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }
        public bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }
        private WeeklyContestConfigurationVM contestConfigurationVM;
        public WeeklyContestConfigurationVM ContestConfigurationVM
        {
            get { return contestConfigurationVM; }
            set
            {
                SetProperty(ref contestConfigurationVM, value);
            }
        }
        private string playerSearchText;
        public string PlayerSearchText
        {
            get { return playerSearchText; }
            set
            {
                SetProperty(ref playerSearchText, value);
            }
        }
        private List<CALMEDORChallengePlayerPoolPlayerVM> playerPool;
        public List<CALMEDORChallengePlayerPoolPlayerVM> PlayerPool
        {
            get { return playerPool; }
            set
            {
                SetProperty(ref playerPool, value);
            }
        }
        /// <summary>
        /// filteredPlayerPool is a scratch list rebuilt on every filter pass. FilteredPlayerPool is
        /// the bound collection and receives the result in a single ReplaceRange call.
        /// </summary>
        private List<CALMEDORChallengePlayerPoolPlayerVM> filteredPlayerPool;
        public ObservableRangeCollection<CALMEDORChallengePlayerPoolPlayerVM> FilteredPlayerPool { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public Command SearchPlayersCommand { get; }
        public Command SearchPlayersTextChangedCommand { get; }
        public AsyncCommand<CALMEDORChallengePlayerPoolPlayerVM> AddPlayerCommand { get; }
        public AsyncCommand<CALMEDORChallengePlayerPoolPlayerVM> PlayerCardCommand { get; }

        public string PositionCategoryCode { get; set; }

        public WeeklyGameAddPlayerViewModel()
        {
            Title = "Add Player";
            FilteredPlayerPool = new ObservableRangeCollection<CALMEDORChallengePlayerPoolPlayerVM>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            BackCommand = new AsyncCommand(Back);
            SearchPlayersCommand = new Command(SearchPlayers);
            SearchPlayersTextChangedCommand = new Command(SearchPlayersTextChanged);
            AddPlayerCommand = new AsyncCommand<CALMEDORChallengePlayerPoolPlayerVM>(AddPlayer);
            PlayerCardCommand = new AsyncCommand<CALMEDORChallengePlayerPoolPlayerVM>(ShowPlayerCard);
        }

        private async Task Appearing()
        {
            try
            {
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet ? true : false;
                // Appearing runs each time the page is shown. Removing the handler before adding
                // it keeps exactly one subscription instead of stacking duplicates on repeat
                // visits.
                Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                IsBusy = true;
                await getPlayerPool();
                // The filter runs only after the awaited load, so it reads the freshly loaded
                // PlayerPool. Any exception is swallowed, and IsBusy is still reset in finally.
                getFilteredPlayerPool();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task getPlayerPool()
        {
            IsBusy = true;
            try
            {
                // get current team roster
                var roster = await CALMEDOR.Services.CALMEDORWebAPIService.GetTeamRoster(new ChallengeContestInputModel(
                    "FF_D1",
                    App.sessionID,
                    App.ltuid));

                PlayerSearchPagedResult webAPICacheModelFiltered = 
                    await CALMEDOR.Services.CALMEDORWebAPIService.GetWeeklyContestFilteredPlayerPool(new ChallengeContestInputModel(
                        "FF_D1",
                        App.sessionID,
                        App.ltuid,
                        PositionCategoryCode, string.Empty, "AvgFP", "desc", 0));

                // Every roster entry is compared with every pool player, so the cost is roster
                // size times pool size; for example, 15 roster players and 200 pool players make
                // 3000 comparisons. The flags are only ever set to true here and never cleared.
                // Team labels are trimmed so surrounding whitespace does not block a match.
                foreach (var r in roster)
                {
                    foreach (var p in webAPICacheModelFiltered.Players)
                    {
                        if (p.PlayerID.Equals(r.PlayerID))
                        {
                            p.PlayerOnTeamRoster = true;
                        }

                        if (p.NFLTeamLabel.Trim().Equals(r.NFLTeamLabel.Trim()))
                        {
                            p.NFLTeamPlayerOnTeamRoster = true;
                        }
                    }
                }

                // ADD THE ORIGINAL SEARCH RESULT TO THE PLAYERPOOL
                PlayerPool = new List<CALMEDORChallengePlayerPoolPlayerVM>();
                // PlayerPool is replaced only after both requests and the flagging succeed. If any
                // step throws, the catch leaves PlayerPool at its earlier value.
                PlayerPool.AddRange(webAPICacheModelFiltered.Players);

            }

            catch (Exception ex)
            {
            }
            // IsBusy is cleared after the try/catch, so it is reset whether or not the load threw.
            IsBusy = false;
        }

        private void getFilteredPlayerPool()
        {
            try
            {
                filteredPlayerPool = new List<CALMEDORChallengePlayerPoolPlayerVM>();
                foreach (var player in PlayerPool)
                {
                    // Null or empty search text keeps every player. Otherwise the match is a
                    // case-insensitive substring test on FullName; for example, "mah" matches
                    // "Patrick Mahomes" because IndexOf returns 8 rather than -1.
                    if (String.IsNullOrEmpty(PlayerSearchText) ||
                        player.FullName.ToLower().IndexOf(PlayerSearchText.ToLower()) != -1)
                    {
                        filteredPlayerPool.Add(player);
                    }
                }

                // update collection
                FilteredPlayerPool.ReplaceRange(filteredPlayerPool);
            }
            catch (Exception ex)
            {
            }
        }

        private void SearchPlayers()
        {
            getFilteredPlayerPool();
        }

        private void SearchPlayersTextChanged()
        {
            try
            {
                // Only a cleared search box triggers a refilter here, which restores the full pool
                // and hides the keyboard. Non-empty typing waits for SearchPlayersCommand.
                if (String.IsNullOrEmpty(PlayerSearchText))
                {
                    getFilteredPlayerPool();

                    IKeyboardHelper keyboardHelper = DependencyService.Get<IKeyboardHelper>();
                    keyboardHelper.HideKeyboard();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private async Task AddPlayer(CALMEDORChallengePlayerPoolPlayerVM playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }

            // The add request sends the selected player's PlayerID together with the same
            // PositionCategoryCode used to load the pool.
            ResponseModel addResult = await CALMEDOR.Services.CALMEDORWebAPIService.AddPlayerToWeeklyChallengeRoster(new ChallengeContestInputModel(
                "FF_D1",
                App.sessionID,
                App.ltuid,
                playerSelected.PlayerID, PositionCategoryCode));

            // A ResultCode of 1 counts as success. Any other value shows addResult.Message as a
            // long alert and leaves the user on this page.
            if (addResult.ResultCode == 1)
            {
                // setting this so the roster page will refresh once we return from this page
                App.returningAfterAddingPlayer = true;
                // ".." pops back to the previous Shell page, where the returningAfterAddingPlayer
                // flag is read.
                await Shell.Current.GoToAsync("..");
            }
            else
            {
                // show the error so user knows why they couldn't get player added
                DependencyService.Get<IMessage>().LongAlert(addResult.Message);
            }
        }

        private async Task ShowPlayerCard(CALMEDORChallengePlayerPoolPlayerVM playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }

            // The player card route receives a fixed SourcePageID of 1, the league from
            // App.leagueID, and the tapped player's PlayerID as query parameters.
            string playerCardUrl = $"{nameof(PlayerCardPage)}" + $"?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(playerCardUrl);
        }

        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Any access level other than Internet counts as no connection, which switches the
            // page to its NetworkConnectionNotFound state.
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }
    }
}
