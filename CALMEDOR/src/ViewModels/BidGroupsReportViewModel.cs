/*
 * Drives the FAAB results page. For the selected NFL week, it loads results from the web API into
 * FAABResultsPageVM. The previous and next commands move ViewingWeek within 1 to App.nflWeek and
 * reload. On the first appearance the week is set to App.nflWeek before loading; later appearances
 * only re-check connectivity and resubscribe. Regaining internet access starts a reload.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using CALMEDOR.Shared.Models;
using CALMEDOR.Services;
using CALMEDOR.Views;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using MvvmHelpers;
using MvvmHelpers.Commands;

namespace CALMEDOR.ViewModels
{
    public class BidGroupsReportViewModel : ViewModelBase
    {
        /// <summary>
        /// FAABRunDates is filled only while empty, so it keeps the dates from the first successful
        /// load.
        /// </summary>
        public ObservableRangeCollection<FAABResultsDate> FAABRunDates { get; set; }
        public ObservableRangeCollection<BidGroupReportItem> WinningBids { get; set; }

        FAABResultsVM faabResultsPageVM;
        public FAABResultsVM FAABResultsPageVM
        {
            get { return faabResultsPageVM; }
            set { SetProperty(ref faabResultsPageVM, value, nameof(FAABResultsPageVM)); }
        }

        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set
            {
                SetProperty(ref networkConnectionFound, value, nameof(NetworkConnectionFound));
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }

        /// <summary>
        /// The default of 1 is replaced by App.nflWeek on the first appearance.
        /// </summary>
        int viewingWeek = 1;
        public int ViewingWeek
        {
            get { return viewingWeek; }
            set { SetProperty(ref viewingWeek, value, nameof(ViewingWeek)); }
        }

        public bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand ShowPreviousWeekCommand { get; }
        public AsyncCommand ShowNextWeekCommand { get; }

        /// <summary>
        /// This is cleared after the first Appearing, so returning to the page keeps the week the
        /// user had selected and skips the automatic load.
        /// </summary>
        public bool firstLoad = true;
        bool networkConnectionFound = true;

        public BidGroupsReportViewModel()
        {
            Title = "FAAB Results";

            FAABRunDates = new ObservableRangeCollection<FAABResultsDate>();
            WinningBids = new ObservableRangeCollection<BidGroupReportItem>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            RefreshCommand = new AsyncCommand(Refresh);
            CloseCommand = new AsyncCommand(Close);
            ShowPreviousWeekCommand = new AsyncCommand(ShowPreviousWeek);
            ShowNextWeekCommand = new AsyncCommand(ShowNextWeek);
        }

        async Task Appearing()
        {
            // Assigning through the property here raises change notifications for both connection
            // flags.
            NetworkConnectionFound = (Connectivity.NetworkAccess == NetworkAccess.Internet);
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            if (!firstLoad) return;
            ViewingWeek = App.nflWeek;
            firstLoad = false;

            await Refresh();
        }

        async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
                Refresh();
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }

        /// <summary>
        /// Offline calls return without touching the results. Otherwise the request carries
        /// ViewingWeek as NFLWeek, and the response replaces FAABResultsPageVM.
        /// </summary>
        async Task Refresh()
        {
            if (!networkConnectionFound) return;

            FAABResultsVM faabResultsVM = await CALMEDORWebAPIService.GetFAABResultsVM(new FAABBidGroupInputModel(App.sessionID, (int)App.ltuid) { NFLWeek = this.ViewingWeek });
            FAABResultsPageVM = faabResultsVM;

            // The run dates come from the first response only, and later week changes leave this
            // list as it is.
            if (FAABRunDates.Count == 0)
            {
                FAABRunDates.Clear();
                FAABRunDates.AddRange(faabResultsVM.FAABProcesingDates, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
            }
        }

        async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// The week stops at 1. For example, 1 stays 1 with no reload, while 5 becomes 4 and
        /// reloads.
        /// </summary>
        async Task ShowPreviousWeek()
        {
            if (ViewingWeek > 1)
            {
                ViewingWeek --;
                await Refresh();
            }
        }

        /// <summary>
        /// The week stops at App.nflWeek. For example, with App.nflWeek 10, week 10 stays put,
        /// while week 9 becomes 10 and reloads.
        /// </summary>
        async Task ShowNextWeek()
        {
            if (ViewingWeek < App.nflWeek)
            {
                ViewingWeek++;
                await Refresh();
            }
        }
    }
}
