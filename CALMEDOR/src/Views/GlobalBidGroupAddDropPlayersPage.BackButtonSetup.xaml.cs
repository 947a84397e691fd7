/*
 * Builds the page for one league: it creates the view model, sends the Shell back button to that
 * view model's exit command under a "Roster" label, binds the view model, and only then loads the
 * XAML on the UI thread.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
    {
        public GlobalBidGroupAddDropPlayersPage(int leagueId)
        {
            Title = Utility.Constants.PAGE_TITLE__GLOBAL_BID_GROUP_ADD_DROP_PLAYERS;

            LeagueId = leagueId;
            _viewModel = new GlobalBidGroupAddDropPlayersPageVM(LeagueId);

            // With a Command set, Shell runs ExitPageCommand on a back press instead of its
            // default back navigation.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = _viewModel.ExitPageCommand,
                IsVisible = true,
                Text = "Roster"
            });

            BindingContext = _viewModel;

            // The XAML is built after BindingContext is already set.
            Shared.RunOnUIThread.Execute(() => 
            {
                InitializeComponent();
            });
        }
    }
}
