/*
 * Shows the current league's standings grouped by division, and opens a team roster popup when a
 * team is tapped. Appearing records network state, subscribes to connectivity changes, loads
 * league settings to size the victory-points and record columns, then Refresh fetches the
 * standings and groups them. ShowTeamRoster sets doNotRefresh before opening the popup, so the
 * next Appearing run returns early without reloading. League, week and session come from static
 * App fields.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class StandingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by ShowTeamRoster and cleared by the next Appearing, which then returns before any
        /// web call.
        /// </summary>
        private bool doNotRefresh = false;
        private bool networkConnectionFound = true;

        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound is computed from the same field, so it is raised here
                // to keep both bindings in step.
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }

        public bool NetworkConnectionNotFound
        {
            get => !networkConnectionFound;
        }

        private int vpColumnWidth;
        public int VPColumnWidth
        {
            get { return vpColumnWidth; }
            set { SetProperty(ref vpColumnWidth, value); }
        }

        private int recordColumnWidth;
        public int RecordColumnWidth
        {
            get { return recordColumnWidth; }
            set { SetProperty(ref recordColumnWidth, value); }
        }

        public ObservableRangeCollection<LeagueDivision> Divisions { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand<StandingsForMobile> ShowTeamRosterCommand { get; }

        public StandingsViewModel()
        {
            Title = "Standings";
            Divisions = new ObservableRangeCollection<LeagueDivision>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            CloseCommand = new AsyncCommand(Close);
            ShowTeamRosterCommand = new AsyncCommand<StandingsForMobile>(ShowTeamRoster);
        }

        private async Task Appearing()
        {
            try
            {
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // do not refresh if returning from team roster popup
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }

                // reset responsive settings for leagues of a certain type
                var leagueSettings = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(App.sessionID, App.ltuid));

                // A width of 0 hides the column: a league without victory-points scoring gets 0,
                // and one with it gets 45.
                VPColumnWidth = leagueSettings.VictoryPointsScoring ? 45 : 0;
                // The record column is hidden (0) for weekly-challenge or playoff-challenge
                // leagues and is 55 wide for any other league.
                RecordColumnWidth = (leagueSettings.WeeklyChallengeLeague || leagueSettings.PlayoffChallengeLeague) ? 0 : 55;

                await Refresh();
            }
            catch (Exception ex)
            {
            }
        }

        private async Task Refresh()
        {
            if (!networkConnectionFound)
                return;

            // Cleared before the request, so the list stays empty if the call throws; the
            // exception is caught in Appearing.
            Divisions.Clear();

            // retrieve and prep data
            var standings = await CALMEDORWebAPIService.GetLeagueStandings(new LeagueInputModel(App.leagueID, App.nflWeek));

            // Grouping is built in a plain list and handed over with one AddRange, so the bound
            // collection is updated once rather than once per record.
            var divisions = new System.Collections.Generic.List<LeagueDivision>();

            foreach (var standingsRecord in standings)
            {
                // Linear lookup by DivisionID. Divisions appear in the order of their first
                // record, and records keep the server's order within each division; e.g. records
                // in divisions 2, 1, 2 give division 2 with two records, then division 1 with one.
                var division = divisions.FirstOrDefault(d => d.DivisionID == standingsRecord.DivisionID);
                if (division == null)
                {
                    division = new LeagueDivision(standingsRecord.DivisionID, standingsRecord.DivisionName);
                    divisions.Add(division);
                }

                division.StandingsRecords.Add(standingsRecord);
            }

            Divisions.AddRange(divisions);
        }

        private async Task ShowTeamRoster(StandingsForMobile standingsItem)
        {
            if (standingsItem == null)
                return;

            // turn off refresh flag before going to popup
            doNotRefresh = true;

            // The popup gets its own view model, given the current league and the tapped team's id
            // before it is pushed.
            var page = new TeamRosterPopup();
            var viewModel = new TeamRosterPopupViewModel();
            viewModel.LeagueID = App.leagueID;
            viewModel.TeamID = standingsItem.TeamID;
            page.BindingContext = viewModel;

            await PopupNavigation.Instance.PushAsync(page);
        }

        private async Task Close()
        {
            // ".." goes back one page in the Shell navigation stack.
            var route = "..";
            await Shell.Current.GoToAsync(route);
        }

        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Only updates the connection flags; the standings are not reloaded when the connection
        /// returns.
        /// </summary>
        private void Connectivity_ConnectivityChanged(System.Object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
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
    }
}
