/*
 * Drives a transactions report screen. On appearing it loads the league's teams, adds an "All"
 * entry with ID 0, sets up three fixed transaction-type options, selects the user's team and the
 * current week, and then fetches transactions. After that, each change updates a single filter and
 * calls Refresh: stepping the week back or forward, or picking a team or type from a popup list.
 * Refresh builds the request from the team, week and type filters and replaces the shown records.
 * The loadingPage flag makes the popup commands do nothing while Appearing is still loading.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.Pages;
using Mopups.Services;
using Mopups.Pages;

namespace CALMEDOR.ViewModels
{
    [ObservableObject]
    public partial class TransactionsPageViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;
        /// <summary>
        /// True only while Appearing runs; both filter-change commands return at once while it is
        /// set.
        /// </summary>
        private bool loadingPage = false;

        [ObservableProperty]
        private bool isBusy;

        [ObservableProperty]
        private ObservableRangeCollection<Lookup> teams = new ObservableRangeCollection<Lookup>();

        [ObservableProperty]
        private ObservableRangeCollection<Lookup> transactionTypesOptions = new ObservableRangeCollection<Lookup>();

        [ObservableProperty]
        private int viewingWeek = 1;

        [ObservableProperty]
        private Lookup teamFilter;

        [ObservableProperty]
        private string transactionTypesFilter = "All";

        [ObservableProperty]
        private ObservableRangeCollection<TransactionsReportItemForMobile> transactionRecords = new ObservableRangeCollection<TransactionsReportItemForMobile>();

        public TransactionsPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        private async Task Appearing()
        {
            try
            {
                loadingPage = true;
                Teams.Clear();
                TransactionTypesOptions.Clear();
                // The current week is both the starting view and the upper bound that ShowNextWeek
                // allows.
                ViewingWeek = SiteSettings.NFLWeek;

                LeagueDetailsVMForMobile leagueDetailsVM = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

                LeagueDetailsVMForMobileTeamInfo j = new LeagueDetailsVMForMobileTeamInfo();
                j.TeamID = 0;
                j.TeamName = "All";
                // Inserting at index 0 lists "All" first, and its ID 0 is what Refresh sends as
                // the team ID when it is chosen.
                leagueDetailsVM.Teams.Insert(0, j);

                foreach (LeagueDetailsVMForMobileTeamInfo team in leagueDetailsVM.Teams)
                {
                    Teams.Add(new Lookup(team.TeamName, team.TeamID.ToString()));
                }

                TransactionTypesOptions.Add(new Lookup("All", "All"));
                TransactionTypesOptions.Add(new Lookup("Acquisitions", "Acquisitions"));
                TransactionTypesOptions.Add(new Lookup("Trades", "Trades"));

                // Matches the user's team ID as text, so TeamID 7 selects the entry whose
                // ShortName is "7"; with no match the filter is null.
                TeamFilter = Teams.FirstOrDefault(t => t.ShortName == SiteSettings.TeamID.ToString());
                TransactionTypesFilter = "All";

                await Refresh();
                loadingPage = false;
            }
            catch (Exception)
            {
                // Any failure while loading or during the first refresh ends here, and both flags
                // are cleared so neither stays set.
                loadingPage = false;
                IsBusy = false;
            }
        }

        /// <summary>
        /// IsBusy goes back to false only when the service call completes without an exception.
        /// </summary>
        private async Task Refresh()
        {
            IsBusy = true;

            // Lookup keeps the team ID as text in ShortName, so it is parsed back to an int for
            // the request.
            int teamID = Convert.ToInt32(TeamFilter.ShortName);

            LeagueTransactionsInputModel viewModel = new LeagueTransactionsInputModel(SiteSettings.SessionID, SiteSettings.LTUID, teamID, ViewingWeek, TransactionTypesFilter);

            CALMEDORLeagueTransactions request = await calmedorWebService.GetLeagueTransactionsVM(viewModel);

            // ReplaceRange swaps the whole list in one operation instead of adding records one at
            // a time.
            TransactionRecords.ReplaceRange(request.Transactions);

            IsBusy = false;
        }

        [RelayCommand]
        private async Task ShowPreviousWeek()
        {
            // Keeps the viewed week at 1 or higher.
            if (ViewingWeek > 1)
            {
                ViewingWeek -= 1;
                await Refresh();
            }
        }

        [RelayCommand]
        private async Task ShowNextWeek()
        {
            // With a current week of 5, viewing week 5 does not advance, so future weeks are never
            // requested.
            if (ViewingWeek < SiteSettings.NFLWeek)
            {
                ViewingWeek += 1;
                await Refresh();
            }
        }

        [RelayCommand]
        private async Task TeamFilterChanged()
        {
            int selectedTeamID;
            if (loadingPage == true)
            {
                return;
            }

            LookupListPopupViewModel popupViewModel = new LookupListPopupViewModel(calmedorWebService);
            popupViewModel.ListTitle = "Teams";
            popupViewModel.ListItems = Teams.ToList();

            LookupListPopup modalPage = new LookupListPopup(popupViewModel);

            await MopupService.Instance.PushAsync(modalPage, true);

            // The popup returns the chosen item's value as text; an empty or non-numeric result
            // leaves the filter unchanged.
            if (int.TryParse(await modalPage.PopupClosedTask, out selectedTeamID) == true)
            {
                // Choosing the team that is already selected skips the reload.
                if (selectedTeamID.ToString().Equals(TeamFilter?.ShortName) == false)
                {                    
                    TeamFilter = Teams.FirstOrDefault(t => t.ShortName == selectedTeamID.ToString());

                    await Refresh();
                }
            }
        }

        [RelayCommand]
        private async Task TransactionTypeFilterChanged()
        {
            if (loadingPage)
            {
                return;
            }

            LookupListPopupViewModel popupViewModel = new LookupListPopupViewModel(calmedorWebService);
            popupViewModel.ListTitle = "Transaction Types";
            popupViewModel.ListItems = TransactionTypesOptions.ToList();

            LookupListPopup modalPage = new LookupListPopup(popupViewModel);

            await MopupService.Instance.PushAsync(modalPage, true);

            // Holds the selected option's value, such as "Trades"; a null or empty result is
            // treated as a dismissal.
            string contractType = await modalPage.PopupClosedTask;
            if (!string.IsNullOrEmpty(contractType))
            {                
                if (contractType.Equals(TransactionTypesFilter) == false)
                {
                    TransactionTypesFilter = contractType;
                    await Refresh();
                }
            }
        }

        [RelayCommand]
        private async Task Close()
        {
            // ".." navigates Shell back one level.
            await Shell.Current.GoToAsync("..");
        }
    }
}
