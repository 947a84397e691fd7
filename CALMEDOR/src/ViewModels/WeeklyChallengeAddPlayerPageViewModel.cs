/*
 * Lets the user pick a player from a position-filtered pool and add them to a weekly challenge
 * roster. On appearing, it loads the user's roster and the pool for the PositionCategoryCode
 * passed in by navigation. It flags pool players who are rostered or share an NFL team label with
 * a rostered player, then fills the bound filtered list. Search narrows that list by a
 * case-insensitive name substring. Adding a player calls the service and goes back on success, or
 * shows the returned message otherwise.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(PositionCategoryCode), nameof(PositionCategoryCode))]
[INotifyPropertyChanged]
public partial class WeeklyChallengeAddPlayerPageViewModel : BaseViewModel
{
    [ObservableProperty]
    bool isBusy;

    /// <summary>
    /// Filled from the Shell navigation query and sent as the pool's position filter; it stays
    /// empty if navigation omits it.
    /// </summary>
    public string PositionCategoryCode { get; set; } = string.Empty;

    readonly CALMEDOR.Communications.IFFPCWebService calmedorWebService;

    [ObservableProperty]
    string playerSearchText = string.Empty;

    /// <summary>
    /// Unfiltered pool kept so searches rebuild FilteredPlayerPool locally without calling the
    /// service again.
    /// </summary>
    List<CALMEDORChallengePlayerPoolPlayerVM> PlayerPool = new List<CALMEDORChallengePlayerPoolPlayerVM>();
    
    [ObservableProperty]
    public ObservableRangeCollection<CALMEDORChallengePlayerPoolPlayerVM> filteredPlayerPool = new ObservableRangeCollection<CALMEDORChallengePlayerPoolPlayerVM> { };

    public WeeklyChallengeAddPlayerPageViewModel(CALMEDOR.Communications.IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task AppearingAsync()
    {
        try
        {
            IsBusy = true;

            // Must finish first, because filtering reads PlayerPool.
            await getPlayerPool();

            getFilteredPlayerPool();

            return;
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
            ChallengeContestInputModel inputModelRoster = new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID);

            IEnumerable<CALMEDORChallengeRosteredPlayerVM> teamRoster = await calmedorWebService.GetTeamRoster(inputModelRoster);

            ChallengeContestInputModel inputModelPlayerPool = new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID, PositionCategoryCode, string.Empty, "AvgFP", "desc", 0);

            var playerPool = await calmedorWebService.GetWeeklyContestFilteredPlayerPool(inputModelPlayerPool);

            // Compares every roster player with every pool player. The two flags are independent:
            // a pool player on the same NFL team as a different rostered player gets
            // NFLTeamPlayerOnTeamRoster but not PlayerOnTeamRoster. Labels are trimmed so padding
            // does not block a match.
            foreach(var teamRosterPlayer in teamRoster)
            {
                foreach(var playerPoolPlayer in playerPool.Players)
                {
                    if (playerPoolPlayer.PlayerID.Equals(teamRosterPlayer.PlayerID))
                        playerPoolPlayer.PlayerOnTeamRoster = true;                

                   if (playerPoolPlayer.NFLTeamLabel.Trim().Equals(teamRosterPlayer.NFLTeamLabel.Trim()))
                        playerPoolPlayer.NFLTeamPlayerOnTeamRoster = true;  
                }
            }

            // Reached only when both calls succeed; on an exception the previous pool is kept.
            PlayerPool = new List<CALMEDOR.Communications.CALMEDORChallengePlayerPoolPlayerVM>();
            
            PlayerPool.AddRange(playerPool.Players);
        }
        catch (Exception)
        { 
        }

        // Clears the busy flag before AppearingAsync runs its filter step.
        IsBusy = false;
    }

    private void getFilteredPlayerPool()
    {
        try
        {
            List<CALMEDORChallengePlayerPoolPlayerVM> filteredPlayerPoolList = new List<CALMEDORChallengePlayerPoolPlayerVM>();

            foreach(var item in PlayerPool)
            {
                // Empty text keeps every player; otherwise "smi" matches "John Smith" because both
                // sides are lowercased.
                if (String.IsNullOrEmpty(PlayerSearchText) || item.FullName.ToLower().IndexOf(PlayerSearchText.ToLower()) != -1)
                {
                    filteredPlayerPoolList.Add(item);
                }
            }

            // Swaps the whole bound collection in one operation.
            FilteredPlayerPool.ReplaceRange(filteredPlayerPoolList);
        }
        catch (Exception)
        { 
        }
    }

    [RelayCommand]
    void SearchPlayers()
    {
        getFilteredPlayerPool();
    }

    [RelayCommand]
    void SearchPlayersTextChanged()
    {
        try
        {
            // Acts only when the text is cleared, restoring the full list and hiding the keyboard;
            // typed text is applied by SearchPlayers.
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
    async Task AddPlayer(CALMEDORChallengePlayerPoolPlayerVM playerSelected)
    {
        if (playerSelected is null)
            return;

        ChallengeContestInputModel inputModel = new ChallengeContestInputModel("FF_D1", SiteSettings.SessionID, SiteSettings.LTUID, playerSelected.PlayerID, PositionCategoryCode);

        var res = await calmedorWebService.AddPlayerToWeeklyChallengeRoster(inputModel);

        // A ResultCode of 1 counts as success; the flag is recorded in shared SiteSettings before
        // going back one level.
        if (res.ResultCode == 1)
        {
            SiteSettings.ReturningAfterAddingPlayer = true;
            
            await Shell.Current.GoToAsync("..");
        }
        else
        {
            DependencyService.Get<IMessage>().LongAlert(res.Message);
        }
    }

    [RelayCommand]
    async Task ShowPlayerCard(CALMEDORChallengePlayerPoolPlayerVM playerSelected)
    {
        if (playerSelected is null)
            return;

        // The player card route gets the league and selected player IDs as query parameters.
        string uriText = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";

        await Shell.Current.GoToAsync(uriText);
    }

    [RelayCommand]
    async Task Back()
    {
        await Shell.Current.GoToAsync("..");
    }
}
