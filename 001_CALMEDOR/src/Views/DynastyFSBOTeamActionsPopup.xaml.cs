using System;
using System.Threading.Tasks;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyFSBOTeamActionsPopup : PopupPage
    {
        private TaskCompletionSource<bool> _taskCompletionSource;

        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;

        public DynastyFSBOTeamActionsPopup()
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // New source per appearance, so SetResult runs once per close; PopupClosedTask throws
            // before the page first appears.
            _taskCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Reads the hidden label bound to TeamStateChanged; null text gives false, text other
            // than True/False throws.
            bool teamStateChanged = Convert.ToBoolean(lblTeamStateChanged.Text);
            _taskCompletionSource.SetResult(teamStateChanged);
        }

        protected override bool OnBackButtonPressed()
        {
            // Swallows hardware back.
            return true;
        }
    }
}
