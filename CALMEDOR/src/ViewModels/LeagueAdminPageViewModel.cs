/*
 * Backs a league administration page. On appearing it copies the current week from site settings
 * into ViewingWeek. The search command sends the session ID and the entered league ID and name
 * filters to the injected web service, then replaces the bound result list. Picking a result opens
 * the admin draft room for that league, and Close goes back.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class LeagueAdminPageViewModel : BaseViewModel
    {
        bool loadingPage = false;

        readonly IFFPCWebService calmedorWebService;

        public LeagueAdminPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [ObservableProperty]
        Lookup teamFilter;

        [ObservableProperty]
        int viewingWeek = 1;

        [ObservableProperty]
        string searchLeagueID = string.Empty;

        [ObservableProperty]
        string searchLeagueName = string.Empty;

        [ObservableProperty]
        ObservableRangeCollection<AdminSearchLeague> filteredLeagues = new ObservableRangeCollection<AdminSearchLeague>();

        [RelayCommand]
        async Task Appearing()
        {
            try
            {
                loadingPage = true;
                // Runs each time the page appears, so the shown week follows SiteSettings.
                ViewingWeek = SiteSettings.NFLWeek;

                loadingPage = false;
  
            }
            catch (Exception exc)
            {
                // Errors are only written to the console, and the page keeps its previous values.
                Console.WriteLine(string.Format("Exception in Appearing: {0}", exc.Message));
            }

        }

        [RelayCommand]
        async Task SearchLeagues()
        {
            var leagueSearchInput = new LeagueSearchInputModel();
            leagueSearchInput.SessionID = SiteSettings.SessionID;
            leagueSearchInput.LeagueIDFilter = SearchLeagueID;
            leagueSearchInput.LeagueNameFilter = SearchLeagueName;
            // A fixed drafting-method filter limits every search, whatever the user enters.
            leagueSearchInput.DraftingMethodFilter = "MD";

            var results = await calmedorWebService.AdminLeagueSearch(leagueSearchInput);

            // Clearing first makes each search replace the earlier results instead of appending to
            // them.
            FilteredLeagues.Clear();
            FilteredLeagues.AddRange(results,System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        }

        [RelayCommand]
        async Task OpenAdminDraftRoom(AdminSearchLeague league)
        {
            // Builds a Shell route with a query parameter; for example, league 42 gives
            // "draftroomadminmodepage?LeagueID=42".
            var leagueInfoURL = $"{"draftroomadminmodepage"}?LeagueID={league.LeagueID}";

            await Shell.Current.GoToAsync(leagueInfoURL);
 
        }

        [RelayCommand]
        async Task Close()
        {
            // ".." pops back to the previous page on the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }
    }
}
