/*
 * Supports an admin screen for finding leagues and opening their draft room in admin mode.
 * Appearing fills the team and transaction-type choices from the current league and preselects the
 * user's own team. SearchLeagues queries leagues by ID and name text, and OpenAdminDraftRoom
 * navigates using the chosen league's ID. The connectivity flag, set in Appearing and by the
 * connectivity handler, gates Refresh and OpenAdminDraftRoom but not SearchLeagues.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using System.Threading.Tasks;
using CALMEDOR.Views;
using Xamarin.Forms;
using Xamarin.Essentials;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers.Commands;

namespace CALMEDOR.ViewModels
{
    public class LeagueAdminViewModel : ViewModelBase
    {
        bool networkConnectionFound = true;
        bool loadingPage = false;
        /// <summary>
        /// Starts at 1 and is set to App.nflWeek on each Appearing.
        /// </summary>
        int viewingWeek = 1;
        /// <summary>
        /// Holds a Teams entry whose ShortName is a team ID as text; it is null when the user's
        /// team is not in the list.
        /// </summary>
        Lookup teamFilter;
        string searchLeagueID = string.Empty;
        string searchLeagueName = string.Empty;

        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }

        public bool NetworkConnectionNotFound
        {
            get => !(networkConnectionFound);
        }

        public MvvmHelpers.ObservableRangeCollection<Lookup> Teams { get; set; }
        public MvvmHelpers.ObservableRangeCollection<Lookup> TransactionTypesOptions { get; set; }

        public int ViewingWeek
        {
            get => viewingWeek;
            set
            {
                SetProperty(ref viewingWeek, value);
            }
        }

        public Lookup TeamFilter
        {
            get => teamFilter;
            set
            {
                SetProperty(ref teamFilter, value);
            }
        }

        public string SearchLeagueID
        {
            get => searchLeagueID;
            set
            {
                SetProperty(ref searchLeagueID, value);
            }
        }

        public string SearchLeagueName
        {
            get => searchLeagueName;
            set
            {
                SetProperty(ref searchLeagueName, value);
            }
        }

        public MvvmHelpers.ObservableRangeCollection<AdminSearchLeague> FilteredLeagues { get; set; }

        public AsyncCommand PageAppearingCommand { get; }

        public AsyncCommand CloseCommand { get; }

        public AsyncCommand SearchLeaguesCommand { get; }

        public AsyncCommand<AdminSearchLeague> OpenAdminDraftRoomCommand { get; }

        public LeagueAdminViewModel()
        {
            Title = "League Admin";

            FilteredLeagues = new MvvmHelpers.ObservableRangeCollection<AdminSearchLeague>();
            Teams = new MvvmHelpers.ObservableRangeCollection<Lookup>();
            TransactionTypesOptions = new MvvmHelpers.ObservableRangeCollection<Lookup>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            CloseCommand = new AsyncCommand(Close);
            SearchLeaguesCommand = new AsyncCommand(SearchLeagues);
            OpenAdminDraftRoomCommand = new AsyncCommand<AdminSearchLeague>(OpenAdminDraftRoom);
        }

        async Task Appearing()
        {
            try
            {
                loadingPage = true;

                // Writes the field rather than NetworkConnectionFound, so no change notification
                // is raised here for either network property.
                networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // Both lists are cleared before refilling so that repeated Appearings do not
                // duplicate entries.
                this.Teams.Clear();
                this.TransactionTypesOptions.Clear();

                ViewingWeek = App.nflWeek;

                var leagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(App.sessionID, App.ltuid));

                // A synthetic "All" team with ID 0 is inserted at the front of the returned list
                // itself, so Teams starts with "All" and then lists the league's teams in server
                // order. Each Lookup's ShortName is the team ID as text, for example "0" for All.
                var allTeams = new LeagueDetailsVMForMobileTeamInfo() { TeamID = 0, TeamName = "All" };
                leagueDetails.Teams.Insert(0, allTeams);

                foreach (var t in leagueDetails.Teams)
                {
                    this.Teams.Add(new Lookup(t.TeamName, t.TeamID.ToString()));
                }

                this.TransactionTypesOptions.Add(new Lookup("All", "All"));
                this.TransactionTypesOptions.Add(new Lookup("Acquisitions", "Acquisitions"));
                this.TransactionTypesOptions.Add(new Lookup("Trades", "Trades"));

                // Preselects the user's team by matching App.teamID as text, so teamID 7 matches
                // ShortName "7"; with no match, TeamFilter becomes null.
                TeamFilter = Teams.FirstOrDefault(t => t.ShortName == App.teamID.ToString());

                await Refresh();

                loadingPage = false;
            }
            catch (Exception)
            {
            }
        }

        async Task Refresh()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            IsBusy = true;

            IsBusy = false;
        }

        async Task SearchLeagues()
        {
            // Sends the ID and name text as typed, plus a fixed drafting-method filter of "MD";
            // this call does not check the connectivity flag.
            var response = await CALMEDORWebAPIService.AdminLeagueSearch(new LeagueSearchInputModel()
            {
                SessionID = App.sessionID,
                LeagueIDFilter = this.SearchLeagueID,
                LeagueNameFilter = this.SearchLeagueName,
                DraftingMethodFilter = "MD"
            });

            // The previous results are cleared first, so each search replaces the list; AddRange
            // then raises an Add notification for the new items.
            this.FilteredLeagues.Clear();
            this.FilteredLeagues.AddRange(response, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        }

        async Task OpenAdminDraftRoom(AdminSearchLeague league)
        {
            if (!networkConnectionFound)
            {
                return;
            }

            // Builds a Shell route with the league ID as a query parameter; for example, league 42
            // becomes "DraftRoomAdminModePage?LeagueID=42".
            var navParameter = $"{nameof(DraftRoomAdminModePage)}?LeagueID={league.LeagueID}";
            await Shell.Current.GoToAsync(navParameter);
        }

        async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Updates the field only, so bindings on the network properties are not notified by this
        /// handler; the new value takes effect on the next Refresh or draft-room request.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
            }
            else
            {
                networkConnectionFound = false;
            }
        }
    }
}
