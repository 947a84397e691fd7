using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePurchasePage : ContentPage
{
    /// <summary>
    /// Builds the layout in code; the Appearing behavior binds its own BindingContext, since
    /// behaviors don't inherit it.
    /// </summary>
    private void InitializeComponent()
    {
        var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(DynastyForSalePurchasePageViewModel.AppearingCommand));
        appearingBehavior.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
        Behaviors.Add(appearingBehavior);

        var locationBackButton = new Button { Text = "Back" };
        locationBackButton.SetBinding(Button.CommandProperty, nameof(DynastyForSalePurchasePageViewModel.BackCommand));
        var locationMessageLayout = new VerticalStackLayout
        {
            Padding = 20,
            Spacing = 10,
            Children = { locationBackButton }
        };
        locationMessageLayout.SetBinding(IsVisibleProperty, nameof(DynastyForSalePurchasePageViewModel.ShowLocationNotAvilableMessageOnly));

        var formBackButton = new Button { Text = "Back" };
        formBackButton.SetBinding(Button.CommandProperty, nameof(DynastyForSalePurchasePageViewModel.BackCommand));

        var statusMessagesLabel = new Label();
        statusMessagesLabel.SetBinding(IsVisibleProperty, nameof(DynastyForSalePurchasePageViewModel.ShowStatusMessages));
        statusMessagesLabel.SetBinding(Label.TextProperty, nameof(DynastyForSalePurchasePageViewModel.StatusMessages));

        var timeoutWarningLayout = new VerticalStackLayout
        {
            Children = { new Label { Text = "The purchase timed out." } }
        };
        timeoutWarningLayout.SetBinding(IsVisibleProperty, nameof(DynastyForSalePurchasePageViewModel.ShowTimeoutWarningMessage));

        var leagueNameLabel = new Label();
        leagueNameLabel.SetBinding(Label.TextProperty, "PurchaseRequest.LeagueName");

        var accountBalanceLabel = new Label();
        accountBalanceLabel.SetBinding(Label.TextProperty, nameof(DynastyForSalePurchasePageViewModel.AccountBalance));

        var salePriceLabel = new Label();
        salePriceLabel.SetBinding(Label.TextProperty, "PurchaseRequest.SalePrice");

        var depositAmountLabel = new Label();
        depositAmountLabel.SetBinding(Label.TextProperty, "PurchaseRequest.DepositAmount");

        var buyersPurchasePriceLabel = new Label();
        buyersPurchasePriceLabel.SetBinding(Label.TextProperty, new Binding("PurchaseRequest.BuyersPurchasePrice", BindingMode.OneWay));

        var teamNameLabel = new Label();
        teamNameLabel.SetBinding(Label.TextProperty, nameof(DynastyForSalePurchasePageViewModel.TeamName));

        var promoCodeDescriptionLabel = new Label();
        promoCodeDescriptionLabel.SetBinding(Label.TextProperty, "PurchaseRequest.PromoCodeDescription");
        var removePromoCodeButton = new Button { Text = "Remove" };
        removePromoCodeButton.SetBinding(Button.CommandProperty, nameof(DynastyForSalePurchasePageViewModel.RemovePromoCodeCommand));
        var promoCodeAppliedLayout = new HorizontalStackLayout
        {
            Spacing = 10,
            Children = { promoCodeDescriptionLabel, removePromoCodeButton }
        };
        promoCodeAppliedLayout.SetBinding(HeightRequestProperty, new Binding("PurchaseRequest.AppliedPromoCodeDetailsRowHeight", BindingMode.OneWay));
        promoCodeAppliedLayout.SetBinding(IsVisibleProperty, new Binding("PurchaseRequest.ShowPromoCodeAppliedSection", BindingMode.OneWay));

        var manualPromoCodeEntry = new Entry { Placeholder = "Promo code" };
        manualPromoCodeEntry.SetBinding(Entry.TextProperty, nameof(DynastyForSalePurchasePageViewModel.ManualEntryPromoCode));
        var applyPromoCodeButton = new Button { Text = "Apply" };
        applyPromoCodeButton.SetBinding(Button.CommandProperty, nameof(DynastyForSalePurchasePageViewModel.ApplyPromoCodeCommand));
        var enterPromoCodeLayout = new HorizontalStackLayout
        {
            Spacing = 10,
            Children = { manualPromoCodeEntry, applyPromoCodeButton }
        };
        enterPromoCodeLayout.SetBinding(HeightRequestProperty, new Binding("PurchaseRequest.EnterPromoCodeRowHeight", BindingMode.OneWay));
        enterPromoCodeLayout.SetBinding(IsVisibleProperty, new Binding("PurchaseRequest.ShowEnterManualPromoCodeSection", BindingMode.OneWay));

        var busyIndicator = new ActivityIndicator();
        busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(DynastyForSalePurchasePageViewModel.IsBusy));
        busyIndicator.SetBinding(IsVisibleProperty, nameof(DynastyForSalePurchasePageViewModel.IsBusy));

        var completePurchaseButton = new Button { Text = "Complete Purchase" };
        completePurchaseButton.SetBinding(Button.CommandProperty, nameof(DynastyForSalePurchasePageViewModel.CompletePurchaseCommand));

        var addFundsButton = new Button { Text = "Add Funds" };
        addFundsButton.SetBinding(Button.CommandProperty, nameof(DynastyForSalePurchasePageViewModel.AddFundsCommand));

        var cancelPurchaseButton = new Button { Text = "Cancel" };
        cancelPurchaseButton.SetBinding(Button.CommandProperty, nameof(DynastyForSalePurchasePageViewModel.CancelPurchaseCommand));

        var purchaseDetailsLayout = new VerticalStackLayout
        {
            Spacing = 8,
            Children =
            {
                leagueNameLabel,
                teamNameLabel,
                accountBalanceLabel,
                salePriceLabel,
                depositAmountLabel,
                buyersPurchasePriceLabel,
                promoCodeAppliedLayout,
                enterPromoCodeLayout,
                busyIndicator,
                completePurchaseButton,
                addFundsButton,
                cancelPurchaseButton
            }
        };
        purchaseDetailsLayout.SetBinding(IsVisibleProperty, nameof(DynastyForSalePurchasePageViewModel.ShowPurchaseDetailsSection));

        var purchaseFormLayout = new VerticalStackLayout
        {
            Padding = 20,
            Spacing = 10,
            Children = { formBackButton, statusMessagesLabel, timeoutWarningLayout, purchaseDetailsLayout }
        };
        purchaseFormLayout.SetBinding(IsVisibleProperty, nameof(DynastyForSalePurchasePageViewModel.ShowCompletePurchaseForm));

        Content = new ScrollView
        {
            Content = new VerticalStackLayout
            {
                Children = { locationMessageLayout, purchaseFormLayout }
            }
        };
    }
}
