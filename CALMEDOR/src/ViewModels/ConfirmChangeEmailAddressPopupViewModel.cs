/*
 * Backs a popup that asks the web service to start an email-address change for the current
 * session, shows the outcome in an alert, and closes the popup on success or when the user asks.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Microsoft.Maui.Controls;
using Mopups.Services;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels;

[INotifyPropertyChanged]
public partial class ConfirmChangeEmailAddressPopupViewModel : BaseViewModel
{
    readonly IFFPCWebService calmedorWebService;

    /// <summary>
    /// The generated EmailAddress property is not read by either command here.
    /// </summary>
    [ObservableProperty]
	private string emailAddress;


    public ConfirmChangeEmailAddressPopupViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    private async Task Close()
    {
        await MopupService.Instance.PopAsync();
    }

    [RelayCommand]
    private async Task SendConfirmationEmail()
    {
        // Only the session ID is sent, so the bound address plays no part in the request.
        ResponseModel response = await calmedorWebService.CreateChangeEmailAddressRequest(new SessVarsInputModel(SiteSettings.SessionID));

        if (response.Status)
        {
            await Application.Current.Windows[0].Page.DisplayAlert("Operation Completed",response.Message, "OK");
            // The popup closes only after the success alert is dismissed; on failure it stays open
            // for a retry.
            await MopupService.Instance.PopAsync();
        }
        else
        {
            await Application.Current.Windows[0].Page.DisplayAlert("Operation Failed", response.Message, "OK");
        }
    }
}
