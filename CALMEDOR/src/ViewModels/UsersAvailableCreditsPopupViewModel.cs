/*
 * Lists the credit types held in AvailableCreditsVM and lets the user pick one or dismiss the
 * popup. AvailableCreditsVM must be set before the Appearing command runs, because it copies that
 * list into the bound AvailableCredits collection.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Mopups.Services;

namespace CALMEDOR.ViewModels
{
    public partial class UsersAvailableCreditsPopupViewModel : ObservableObject
    {
        #region Data Members

        private readonly IFFPCWebService calmedorWebService;
        [ObservableProperty]
        private AvailableCreditsVM availableCreditsVM;

        [ObservableProperty]
        private ObservableRangeCollection<AvailableCreditTypeInfo> availableCredits = new ObservableRangeCollection<AvailableCreditTypeInfo>();

        [ObservableProperty]
        private string popupAction = string.Empty;
        #endregion

        #region Constructor
        public UsersAvailableCreditsPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }
        #endregion

        #region Commands

        [RelayCommand]
        private async Task Appearing()
        {
            // Each run appends the whole list to the existing collection without clearing it
            // first.
            this.AvailableCredits.AddRange(this.AvailableCreditsVM.AvailableCreditTypes, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        }

        [RelayCommand]
        private async Task Close()
        {
            // Closing this way leaves PopupAction at its empty default.
            await MopupService.Instance.PopAsync();
        }

        [RelayCommand]
        private async Task UseCredit(AvailableCreditTypeInfo availableCreditTypeInfo)
        {
            // The choice is stored before the popup is removed, so code reading PopupAction after
            // close sees it.
            this.PopupAction = availableCreditTypeInfo.AllocationMethod_LeagueTypeID;
            await MopupService.Instance.PopAsync();
        }

        #endregion
    }
}
