/*
 * Backs a popup for editing one requested player's bid amount, exposing that player and the league
 * FAAB balance as bindable properties that this class never assigns itself. Both commands only
 * dismiss the topmost popup, and UpdateBidAmount makes no web service call here.
 */
#nullable disable

using CALMEDOR.Communications;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Mopups.Services;

namespace CALMEDOR.ViewModels
{
    public partial class GlobalBidGroupEditBidAmountPopupViewModel : ObservableObject
    {
        readonly IFFPCWebService calmedorWebService;


        [ObservableProperty]
        ProposedLeagueBidGroup_RequestedPlayer playerEditing;

        [ObservableProperty]
        int leagueFAABBalance;

        public GlobalBidGroupEditBidAmountPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task Close()
        {
            await MopupService.Instance.PopAsync(true);
        }

        [RelayCommand]
        async Task UpdateBidAmount()
        {
            await MopupService.Instance.PopAsync(true);
        }
    }
}
