/*
 * Backs a page that shows bid results for one NFL week at a time. Appearing loads the current week
 * once, and the previous and next commands move ViewingWeek within 1 to SiteSettings.NFLWeek, each
 * reloading through Refresh. Refresh puts the service response in FAABResultsPageVM. Only the
 * appearing handler catches errors and shows them as an alert.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using System.Collections.ObjectModel;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class BidGroupsReportPageViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

        [ObservableProperty]
        private FAABResultsVM fAABResultsPageVM;

        public bool firstLoad = true;

        [ObservableProperty]
        private ObservableCollection<FAABResultsDate> fAABRunDates = new ObservableCollection<FAABResultsDate>();
        [ObservableProperty]
        private ObservableCollection<BidGroupReportItem> winningBids = new ObservableCollection<BidGroupReportItem>();


        [ObservableProperty]
        private int viewingWeek = 1;

        public BidGroupsReportPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        private async Task AppearingAsync()
        {
            try
            {


                // Appearing fires every time the page is shown, so only appearances until the first
                // successful load reset to the current week and load; later returns keep the week being viewed.
                if (!firstLoad)
                {
                    return;
                }

                ViewingWeek = SiteSettings.NFLWeek;

                await Refresh();

                // This is set only after Refresh succeeds, so a failed first load is tried again
                // on the next appearance.
                firstLoad = false;
            }
            catch (Exception ex)
            {
                await Shell.Current.DisplayAlert("Error", ex.Message, "OK");
            }
        }

        [RelayCommand]
        private async Task Close()
        {
            // The ".." route navigates back one level to the previous page.
            await Shell.Current.GoToAsync("..");
        }

        private async Task Refresh()
        {
            FAABBidGroupInputModel inputModel = new FAABBidGroupInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
            // The week sent comes from ViewingWeek, so callers must change it before calling
            // Refresh.
            inputModel.NFLWeek = ViewingWeek;

            FAABResultsVM results = await calmedorWebService.GetFAABResultsVM(inputModel);

            FAABResultsPageVM = results;

            // Run dates come from the first response only. Later week changes leave the list as it
            // is.
            if (FAABRunDates.Count == 0)
            {
                FAABRunDates = new ObservableCollection<FAABResultsDate>(results.FAABProcesingDates);
            }
        }

        [RelayCommand]
        private async Task ShowPreviousWeek()
        {
            // At week 1 this does nothing and sends no request.
            if (ViewingWeek > 1)
            {
                ViewingWeek = ViewingWeek - 1;

                await Refresh();
            }
        }

        [RelayCommand]
        private async Task ShowNextWeek()
        {
            // The current week is the upper limit, so later weeks cannot be viewed.
            if (ViewingWeek < SiteSettings.NFLWeek)
            {
                ViewingWeek = ViewingWeek + 1;

                await Refresh();
            }
        }
    }
}
