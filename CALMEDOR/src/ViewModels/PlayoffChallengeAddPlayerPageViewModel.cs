/*
 * Backs a page that lists the players available for one position category in a playoff challenge,
 * lets the user narrow them by name, and adds a chosen player to the roster. On appearing, it
 * fetches the user's current roster and the pool for PositionCategoryCode from the web service. It
 * flags pool players who are already rostered or who share a team label with a rostered player,
 * then stores them in PlayerPool. Name filtering reads PlayerPool and writes FilteredPlayerPool,
 * so it is only meaningful after the pool has loaded.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(PositionCategoryCode), nameof(PositionCategoryCode))]
    [INotifyPropertyChanged]
    public partial class PlayoffChallengeAddPlayerPageViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;
        /// <summary>
        /// Filled from the Shell navigation query parameter of the same name; both the pool request
        /// and the add request send it.
        /// </summary>
        public string PositionCategoryCode { get; set; }

        public PlayoffChallengeAddPlayerPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [ObservableProperty]
        private bool isBusy;

        [ObservableProperty]
        private PlayoffChallengeConfigurationVM contestConfigurationVM;

        [ObservableProperty]
        List<CALMEDORChallengePlayerPoolPlayerVM> playerPool = new List<CALMEDORChallengePlayerPoolPlayerVM>();

        [ObservableProperty]
        private ObservableRangeCollection<CALMEDORChallengePlayerPoolPlayerVM> filteredPlayerPool = new ObservableRangeCollection<CALMEDORChallengePlayerPoolPlayerVM>();

        [ObservableProperty]
        private string playerSearchText;

        [RelayCommand]
        private async Task Appearing()
        {
            try
            {
                IsBusy= true;

                // Awaited so that filtering below runs on the freshly loaded pool; any failure is
                // swallowed and the finally block still clears IsBusy.
                await getPlayerPool();
                getFilteredPlayerPool();
            }
            catch (Exception)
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
                //get basic contest roster to compare you want to see what players are already on your roster
                ChallengeContestInputModel rosterInput = new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID);

                // Fetched before the pool so the pool's flags can be set before anything is
                // displayed.
                IEnumerable<CALMEDORChallengeRosteredPlayerVM> roster = await calmedorWebService.GetTeamRoster(rosterInput);

                //get playerpool for the postions you can select from for your calmedor contest roster
                ChallengeContestInputModel input = new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID, false, PositionCategoryCode, string.Empty, "AvgFP", "desc", 0);

                PlayerSearchPagedResult resultPage = await calmedorWebService.GetPlayoffChallengeFilteredPlayerPool(input);

                //see if any of the cards we are about to display are already on your playoff challenge roster. Flag them accordingly so user can tell at a glance
                foreach (CALMEDORChallengeRosteredPlayerVM roPlayer in roster)
                {
                    // Compares every rostered player against every pool player. Flags are only
                    // ever set to true, never cleared.
                    foreach (CALMEDORChallengePlayerPoolPlayerVM calmeDorRosteredPlayer in resultPage.Players)
                    {
                        if (calmeDorRosteredPlayer.PlayerID.Equals(roPlayer.PlayerID))
                        {
                            calmeDorRosteredPlayer.PlayerOnTeamRoster = true;
                        }
                        // Both labels are trimmed, so "DAL " matches "DAL", but the comparison is
                        // case-sensitive.
                        if (calmeDorRosteredPlayer.NFLTeamLabel.Trim().Equals(roPlayer.NFLTeamLabel.Trim()))
                        {
                            calmeDorRosteredPlayer.NFLTeamPlayerOnTeamRoster = true;
                        }
                    }
                }

                // Reached only if both calls succeed; on an exception, PlayerPool keeps its
                // previous contents.
                PlayerPool = new List<CALMEDORChallengePlayerPoolPlayerVM>();
                PlayerPool.AddRange(resultPage.Players);
            }
            catch (Exception e)
            {
            }

            IsBusy = false;
        }

        private void getFilteredPlayerPool()
        {
            try
            {
                List<CALMEDORChallengePlayerPoolPlayerVM> playersWithSearchText = new List<CALMEDORChallengePlayerPoolPlayerVM>();

                foreach (CALMEDORChallengePlayerPoolPlayerVM player in PlayerPool)
                {
                    // A null or empty search keeps every player. Otherwise it does a
                    // case-insensitive substring match, so "mah" matches "Patrick Mahomes".
                    if ((string.IsNullOrEmpty(PlayerSearchText)) || (player.FullName.ToLower().IndexOf(PlayerSearchText.ToLower()) != -1))
                    {
                        playersWithSearchText.Add(player);
                    }
                }

                // If anything above throws, FilteredPlayerPool is left as it was.
                FilteredPlayerPool.ReplaceRange(playersWithSearchText);
            }
            catch (Exception e)
            {
            }
        }

        [RelayCommand]
        private void SearchPlayers()
        {
            getFilteredPlayerPool();
        }

        [RelayCommand]
        private void SearchPlayersTextChanged()
        {
            try
            {
                // Typing does not filter live. Only clearing the text refilters, which restores
                // the full list and hides the keyboard. Otherwise the search command must be run.
                if (String.IsNullOrEmpty(PlayerSearchText))
                {
                    getFilteredPlayerPool();
                    DependencyService.Get<IKeyboardHelper>().HideKeyboard();
                }

            }
            catch (Exception)
            {
            }
        }

        [RelayCommand]
        private async Task AddPlayer(CALMEDORChallengePlayerPoolPlayerVM playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }

            // Sends the selected player's ID together with the page's current position category.
            ChallengeContestInputModel ffpsinputModel = new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID, playerSelected.PlayerID, PositionCategoryCode);

            ResponseModel addPlayerResult = await calmedorWebService.AddPlayerToPlayoffChallengeRoster(ffpsinputModel);

            // Only ResultCode 1 counts as success; any other code shows the service's message and
            // stays on this page.
            if (addPlayerResult.ResultCode == 1)
            {   //if you add a player and submit your contest to the league then we need to return to the submit page and not just the rosterpage
                // Set before navigating so the flag is already in place when the previous page
                // reappears.
                SiteSettings.ReturningAfterAddingPlayer = true;
                await Shell.Current.GoToAsync("..");
            }
            else
            {
                DependencyService.Get<IMessage>().LongAlert(addPlayerResult.Message);
            }
        }

        [RelayCommand]
        private async Task ShowPlayerCard(CALMEDORChallengePlayerPoolPlayerVM playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }

            // Builds a relative route with SourcePageID fixed at 1, the league from SiteSettings
            // and the tapped player's ID.
            string playerCardURL = $"{"playercardpage"}?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";

            await Shell.Current.GoToAsync(playerCardURL);
        }

        [RelayCommand]
        private async Task Back()
        {
            // ".." pops this page off the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }
    }
}
