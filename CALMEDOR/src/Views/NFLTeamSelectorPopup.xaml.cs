/*
 * Shows a team picker that can't be dismissed by tapping outside it or by pressing back, and
 * reports the chosen team code through a task that completes with the selected-code label's text
 * when the popup disappears.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Mopups.Pages;
using System.Threading.Tasks;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NFLTeamSelectorPopup : PopupPage
    {
        TaskCompletionSource<string> _taskCompletionSource;
        /// <summary>
        /// Read this only after the popup has appeared: before OnAppearing the completion source is
        /// null, and each appearance replaces it.
        /// </summary>
        public Task<string> PopupClosedTask => _taskCompletionSource.Task;
        
        public NFLTeamSelectorPopup(NFLTeamSelectorPopupViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;

            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _taskCompletionSource = new TaskCompletionSource<string>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            string selectedTeamCode = lblSelectedNFLTeamCode.Text;

            _taskCompletionSource.SetResult(selectedTeamCode);
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
