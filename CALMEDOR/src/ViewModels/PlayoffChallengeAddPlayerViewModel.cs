/*
 * Lists playoff-challenge players for one position category so one can be added to the user's
 * roster. On appearing, it records connectivity, subscribes to connectivity changes and fetches
 * the team roster and the position's player pool. It marks pool players already rostered, or
 * sharing an NFL team with a rostered player, and filters the pool by the search text into the
 * bound FilteredPlayerPool. Later searches re-filter the cached PlayerPool without calling the API
 * again. Choosing a player either posts the add and navigates back on success, or opens the player
 * card with SourcePageID=1.
 */
using CALMEDOR.Helpers;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = MvvmHelpers.Commands.Command;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Filled from the navigation query and passed to both the pool request and the add request.
    /// </summary>
    [QueryProperty(nameof(PositionCategoryCode), nameof(PositionCategoryCode))]
    public class PlayoffChallengeAddPlayerViewModel : ViewModelBase
    {

        #region READONLY / CONSTRUCTORS / PROPERTIES

        /// <summary>
        /// Starts true, so the not-connected view stays hidden until Appearing reads the real
        /// state.
        /// </summary>
        private bool networkConnectionFound = true;
        private PlayoffChallengeConfigurationVM contestConfigurationVM;
        private string playerSearchText;
        /// <summary>
        /// Full pool from the last successful load; every filter run reads from this cached list.
        /// </summary>
        private List<CALMEDORChallengePlayerPoolPlayerVM> playerPool;
        /// <summary>
        /// Scratch list rebuilt on each filter run and handed to ReplaceRange.
        /// </summary>
        private List<CALMEDORChallengePlayerPoolPlayerVM> filteredPlayerPool;
        public string PositionCategoryCode { get; set; }
        /// <summary>
        /// NetworkConnectionNotFound is computed with no backing field, so its change is raised
        /// here by hand for bindings to refresh.
        /// </summary>
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }

        public bool NetworkConnectionNotFound => networkConnectionFound == false;

        public PlayoffChallengeConfigurationVM ContestConfigurationVM
        {
            get => contestConfigurationVM;
            set => SetProperty(ref contestConfigurationVM, value);
        }

        public string PlayerSearchText
        {
            get => playerSearchText;
            set => SetProperty(ref playerSearchText, value);
        }

        public List<CALMEDORChallengePlayerPoolPlayerVM> PlayerPool
        {
            get => playerPool;
            set => SetProperty(ref playerPool, value);
        }

        /// <summary>
        /// Bound list, updated in a single ReplaceRange call rather than item by item.
        /// </summary>
        public ObservableRangeCollection<CALMEDORChallengePlayerPoolPlayerVM> FilteredPlayerPool { get; set; }

        public AsyncCommand PageAppearingCommand { get; }

        public AsyncCommand BackCommand { get; }

        public Command SearchPlayersCommand { get; }

        public Command SearchPlayersTextChangedCommand { get; }

        public AsyncCommand<CALMEDORChallengePlayerPoolPlayerVM> AddPlayerCommand { get; }

        public AsyncCommand<CALMEDORChallengePlayerPoolPlayerVM> PlayerCardCommand { get; }

        #endregion READONLY / CONSTRUCTORS / PROPERTIES


        #region COMMANDS

        public PlayoffChallengeAddPlayerViewModel()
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

        #endregion COMMANDS

        private async Task Appearing()
        {
            try
            {
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                // Removing before adding keeps one subscription to the static event across
                // repeated appearances; removing a handler that was never added does nothing.
                Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
                IsBusy = true;
                // The pool must be loaded before filtering. If the load fails, PlayerPool keeps
                // its earlier value, and on a first visit the null list makes the filter throw
                // inside its own try, leaving the list empty.
                await getPlayerPool();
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
                // Roster first, then the pool for PositionCategoryCode, sorted by "AvgFP"
                // descending with an empty search string; the remaining arguments are passed as
                // shown.
                IEnumerable<CALMEDORChallengeRosteredPlayerVM> challengeRoster = await CALMEDORWebAPIService.GetTeamRoster(new ChallengeContestInputModel("FF_D1", App.sessionID, App.ltuid));
                PlayerSearchPagedResult playerSearchPagedResult = await CALMEDORWebAPIService.GetPlayoffChallengeFilteredPlayerPool(new ChallengeContestInputModel("FF_D1", 
                                                                    App.sessionID, 
                                                                    App.ltuid, 
                                                                     false, 
                                                                     PositionCategoryCode,
                                                                     string.Empty, 
                                                                     "AvgFP", 
                                                                     "desc",  
                                                                     0));

                // Compares every rostered player with every pool player, for example 8 × 200 =
                // 1,600 checks. Matches only set flags to true.
                foreach (CALMEDORChallengeRosteredPlayerVM rosteredPlayer in challengeRoster)
                {
                    foreach (CALMEDORChallengePlayerPoolPlayerVM poolPlayer in playerSearchPagedResult.Players)
                    {
                        if (poolPlayer.PlayerID.Equals(rosteredPlayer.PlayerID))
                        {
                            poolPlayer.PlayerOnTeamRoster = true;
                        }

                        // Labels are trimmed before comparing, so "BUF " matches "BUF".
                        if (poolPlayer.NFLTeamLabel.Trim().Equals(rosteredPlayer.NFLTeamLabel.Trim()))
                        {
                            poolPlayer.NFLTeamPlayerOnTeamRoster = true;
                        }
                    }
                }

                // Assigning the new list raises the change while it is still empty; AddRange on a
                // plain List sends no further notification.
                PlayerPool = new List<CALMEDORChallengePlayerPoolPlayerVM>();
                PlayerPool.AddRange(playerSearchPagedResult.Players);
            }
            catch (Exception ex)
            {
            }

            IsBusy = false;
        }

        private void getFilteredPlayerPool()
        {
            try
            {
                filteredPlayerPool = new List<CALMEDORChallengePlayerPoolPlayerVM>();

                foreach (CALMEDORChallengePlayerPoolPlayerVM player in PlayerPool)
                {
                    // Case-insensitive substring match; for example, "son" matches any full name
                    // containing "son" or "Son". A null or empty search keeps everyone.
                    if (string.IsNullOrEmpty(PlayerSearchText) || player.FullName.ToLower().IndexOf(PlayerSearchText.ToLower()) != -1)
                    {
                        filteredPlayerPool.Add(player);
                    }
                }

                FilteredPlayerPool.ReplaceRange(filteredPlayerPool);
            }
            catch (Exception ex)
            {
            }

        }

        #region ACTION METHODS

        private void SearchPlayers()
        {
            getFilteredPlayerPool();
        }

        /// <summary>
        /// Acts only when the text has become empty, restoring the full list and hiding the
        /// keyboard; typing non-empty text filters nothing until SearchPlayersCommand runs.
        /// </summary>
        private void SearchPlayersTextChanged()
        {
            try
            {
                if (string.IsNullOrEmpty(PlayerSearchText))
                {
                    getFilteredPlayerPool();
                    DependencyService.Get<IKeyboardHelper>().HideKeyboard();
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

            ResponseModel response = await CALMEDORWebAPIService.AddPlayerToPlayoffChallengeRoster(new ChallengeContestInputModel("FF_D1", 
                                                                                                                     App.sessionID, 
                                                                                                                     App.ltuid,
                                                                                                                     playerSelected.PlayerID,
                                                                                                                     PositionCategoryCode));

            // Result code 1 takes the success path; any other code shows the server's message as a
            // long alert and stays on the page.
            if (response.ResultCode == 1)
            {
                // Set before navigating back so it is already in place when the previous page
                // appears.
                App.returningAfterAddingPlayer = true;
                await Shell.Current.GoToAsync("..");
            }
            else
            {
                DependencyService.Get<IMessage>().LongAlert(response.Message);
            }
        }

        private async Task ShowPlayerCard(CALMEDORChallengePlayerPoolPlayerVM playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }

            // For example, league 5 and player "1234" give
            // "PlayerCardPage?SourcePageID=1&LeagueID=5&PlayerID=1234"; SourcePageID 1 makes the
            // card hide its add-button row.
            string state = $"PlayerCardPage?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(state);
        }

        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        #endregion ACTION METHODS

        #region EVENT METHODS

        /// <summary>
        /// Any access level other than Internet, such as local-only, counts as no connection.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }

        #endregion EVENT METHODS
    }
}
