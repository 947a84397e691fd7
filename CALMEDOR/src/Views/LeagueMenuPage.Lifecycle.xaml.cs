/*
 * Binds the league menu page to a new LeagueMenuViewModel and refreshes it off the UI thread each
 * time the page appears, unless the view model says to skip. When no modal page is open, it routes
 * the hardware back button to the app-level handler, and it blocks the button after an
 * invalid-API-key failure.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.Shared.DataModels;

using CALMEDOR.Services;

using CALMEDOR.ViewModels;

using Xamarin.Essentials;

using Plugin.FirebasePushNotification;

using CALMEDOR.Shared;

using System.Threading.Tasks;
using CALMEDOR.Shared.Constants;
using MvvmHelpers.Commands;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LeagueMenuPage : ContentPage
    {
        LeagueMenuViewModel viewmodel;

        public LeagueMenuPage()
        {
            InitializeComponent();

            viewmodel = new LeagueMenuViewModel();

            this.BindingContext = viewmodel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Returning early also leaves the unread-chat alert flag untouched.
            if(viewmodel.PreventAutoRefresh() == true)
            {
                return;
            }

            viewmodel.ShowUnreadChatMessagesAlert = false;

            // Initialize runs on a background task so OnAppearing returns without waiting; its
            // completion is not awaited.
            Task.Factory.StartNew(() => {

                viewmodel.Initialize();

            });
        }

        protected override bool OnBackButtonPressed()
        {
            if (ClientSettings.LastCALMEDORRequestFailed != null && ClientSettings.LastCALMEDORRequestFailed.Code == (int)FFPCAPIEndpointCodes.INVALID_API_KEY)
            {
                // Returning true consumes the press, so the page stays put while the last request
                // failed with an invalid API key.
                return true;
            }

            if (this.Navigation.ModalStack.Count == 0)
            {
                Device.BeginInvokeOnMainThread(() => {

                    App.InvokeHardwareButtonClick(BackButtonEvents.CALMEDOR_LEAGUE_PAGE_BACK_BUTTON_PRESSED);

                });
            }

            return base.OnBackButtonPressed();
        }
    }
}
