/*
 * Shows a popup that reports an integer team id when it closes: each appearance creates a new
 * completion source, and disappearing parses a label's text and completes it. Background taps and
 * the back button do not dismiss it.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueTeamSelectorPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        private TaskCompletionSource<int> _taskCompletionSource;

        /// <summary>
        /// Await this after the popup has appeared, because each appearance replaces the source.
        /// </summary>
        public Task<int> PopupClosedTask => _taskCompletionSource.Task;

        public LeagueTeamSelectorPopup()
        {
            InitializeComponent();

            this.CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A new source lets the popup be shown again, since a completed one cannot take a
            // second result.
            _taskCompletionSource = new TaskCompletionSource<int>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Null text converts to 0, and non-numeric text throws FormatException.
            int selectedTeamId = Convert.ToInt32(lblSelectedTeamID.Text);
            _taskCompletionSource.SetResult(selectedTeamId);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true handles the back press, so the popup stays open.
            return true;
        }
    }
}
