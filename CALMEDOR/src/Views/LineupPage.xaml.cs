/*
 * Shows the lineup-locking confirmation popup the first time this page appears for a given view
 * model, and gives the popup that same view model.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Views.Popups;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class LineupPage : ContentPage
    {
        public LineupPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Setting the count to 1 below stops later appearances from pushing the popup again.
            if (((RosteredPlayersPageViewModel)BindingContext).NumberOfPageLoads == 0)
            {
                ConfirmLockingLineupPopup popup = new ConfirmLockingLineupPopup();
                popup.BindingContext = BindingContext;
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup);
                ((RosteredPlayersPageViewModel)BindingContext).NumberOfPageLoads = 1;
            }
        }
    }
}
