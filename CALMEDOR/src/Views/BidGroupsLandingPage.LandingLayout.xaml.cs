/*
 * Builds the bid groups page in code, binding each control by property path to the page's
 * BindingContext so that the bound flags decide which sections and buttons appear. The constructor
 * loads the XAML part, builds and assigns the content, adds a close toolbar item, and on iOS hides
 * the Shell navigation bar.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.Common.Bases;
using CALMEDOR.Services;
using CALMEDOR.Common.Constants;
using CALMEDOR.Common.Utils;

using Plugin.GoogleAnalytics;
using CALMEDOR.ViewModels;
using CALMEDOR.Common.Enums;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsLandingPage : ContentPage
    {
        public BidGroupsLandingPage()
        {
            InitializeComponent();

            // Runs after InitializeComponent because assigning Content replaces whatever content
            // the XAML set.
            BuildLayout();

            ToolbarItems.Add(ThemeDictionary.ThemeDictionary.CloseToolbarItem(this));
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // This attached property is read only when the page is hosted in Shell.
                Shell.SetNavBarIsVisible(this, false);
            }
        }

        private void BuildLayout()
        {
            var closeButton = new Button { Text = "Close" };
            closeButton.SetBinding(Button.CommandProperty, "CloseCommand");

            var balanceLabel = new Label();
            // The nested path yields an empty label while FAABStateVM is null.
            balanceLabel.SetBinding(Label.TextProperty, "FAABStateVM.FAABBalance");

            var statusMessageLabel = new Label();
            statusMessageLabel.SetBinding(IsVisibleProperty, "ShowBiddingStatusMessage");
            statusMessageLabel.SetBinding(Label.TextProperty, "BiddingStatusMessage");

            var noBidGroupsLabel = new Label { Text = "No bid groups have been created." };
            noBidGroupsLabel.SetBinding(IsVisibleProperty, "ShowNoBidGroupsCreatedSection");

            // With no ItemTemplate set, each pending bid group is shown through its ToString text.
            var bidGroupsList = new CollectionView();
            bidGroupsList.SetBinding(ItemsView.ItemsSourceProperty, "FAABStateVM.PendingBidGroups");
            bidGroupsList.SetBinding(IsVisibleProperty, "ShowCreatedBidGroupsSection");

            var pendingSection = new StackLayout
            {
                Children = { statusMessageLabel, noBidGroupsLabel, bidGroupsList }
            };
            // This flag gates the whole section, so if ShowPendingBidGroups is false, no child
            // shows, even when ShowCreatedBidGroupsSection is true.
            pendingSection.SetBinding(IsVisibleProperty, "ShowPendingBidGroups");

            var createBidGroupButton = new Button { Text = "Create Bid Group" };
            createBidGroupButton.SetBinding(Button.CommandProperty, "CreateBidGroupCommand");
            createBidGroupButton.SetBinding(IsVisibleProperty, "AllowCreateNewBidGroup");

            var createGlobalBidGroupButton = new Button { Text = "Create Global Bid Group" };
            createGlobalBidGroupButton.SetBinding(Button.CommandProperty, "CreateGlobalBidGroupCommand");
            // Both create buttons share AllowCreateNewBidGroup, so they always show or hide
            // together.
            createGlobalBidGroupButton.SetBinding(IsVisibleProperty, "AllowCreateNewBidGroup");

            var faabBalancesButton = new Button { Text = "FAAB Balances" };
            faabBalancesButton.SetBinding(Button.CommandProperty, "ShowFAABBalancesCommand");
            faabBalancesButton.SetBinding(IsVisibleProperty, "ShowBidGroupsReport");

            // The order of the children sets their top-to-bottom order on screen.
            Content = new StackLayout
            {
                Children =
                {
                    closeButton,
                    balanceLabel,
                    pendingSection,
                    createBidGroupButton,
                    createGlobalBidGroupButton,
                    faabBalancesButton
                }
            };
        }
    }
}
