/*
 * Builds a purchase page in code whose labels, entries, buttons and visibility flags bind by path
 * to whatever BindingContext the page is given, and raises PageAppearingCommand when the page
 * appears.
 */
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyForSalePurchasePage : ContentPage
    {
        private ActivityIndicator ActivityIndicator;

        public DynastyForSalePurchasePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both root children sit in the same Grid cell, so only their IsVisible bindings decide
        /// which panel the user sees.
        /// </summary>
        private void InitializeComponent()
        {
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageAppearingCommand");
            Behaviors.Add(appearingBehavior);

            var locationNotAvailableSection = new StackLayout { Padding = 20 };
            locationNotAvailableSection.SetBinding(IsVisibleProperty, "ShowLocationNotAvilableMessageOnly");
            locationNotAvailableSection.Children.Add(new Label { Text = "This purchase is not available in your location." });
            locationNotAvailableSection.Children.Add(CreateButton("Back", "BackCommand"));

            var purchaseForm = new StackLayout { Padding = 20 };
            purchaseForm.SetBinding(IsVisibleProperty, "ShowCompletePurchaseForm");
            purchaseForm.Children.Add(CreateButton("Back", "BackCommand"));

            var statusSection = new StackLayout();
            statusSection.SetBinding(IsVisibleProperty, "ShowStatusMessages");
            statusSection.Children.Add(CreateLabel("StatusMessages"));
            purchaseForm.Children.Add(statusSection);

            var timeoutWarning = new Label { Text = "Your purchase session is about to time out." };
            timeoutWarning.SetBinding(IsVisibleProperty, "ShowTimeoutWarningMessage");
            purchaseForm.Children.Add(timeoutWarning);

            var detailsSection = new StackLayout();
            detailsSection.SetBinding(IsVisibleProperty, "ShowPurchaseDetailsSection");
            detailsSection.Children.Add(CreateLabel("PurchaseRequest.LeagueName"));
            detailsSection.Children.Add(CreateLabel("AccountBalance"));
            detailsSection.Children.Add(CreateLabel("PurchaseRequest.SalePrice"));
            detailsSection.Children.Add(CreateLabel("PurchaseRequest.DepositAmount"));
            detailsSection.Children.Add(CreateLabel("PurchaseRequest.BuyersPurchasePrice"));

            var teamNameEntry = new Entry { Placeholder = "Team name" };
            teamNameEntry.SetBinding(Entry.TextProperty, "TeamName");
            detailsSection.Children.Add(teamNameEntry);

            var promoCodeAppliedSection = new StackLayout();
            promoCodeAppliedSection.SetBinding(IsVisibleProperty, "PurchaseRequest.ShowPromoCodeAppliedSection");
            promoCodeAppliedSection.Children.Add(CreateLabel("PurchaseRequest.PromoCodeDescription"));
            promoCodeAppliedSection.Children.Add(CreateButton("Remove", "RemovePromoCodeCommand"));
            detailsSection.Children.Add(promoCodeAppliedSection);

            var manualPromoCodeSection = new StackLayout();
            manualPromoCodeSection.SetBinding(IsVisibleProperty, "PurchaseRequest.ShowEnterManualPromoCodeSection");
            var promoCodeEntry = new Entry { Placeholder = "Promo code" };
            promoCodeEntry.SetBinding(Entry.TextProperty, "ManualEntryPromoCode");
            manualPromoCodeSection.Children.Add(promoCodeEntry);
            manualPromoCodeSection.Children.Add(CreateButton("Apply", "ApplyPromoCodeCommand"));
            detailsSection.Children.Add(manualPromoCodeSection);

            ActivityIndicator = new ActivityIndicator();
            ActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            ActivityIndicator.SetBinding(IsVisibleProperty, "IsBusy");
            detailsSection.Children.Add(ActivityIndicator);

            detailsSection.Children.Add(CreateButton("Complete Purchase", "CompletePurchaseCommand"));
            detailsSection.Children.Add(CreateButton("Add Funds", "AddFundsCommand"));
            detailsSection.Children.Add(CreateButton("Cancel", "CancelPurchaseCommand"));
            purchaseForm.Children.Add(detailsSection);

            var root = new Grid();
            root.Children.Add(locationNotAvailableSection);
            root.Children.Add(new ScrollView { Content = purchaseForm });
            Content = root;
        }

        private static Label CreateLabel(string path)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        /// <summary>
        /// Tapping the button runs whatever command the binding path resolves to; it stays inert if
        /// the path is missing.
        /// </summary>
        private static Button CreateButton(string text, string commandPath)
        {
            var button = new Button { Text = text };
            button.SetBinding(Button.CommandProperty, commandPath);
            return button;
        }
    }
}
