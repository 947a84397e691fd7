/*
 * Builds the renewal page in code, binding sections, labels, buttons and two lists to view-model
 * properties by path, and runs a command when the page appears.
 */
using Syncfusion.ListView.XForms;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Services;
using CALMEDOR.Solutions;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyTeamsRenewalPage : ContentPage
    {
        /// <summary>
        /// No binding context is set here, so the bindings resolve only once one is assigned; the
        /// renewed-teams list shows only when both its own flag and its section's flag are true.
        /// </summary>
        private void InitializeComponent()
        {
            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(DynastyTeamsRenewalViewModel.PageAppearingCommand));
            Behaviors.Add(appearingBehavior);

            var backButton = new Button();
            backButton.SetBinding(Button.CommandProperty, nameof(DynastyTeamsRenewalViewModel.BackCommand));

            var adjustedForFirstRoundDepositSection = new StackLayout();
            adjustedForFirstRoundDepositSection.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyTeamsRenewalViewModel.ShowAdjustedForFirstRoundDepositSection));

            var leagueCreditAppliedSection = new StackLayout();
            leagueCreditAppliedSection.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyTeamsRenewalViewModel.ShowLeagueCreditAppliedSection));

            var accountBalanceLabel = new Label();
            accountBalanceLabel.SetBinding(Label.TextProperty, "RenewalsVM.AccountBalance");

            var purchaseAmountLabel = new Label();
            purchaseAmountLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamsRenewalViewModel.PurchaseAmount));

            var completePurchaseButton = new Button();
            completePurchaseButton.SetBinding(Button.CommandProperty, nameof(DynastyTeamsRenewalViewModel.CompletePurchaseCommand));

            var teamsToRenewList = new SfListView { ItemTemplate = new DataTemplate(LoadDataTemplate) };
            teamsToRenewList.SetBinding(SfListView.ItemsSourceProperty, "RenewalsVM.TeamsToRenew");

            var renewedTeamsShowHideButton = new Button();
            renewedTeamsShowHideButton.SetBinding(Button.TextProperty, nameof(DynastyTeamsRenewalViewModel.RenewedTeamsShowHideButtonLabel));
            renewedTeamsShowHideButton.SetBinding(Button.CommandProperty, nameof(DynastyTeamsRenewalViewModel.ShowRenewedTeamsSectionCommand));

            var teamsAlreadyRenewedList = new SfListView { ItemTemplate = RenewedTeamTemplate };
            teamsAlreadyRenewedList.SetBinding(SfListView.ItemsSourceProperty, nameof(DynastyTeamsRenewalViewModel.TeamsAlreadyRenewed));
            teamsAlreadyRenewedList.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyTeamsRenewalViewModel.ShowRenewedTeamsList));

            var renewedTeamsSection = new StackLayout
            {
                Children = { renewedTeamsShowHideButton, teamsAlreadyRenewedList }
            };
            renewedTeamsSection.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyTeamsRenewalViewModel.ShowRenewedTeamsSection));

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        backButton,
                        adjustedForFirstRoundDepositSection,
                        leagueCreditAppliedSection,
                        accountBalanceLabel,
                        purchaseAmountLabel,
                        completePurchaseButton,
                        teamsToRenewList,
                        renewedTeamsSection
                    }
                }
            };
        }
    }
}
