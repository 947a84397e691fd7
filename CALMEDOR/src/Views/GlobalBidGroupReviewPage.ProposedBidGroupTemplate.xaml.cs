/*
 * Prepares the review page's confirmation state before its XAML loads and builds in code the
 * layout for each proposed bid group. Each item stacks league name, FAAB balance, primary,
 * contingency and drop player lists, and an exclusion checkbox, all bound to that item.
 */
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models.GlobalBidGroup;
using CALMEDOR.Shared.Models;
using Humanizer;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using CALMEDOR.Views.Popups;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupReviewPage : ContentPage
    {
        public GlobalBidGroupReviewPage()
        {

            // This runs before InitializeComponent, so anything it sets already exists when the
            // XAML bindings first resolve.
            InitializeConfirmationProps();

            InitializeComponent();
        }

        // Item layout for a proposed bid group of one league
        private static DataTemplate CreateProposedBidGroupTemplate()
        {
            // The factory runs once per displayed item, and each path resolves against that item's
            // BindingContext, e.g. "Team.LeagueName" reads the item's Team, then its LeagueName.
            return new DataTemplate(() =>
            {
                var leagueName = new Label();
                leagueName.SetBinding(Label.TextProperty, "Team.LeagueName");

                var faabBalance = new Label();
                faabBalance.SetBinding(Label.TextProperty, "Team.FAABBalance");

                var primaryPlayers = new StackLayout();
                primaryPlayers.SetBinding(BindableLayout.ItemsSourceProperty, "PrimaryPlayers");

                var contingencyPlayers = new StackLayout();
                contingencyPlayers.SetBinding(BindableLayout.ItemsSourceProperty, "ContingencyPlayers");

                var primaryTap = new TapGestureRecognizer();
                // The "." path passes the whole bid-group item as the tap's parameter, not a
                // single player.
                primaryTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                primaryPlayers.GestureRecognizers.Add(primaryTap);

                var contingencyTap = new TapGestureRecognizer();
                contingencyTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                contingencyPlayers.GestureRecognizers.Add(contingencyTap);

                var dropPlayers = new StackLayout();
                dropPlayers.SetBinding(BindableLayout.ItemsSourceProperty, "DropPlayers");

                var exclude = new CheckBox();
                // IsChecked binds two-way by default, so ticking the box writes back to
                // ExcludeFromBidGroupCreation on the item.
                exclude.SetBinding(CheckBox.IsCheckedProperty, "ExcludeFromBidGroupCreation");

                return new StackLayout
                {
                    Children =
                    {
                        leagueName,
                        faabBalance,
                        primaryPlayers,
                        contingencyPlayers,
                        dropPlayers,
                        exclude
                    }
                };
            });
        }
    }
}
