/*
 * Backs a popup that asks the server to start a phone-number change for the current session.
 * Sending passes the session ID to the injected web service and shows the returned message; the
 * popup closes only when the status is true and stays open otherwise.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Pages;
using Mopups.Services;
using Microsoft.Maui.Controls;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class ConfirmChangePhoneNumberPopupViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

        //Properties
        [ObservableProperty]
        private string emailAddress;

        /// <summary>
        /// This constructor leaves calmedorWebService unset, so SendConfirmationEmail needs an
        /// instance built with the service constructor.
        /// </summary>
        public ConfirmChangePhoneNumberPopupViewModel()
        {

        }
        public ConfirmChangePhoneNumberPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        //Commands
        [RelayCommand]
        async Task Close()
        {
            await MopupService.Instance.PopAsync();
        }

        [RelayCommand]
        async Task SendConfirmationEmail()
        {
            var resModel = await calmedorWebService.CreateChangePhoneNumberRequest(new SessVarsInputModel(SiteSettings.SessionID));

            if(resModel.Status)
            {
                // The alert is awaited first, so the popup is popped only after the user dismisses
                // it.
                await Application.Current.Windows[0].Page.DisplayAlert("Operation Completed", resModel.Message, "OK");
                await MopupService.Instance.PopAsync();
            }
            else
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Operation Failed", resModel.Message, "OK");
            }
            
        }
    }
}
