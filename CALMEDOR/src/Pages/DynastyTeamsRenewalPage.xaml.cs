/*
 * Builds the dynasty teams renewal page in code as a nine-row, single-column grid. From top to
 * bottom it holds a back button, two optional summary sections, the account balance, the purchase
 * amount, a purchase button, the teams still to renew, and a collapsible list of teams already
 * renewed. The controls bind by property name to DynastyTeamsRenewalPageViewModel, which becomes
 * the BindingContext only after the layout exists, so the bindings resolve when that assignment
 * happens. The view model controls section visibility and four row heights, and the page's
 * Appearing event is forwarded to its AppearingCommand.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

/// <summary>
///     Represents the dynasty teams renewal page.
/// </summary>
public partial class DynastyTeamsRenewalPage : ContentPage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DynastyTeamsRenewalPage"/> class.
    /// </summary>
    /// <param name="dynastyTeamsRenewalPageViewModel">The view model for the page.</param>
    public DynastyTeamsRenewalPage(DynastyTeamsRenewalPageViewModel dynastyTeamsRenewalPageViewModel)
    {
        // Must run before BuildLayout, which looks up DynastyTeamRenewalTemplate in the page's
        // Resources; without the XAML resources loaded that lookup fails.
        InitializeComponent();
        BuildLayout();
        // The bindings created in BuildLayout have no explicit source, so they resolve against
        // this context once it is assigned.
        BindingContext = dynastyTeamsRenewalPageViewModel;
    }

    /// <summary>
    /// Builds the page layout and its bindings to the view model.
    /// </summary>
    private void BuildLayout()
    {
        // Runs AppearingCommand each time the page raises Appearing, giving the view model a hook
        // to load or refresh data.
        var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(DynastyTeamsRenewalPageViewModel.AppearingCommand));
        Behaviors.Add(appearingBehavior);

        // The four bound row heights let the view model shrink a row whose section is hidden;
        // IsVisible alone would not release the row's height.
        var adjustedForFirstRoundDepositRow = new RowDefinition();
        adjustedForFirstRoundDepositRow.SetBinding(RowDefinition.HeightProperty, nameof(DynastyTeamsRenewalPageViewModel.AdjustedForFirstRoundDepositSectionRowHeight));

        var leagueCreditAppliedRow = new RowDefinition();
        leagueCreditAppliedRow.SetBinding(RowDefinition.HeightProperty, nameof(DynastyTeamsRenewalPageViewModel.LeagueCreditAppliedSectionRowHeight));

        var teamsYetToRenewRow = new RowDefinition();
        teamsYetToRenewRow.SetBinding(RowDefinition.HeightProperty, nameof(DynastyTeamsRenewalPageViewModel.TeamsYetToRenewRowHeight));

        var teamsAlreadyRenewedRow = new RowDefinition();
        teamsAlreadyRenewedRow.SetBinding(RowDefinition.HeightProperty, nameof(DynastyTeamsRenewalPageViewModel.TeamsAlreadyRenewedRowHeight));

        // The order of this collection fixes the row indices 0 to 8 used in the Add calls below;
        // for example, the teams-to-renew list goes in row 6, which is teamsYetToRenewRow.
        var rootGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                adjustedForFirstRoundDepositRow,
                leagueCreditAppliedRow,
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                teamsYetToRenewRow,
                new RowDefinition { Height = GridLength.Auto },
                teamsAlreadyRenewedRow
            }
        };
        // Binds the grid's context to the page's own BindingContext, so the grid follows the view
        // model whenever the page's context changes.
        rootGrid.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: this));

        var backButton = new Button { Text = "Back" };
        backButton.SetBinding(Button.CommandProperty, nameof(DynastyTeamsRenewalPageViewModel.BackCommand));
        // Grid.Add takes column before row, so this places the button in column 0, row 0.
        rootGrid.Add(backButton, 0, 0);

        var adjustedForFirstRoundDepositSection = new VerticalStackLayout();
        adjustedForFirstRoundDepositSection.SetBinding(IsVisibleProperty, nameof(DynastyTeamsRenewalPageViewModel.ShowAdjustedForFirstRoundDepositSection));
        rootGrid.Add(adjustedForFirstRoundDepositSection, 0, 1);

        var leagueCreditAppliedSection = new VerticalStackLayout();
        leagueCreditAppliedSection.SetBinding(IsVisibleProperty, nameof(DynastyTeamsRenewalPageViewModel.ShowLeagueCreditAppliedSection));
        rootGrid.Add(leagueCreditAppliedSection, 0, 2);

        var accountBalanceLabel = new Label();
        // The dotted path reads AccountBalance from the object held in RenewalsVM, not from the
        // page view model itself.
        accountBalanceLabel.SetBinding(Label.TextProperty, $"{nameof(DynastyTeamsRenewalPageViewModel.RenewalsVM)}.AccountBalance");
        rootGrid.Add(accountBalanceLabel, 0, 3);

        var purchaseAmountLabel = new Label();
        purchaseAmountLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamsRenewalPageViewModel.PurchaseAmount));
        rootGrid.Add(purchaseAmountLabel, 0, 4);

        var completePurchaseButton = new Button { Text = "Complete Purchase" };
        completePurchaseButton.SetBinding(Button.CommandProperty, nameof(DynastyTeamsRenewalPageViewModel.CompletePurchaseCommand));
        rootGrid.Add(completePurchaseButton, 0, 5);

        // The cast and the indexer require a DataTemplate under this key in the page resources.
        var teamsToRenewList = new CollectionView { ItemTemplate = (DataTemplate)Resources["DynastyTeamRenewalTemplate"] };
        teamsToRenewList.SetBinding(ItemsView.ItemsSourceProperty, $"{nameof(DynastyTeamsRenewalPageViewModel.RenewalsVM)}.TeamsToRenew");
        rootGrid.Add(teamsToRenewList, 0, 6);

        var renewedTeamsSection = new HorizontalStackLayout();
        // This flag governs the whole bar, while ShowRenewedTeamsList separately controls the
        // divider, the list and its border.
        renewedTeamsSection.SetBinding(IsVisibleProperty, nameof(DynastyTeamsRenewalPageViewModel.ShowRenewedTeamsSection));

        var showHideRenewedTeamsButton = new Button();
        showHideRenewedTeamsButton.SetBinding(Button.TextProperty, nameof(DynastyTeamsRenewalPageViewModel.RenewedTeamsShowHideButtonLabel));
        showHideRenewedTeamsButton.SetBinding(Button.CommandProperty, nameof(DynastyTeamsRenewalPageViewModel.ShowHideRenewedTeamsCommand));
        renewedTeamsSection.Add(showHideRenewedTeamsButton);

        var renewedTeamsDivider = new BoxView { HeightRequest = 1 };
        // The divider, the list and the border share ShowRenewedTeamsList, so one toggle through
        // ShowHideRenewedTeamsCommand hides or shows them together while the button stays visible.
        renewedTeamsDivider.SetBinding(IsVisibleProperty, nameof(DynastyTeamsRenewalPageViewModel.ShowRenewedTeamsList));
        renewedTeamsSection.Add(renewedTeamsDivider);
        rootGrid.Add(renewedTeamsSection, 0, 7);

        var teamsAlreadyRenewedList = new CollectionView { ItemTemplate = CreateRenewedTeamTemplate() };
        teamsAlreadyRenewedList.SetBinding(IsVisibleProperty, nameof(DynastyTeamsRenewalPageViewModel.ShowRenewedTeamsList));
        teamsAlreadyRenewedList.SetBinding(ItemsView.ItemsSourceProperty, nameof(DynastyTeamsRenewalPageViewModel.TeamsAlreadyRenewed));

        var teamsAlreadyRenewedContainer = new Border { Content = teamsAlreadyRenewedList };
        teamsAlreadyRenewedContainer.SetBinding(IsVisibleProperty, nameof(DynastyTeamsRenewalPageViewModel.ShowRenewedTeamsList));
        rootGrid.Add(teamsAlreadyRenewedContainer, 0, 8);

        // Setting Content replaces the page's content with the grid, so only this grid appears on
        // the page.
        Content = rootGrid;
    }
}
