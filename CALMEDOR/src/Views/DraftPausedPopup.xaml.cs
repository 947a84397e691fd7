/*
 * Shows a pause notice that tapping the background or pressing back cannot dismiss. Callers await
 * PopupClosedTask, which is created on appearing and completed with "Closed" on disappearing, so
 * read it only after the popup appears.
 */
using Rg.Plugins.Popup.Extensions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftPausedPopup
    {
        private TaskCompletionSource<string> _taskCompletionSource;

        public Task<string> PopupClosedTask => _taskCompletionSource.Task;

        public DraftPausedPopup(int draftState)
        {
            InitializeComponent();

            CloseWhenBackgroundIsClicked = false;

            string messageText = "Draft is temporarily paused";
            // State 4 selects the overnight message; any other value keeps the generic one.
            if (draftState == 4)
                messageText = "Draft is temporarily paused overnight. It will resume at 8am ET.";

            lblDraftPausedMessage.Text = messageText;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each appearance gets a new source, so each showing has its own completion.
            _taskCompletionSource = new TaskCompletionSource<string>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _taskCompletionSource.SetResult("Closed");
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the popup stays open.
            return true;
        }
    }
}
