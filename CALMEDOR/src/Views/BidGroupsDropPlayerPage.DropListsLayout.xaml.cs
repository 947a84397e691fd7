/*
 * Builds the drop-player page in code: the Shell back button runs the view model's BackCommand,
 * and a StackLayout holds two Syncfusion lists, the current bid group's drop players and the
 * roster. All bindings are bare paths, so they resolve against the page's BindingContext.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsDropPlayerPage : ContentPage
    {
        public BidGroupsDropPlayerPage()
        {
            var backButtonBehavior = new BackButtonBehavior();
            backButtonBehavior.SetBinding(BackButtonBehavior.CommandProperty, $"{nameof(BidGroupsDropPlayerViewModel.BackCommand)}");
            Shell.SetBackButtonBehavior(this, backButtonBehavior);

            var bidGroupDropPlayerCollection = new SfListView();
            // The drop list stays hidden while DropPlayerSet is false; the roster below always
            // shows, so the first drop player can be picked from it.
            bidGroupDropPlayerCollection.SetBinding(IsVisibleProperty, $"{nameof(BidGroupsDropPlayerViewModel.DropPlayerSet)}");
            // The nested path means a null CurrentBidGroup leaves this list empty.
            bidGroupDropPlayerCollection.SetBinding(SfListView.ItemsSourceProperty, $"{nameof(BidGroupsDropPlayerViewModel.CurrentBidGroup)}.{nameof(BidGroup.BidGroupDropPlayers)}", BindingMode.TwoWay);
            // Tapping any drop-player row runs SaveBidGroupCommand.
            bidGroupDropPlayerCollection.SetBinding(SfListView.TapCommandProperty, $"{nameof(BidGroupsDropPlayerViewModel.SaveBidGroupCommand)}");

            var rosterCollection = new SfListView();
            rosterCollection.SetBinding(SfListView.ItemsSourceProperty, $"{nameof(BidGroupsDropPlayerViewModel.Roster)}", BindingMode.TwoWay);

            // Child order puts the drop list above the roster.
            Content = new StackLayout
            {
                Children = { bidGroupDropPlayerCollection, rosterCollection }
            };
        }
    }
}
