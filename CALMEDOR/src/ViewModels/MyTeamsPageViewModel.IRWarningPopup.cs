/*
 * Opens the popup that lists players who are not eligible for IR, handing it
 * NonEligiblePlayersOnIRVM from MyTeamsVMObject.
 */
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Pages;
using Mopups.Services;

namespace CALMEDOR.ViewModels;

public partial class MyTeamsPageViewModel : BaseViewModel
{
    [RelayCommand]
    async Task ShowNonIRPlayersOnIR()
    {
        var t = new NonIRPlayersOnIRPopupViewModel(calmedorWebService)
        {
            NonEligiblePlayersOnIRVM = MyTeamsVMObject.NonEligiblePlayersOnIRVM
        };

        var nonIRPlayersOnIRPopup = new NonIRPlayersOnIRPopup(t);
        await MopupService.Instance.PushAsync(nonIRPlayersOnIRPopup, true);
    }
}
