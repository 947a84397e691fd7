/*
 * Shows a league's transactions for one week, filtered by team and by transaction type, and lets
 * the user step between weeks and change filters through popup lists. Appearing fills the team and
 * type option lists, sets the week to App.nflWeek and the team to App.teamID, then calls Refresh.
 * Every later week or filter change also ends in Refresh, which fetches records from the web API
 * with the current filters and replaces TransactionRecords. The network flag, kept current by a
 * connectivity handler, and the loadingPage flag, which blocks the filter popups while Appearing
 * runs, are the shared state.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.ViewModels
{
    public class TransactionsViewModel : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// True while Appearing builds the option lists. Both filter-change methods return at once
        /// while it is set, so a popup cannot open against half-filled lists.
        /// </summary>
        private bool loadingPage = false;
        private Lookup teamFilter;
        private bool networkConnectionFound = true;
        /// <summary>
        /// Week shown. The previous and next commands keep it between 1 and App.nflWeek.
        /// </summary>
        private int viewingWeek = 1;
        private string transactionTypesFilter = "All";

        #endregion

        #region Public Properties
        public bool NetworkConnectionFound { get => networkConnectionFound; set { SetProperty(ref networkConnectionFound, value); OnPropertyChanged("NetworkConnectionNotFound"); } }
        public bool NetworkConnectionNotFound { get => !networkConnectionFound; }


        public MvvmHelpers.ObservableRangeCollection<Lookup> Teams { get; set; }
        public MvvmHelpers.ObservableRangeCollection<Lookup> TransactionTypesOptions { get; set; }
        public int ViewingWeek { get => viewingWeek; set => SetProperty(ref viewingWeek, value); }
        public Lookup TeamFilter { get => teamFilter; set => SetProperty(ref teamFilter, value); }
        public string TransactionTypesFilter { get => transactionTypesFilter; set => SetProperty(ref transactionTypesFilter, value); }
        public MvvmHelpers.ObservableRangeCollection<TransactionsReportItemForMobile> TransactionRecords { get; set; }

        #endregion

        #region Commands

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand ShowPreviousWeekCommand { get; }
        public AsyncCommand ShowNextWeekCommand { get; }
        public AsyncCommand TeamFilterChangedCommand { get; }
        public AsyncCommand TransactionTypeFilterChangedCommand { get; }

        #endregion
        
        #region Constructor

        public TransactionsViewModel()
        {
            this.Title = "Transactions";

            Teams = new MvvmHelpers.ObservableRangeCollection<Lookup>();
            TransactionTypesOptions = new MvvmHelpers.ObservableRangeCollection<Lookup>();
            TransactionRecords = new MvvmHelpers.ObservableRangeCollection<TransactionsReportItemForMobile>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            CloseCommand = new AsyncCommand(Close);
            ShowPreviousWeekCommand = new AsyncCommand(ShowPreviousWeek);
            ShowNextWeekCommand = new AsyncCommand(ShowNextWeek);
            TeamFilterChangedCommand = new AsyncCommand(TeamFilterChanged);
            TransactionTypeFilterChangedCommand = new AsyncCommand(TransactionTypeFilterChanged);
        }

        #endregion

        #region Private Members

        private async Task Appearing()
        {
            try
            {
                loadingPage = true;
                // Snapshot of connectivity at appearance. Afterwards the ConnectivityChanged
                // handler keeps this field current, and Refresh skips the web call while it is
                // false.
                networkConnectionFound = Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet ? true : false;

                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // Both option lists are cleared first, so a repeat appearance rebuilds them
                // instead of appending duplicates.
                Teams.Clear();
                TransactionTypesOptions.Clear();
                ViewingWeek = App.nflWeek;

                var leagueInfo = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(App.sessionID, App.ltuid));
                var allTeamsItem = new LeagueDetailsVMForMobileTeamInfo();
                allTeamsItem.TeamID = 0;
                allTeamsItem.TeamName = "All";
                // A sentinel team with ID 0 and name All goes first, so the team popup offers an
                // unfiltered choice ahead of the league's own teams.
                leagueInfo.Teams.Insert(0, allTeamsItem);

                foreach (var team in leagueInfo.Teams)
                {
                    Teams.Add(new Lookup(team.TeamName, team.TeamID.ToString()));
                }

                TransactionTypesOptions.Add(new Lookup("All", "All"));
                TransactionTypesOptions.Add(new Lookup("Acquisitions", "Acquisitions"));
                TransactionTypesOptions.Add(new Lookup("Trades", "Trades"));

                // Preselects the entry whose ShortName equals the user's own team ID as text.
                // FirstOrDefault gives null when none matches.
                TeamFilter = Teams.FirstOrDefault(t => t.ShortName == App.teamID.ToString());
                TransactionTypesFilter = "All";

                await Refresh();

                // If loading throws, this line is skipped and the catch clears loadingPage and
                // IsBusy instead.
                loadingPage = false;
            }
            catch (Exception e)
            {
                loadingPage = false;
                IsBusy = false;
                await Shell.Current.DisplayAlert("Error", e.Message, "OK");
            }
        }

        /// <summary>
        /// Fetches transactions for the current team, week and type filters and swaps them into
        /// TransactionRecords in one ReplaceRange call. It returns without change when offline.
        /// IsBusy is set around the call, and if the call throws, only Appearing's catch resets it.
        /// </summary>
        private async Task Refresh()
        {

            if (!networkConnectionFound)
                return;

            IsBusy = true;

            // Parses the selected lookup's ShortName, the same text this class matches against
            // team IDs, as the team ID for the request.
            int teamID = Convert.ToInt32(TeamFilter.ShortName);

            var leagueTransactions = await CALMEDORWebAPIService.GetLeagueTransactionsVM(new LeagueTransactionsInputModel(App.sessionID, App.ltuid,
                                                  teamID, ViewingWeek, TransactionTypesFilter));

            TransactionRecords.ReplaceRange(leagueTransactions.Transactions);

            IsBusy = false;
        }

        private async Task ShowPreviousWeek()
        {
            // Lower bound: at week 1 the command does nothing and no request is made.
            if (ViewingWeek > 1)
            {
                ViewingWeek = ViewingWeek - 1;
                await Refresh();

            }
        }

        private async Task ShowNextWeek()
        {
            // Upper bound is App.nflWeek, the week Appearing starts on, so the user can step back
            // and forward again but never past it. For example, with nflWeek 5 and ViewingWeek 5,
            // nothing happens.
            if (ViewingWeek < App.nflWeek)
            {
                ViewingWeek = ViewingWeek + 1;
                await Refresh();

            }
        }

        private async Task TeamFilterChanged()
        {

            // Ignored while Appearing is still loading, the same guard the type filter uses.
            if (loadingPage == true)
                return;

            var modalPage = new LookupListPopup();
            LookupListPopupViewModel teamLookup = new LookupListPopupViewModel
            {
                ListTitle = "Teams",
                ListItems = Teams.ToList(),
            };

            modalPage.BindingContext = teamLookup;

            await PopupNavigation.Instance.PushAsync(modalPage);
            // The popup's closed task yields the chosen item as a string. Awaiting it suspends
            // this method until the popup closes.
            string stringResult = await modalPage.PopupClosedTask;
            int intResult;
            // TryParse rejects an empty or non-numeric result, for example when nothing was
            // chosen, so the filter stays as it was.
            var result = int.TryParse(stringResult, out intResult);

            // Only a different team triggers a new lookup and a Refresh, so choosing the current
            // team again makes no request. The ?. lets the comparison run when no team is
            // selected.
            if (result == true && intResult.ToString() != TeamFilter?.ShortName)
            {
                TeamFilter = Teams.FirstOrDefault(t => t.ShortName == intResult.ToString());
                await Refresh();
            }
        }

        private async Task TransactionTypeFilterChanged()
        {

            if (loadingPage == true)
                return;

            var modalPage = new LookupListPopup();
            LookupListPopupViewModel transactionTypeLookup = new LookupListPopupViewModel
            {
                ListTitle = "Transaction Types",
                ListItems = TransactionTypesOptions.ToList(),
            };

            modalPage.BindingContext = transactionTypeLookup;

            await PopupNavigation.Instance.PushAsync(modalPage);
            var stringResult = await modalPage.PopupClosedTask;

            // An empty or null result, or the type already in effect, leaves the filter alone and
            // skips the request. Otherwise the returned string becomes the type filter that
            // Refresh sends.
            if (!string.IsNullOrEmpty(stringResult) && stringResult != TransactionTypesFilter)
            {
                TransactionTypesFilter = stringResult;
                await Refresh();
            }
        }

        private async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;

        }

        /// <summary>
        /// Writes the backing field directly, so Refresh sees the change without a property-changed
        /// notification.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
                this.networkConnectionFound = true;
            else
                this.networkConnectionFound = false;
        }

        #endregion
    }
}
