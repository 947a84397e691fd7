using CALMEDOR.Services;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shows the server's outage text; the splash page routes here when the outage status is set.
    /// </summary>
    public class SiteOutageViewModel : ViewModelBase
    {
        private string siteOutageMessage = string.Empty;
        public string SiteOutageMessage
        {
            get { return siteOutageMessage; }
            set { SetProperty(ref siteOutageMessage, value); }
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }

        public SiteOutageViewModel()
        {
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
        }

        private async Task Appearing()
        {         
            // The message is fetched again on each appearance, so it reflects the server's current
            // text.
            var sysStatus = await CALMEDORWebAPIService.GetSystemOutageStatus();
            SiteOutageMessage = sysStatus.Message;
        }

        private async Task Disappearing()
        {
        }
    }
}
