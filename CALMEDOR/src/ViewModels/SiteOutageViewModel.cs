/*
 * Shows the server's outage message: when the page appears, the injected web service is asked for
 * the system outage status and its Message is copied into SiteOutageMessage; disappearing does
 * nothing.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using System;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class SiteOutageViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

        /// <summary>
        /// The toolkit generates a notifying SiteOutageMessage property from this field.
        /// </summary>
        [ObservableProperty]
        string siteOutageMessage = string.Empty;

        public SiteOutageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        private async Task PageAppearing()
        {         
            var sysStatus = await calmedorWebService.GetSystemOutageStatus();
            SiteOutageMessage = sysStatus.Message;
        }

        [RelayCommand]
        private async Task PageDisappearing()
        {
        }
    }
}
