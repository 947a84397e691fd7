/*
 * Backs a page that shows a team's future draft picks one season at a time. On its first
 * appearance it fetches the picks model from the web API service, using the app's ltuid and
 * session ID. It then selects the first season and fills PickCells with that season's cells,
 * sizing the grid to the round count plus one column. Choosing a season marks it as viewed, sets
 * the draft-order label and rebuilds the cells. The connectivity handler is attached when the page
 * appears and detached when it disappears, so both page commands must be wired for the
 * subscription to stay balanced.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Utilities;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class FutureDraftPicksViewModel: ViewModelBase
    {
        public FutureDraftPicksViewModel()
        {
            Title = "Future Draft Picks";
            PickCells = new ObservableRangeCollection<FutureDraftPicksCell>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            BackCommand = new AsyncCommand(Back);
            ChangeViewingSeasonCommand = new AsyncCommand<FutureDraftPicksSeasonVM>(ChangeViewingSeason);
        }

   
        /// <summary>
        /// Public field rather than a notifying property; once cleared, later appearances reuse the
        /// already loaded model instead of fetching again.
        /// </summary>
        public bool firstLoad = true;
        private int futurePicksColumns;
        private int futurePicksWidth;
        public int FuturePicksColumns
        {
            get => futurePicksColumns;

            set => SetProperty(ref futurePicksColumns, value);

        }
        public int FuturePicksWidth
        {
            get => futurePicksWidth;

            set => SetProperty(ref futurePicksWidth, value);

        }

        /// <summary>
        /// Position in DraftSeasons of the season on screen; updateFutureDraftPicksCells uses it
        /// and stops early when it is not below the season count.
        /// </summary>
        private int currentlyViewingSeasonIndex;

        private string draftOrderStatusLabel;
        public string DraftOrderStatusLabel
        {
            get => draftOrderStatusLabel;

            set => SetProperty(ref draftOrderStatusLabel, value);
        }

        private FutureDraftPicksVM futureDraftPicksVM;
        public FutureDraftPicksVM FutureDraftPicksVM
        {
            get => futureDraftPicksVM;

            set => SetProperty(ref futureDraftPicksVM, value);
        }

        public ObservableRangeCollection<FutureDraftPicksCell> PickCells { get; set; }


        private bool networkConnectionFound = true;

        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;

            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound has no backing field of its own, so bindings to it
                // only refresh through this extra notification.
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }

        public bool NetworkConnectionNotFound
        {
            get => !networkConnectionFound;

        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand<FutureDraftPicksSeasonVM> ChangeViewingSeasonCommand { get; }


        private async Task Appearing()
        {
            // This writes the property, so change notification is raised for the
            // connectivity bindings.
            NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
            // Every Appearing adds the handler again, so Disappearing must remove it to avoid
            // duplicate handlers across repeated visits.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            if (firstLoad)
            {
                // Cleared before the awaited request, so an Appearing that fires while the fetch
                // is still running does not start a second one.
                firstLoad = false;

                String sessionID = App.sessionID;

                FutureDraftPicksVM = await CALMEDORWebAPIService.GetFutureDraftPicksVM(new FutureDraftPicksInputModel(App.ltuid, sessionID));

                // by default start viewing the first future season's draft in the list
                if(FutureDraftPicksVM.DraftSeasons.Count > 0)
                {
                    currentlyViewingSeasonIndex = 0;
                    await ChangeViewingSeason(FutureDraftPicksVM.DraftSeasons[currentlyViewingSeasonIndex]);
                }

                // When seasons exist, this repeats the rebuild that ChangeViewingSeason just did.
                // With an empty list, index 0 is not below a count of 0, so the cells are cleared
                // and the method returns.
                updateFutureDraftPicksCells();

            }


   
        }
        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }
        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }
        private async Task ChangeViewingSeason(FutureDraftPicksSeasonVM viewSeason)
        {

            // update the currentlyViewing boolean property for all the season VMs
            int currentSeasonIndex = 0;
            // Seasons are matched by their NFLSeason value rather than by object identity. Every
            // other season is unflagged, so only one is marked as viewed, provided the season
            // values are unique.
            foreach (var seasonVM in FutureDraftPicksVM.DraftSeasons)
            {
                if(seasonVM.NFLSeason == viewSeason.NFLSeason)
                {
                    seasonVM.CurrentlyViewing = true;
                    currentlyViewingSeasonIndex = currentSeasonIndex;
                    DraftOrderStatusLabel = seasonVM.DraftOrderSet? "* Draft Order Set" : "* Draft Order Not Set";
                }
                else
                {
                    seasonVM.CurrentlyViewing = false;

                }
                currentSeasonIndex++;
            }

            updateFutureDraftPicksCells();

        }
        private void updateFutureDraftPicksCells()
        {
            // clear the cells
            PickCells.Clear(); // in case we are changing season

            if (currentlyViewingSeasonIndex >= FutureDraftPicksVM.DraftSeasons.Count)
                return;

            // Example: a season with 7 rounds gives 8 columns, and the width below becomes 8 × 120
            // = 960.
            int columns = FutureDraftPicksVM.DraftSeasons[currentlyViewingSeasonIndex].DraftRounds + 1; // take the number of rounds and add 1 to get the number of columns
            FuturePicksColumns = columns;

            // adjust the width of the collection to fit the number of columns
            FuturePicksWidth = columns * 120;

            // Adds the whole season's cells as one range operation, after the clear above.
            PickCells.AddRange(FutureDraftPicksVM.DraftSeasons[currentlyViewingSeasonIndex].PickCells,NotifyCollectionChangedAction.Add);
        }
        /// <summary>
        /// Like Appearing, this sets the property, so NetworkConnectionFound and
        /// NetworkConnectionNotFound bindings are told of the change.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Any access level other than full Internet, including constrained or local-only
            // access, counts as no connection.
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                // Connection to internet is available
                NetworkConnectionFound = true;
            }
            else
            {
                NetworkConnectionFound = false;

            }
        }

    }
}
