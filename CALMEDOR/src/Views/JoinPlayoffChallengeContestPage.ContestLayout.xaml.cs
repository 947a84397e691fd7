/*
 * Builds the contest-join screen in code and returns it wrapped in a ScrollView. Every control is
 * wired to the page's BindingContext by property-path strings, so text, visibility, selections and
 * button actions all come from that object rather than from this method. Paths starting with
 * ContestsPurchaseViewModel go through a nested object on that context. The result is two sibling
 * sections, a lone Back button and the full join form, each shown or hidden by its own flag.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;


namespace CALMEDOR.Pages
{
    public partial class JoinPlayoffChallengeContestPage : ContentPage
    {
        private View CreateContestLayout()
        {
            // A view can have only one parent, so this section and the join form each need their
            // own Back button, both bound to the same command.
            var locationBackButton = new Button { Text = "Back" };
            locationBackButton.SetBinding(Button.CommandProperty, "BackCommand");

            var locationNotAvailableLayout = new StackLayout
            {
                Children = { locationBackButton }
            };
            // Binding paths are matched to property names exactly, so this string has to stay
            // spelled as it is.
            locationNotAvailableLayout.SetBinding(IsVisibleProperty, "ShowLocationNotAvilableMessageOnly");

            var formBackButton = new Button { Text = "Back" };
            formBackButton.SetBinding(Button.CommandProperty, "BackCommand");

            var addFundsButton = new Button { Text = "Add Funds" };
            addFundsButton.SetBinding(Button.CommandProperty, "AddFundsCommand");

            var accountBalanceLabel = new Label();
            accountBalanceLabel.SetBinding(Label.TextProperty, "ContestsPurchaseViewModel.UserAccountBalance");

            var howMany200DollarTeamsLabel = new Label();
            howMany200DollarTeamsLabel.SetBinding(IsVisibleProperty, "Display200DollarTeamsForSaleOption");
            howMany200DollarTeamsLabel.SetBinding(Label.TextProperty, "HowMany200DollarTeamsToPurchaseLabel");

            // Stored in members rather than locals, so the pickers made by the latest call stay
            // reachable after this method returns. Each option is shown by its Name property, and
            // SelectedItem takes the option object itself.
            Num200DollarTeamsPicker = new Picker { Title = "$200 teams", ItemDisplayBinding = new Binding("Name") };
            Num200DollarTeamsPicker.SetBinding(IsVisibleProperty, "Display200DollarTeamsForSaleOption");
            Num200DollarTeamsPicker.SetBinding(Picker.ItemsSourceProperty, "NumberOf200DollarTeamsToPurchaseOptions");
            Num200DollarTeamsPicker.SetBinding(Picker.SelectedItemProperty, "NumberOf200DollarTeamsToPurchase");

            // A one-unit-high BoxView draws a divider line. It shares the picker's visibility flag
            // so the label, picker and line appear or hide as a group.
            var separator200DollarTeams = new BoxView { HeightRequest = 1 };
            separator200DollarTeams.SetBinding(IsVisibleProperty, "Display200DollarTeamsForSaleOption");

            var howMany35DollarTeamsLabel = new Label();
            howMany35DollarTeamsLabel.SetBinding(IsVisibleProperty, "Display35DollarTeamsForSaleOption");
            howMany35DollarTeamsLabel.SetBinding(Label.TextProperty, "HowMany35DollarTeamsToPurchaseLabel");

            Num35DollarTeamsPicker = new Picker { Title = "$35 teams", ItemDisplayBinding = new Binding("Name") };
            Num35DollarTeamsPicker.SetBinding(IsVisibleProperty, "Display35DollarTeamsForSaleOption");
            Num35DollarTeamsPicker.SetBinding(Picker.ItemsSourceProperty, "NumberOf35DollarTeamsToPurchaseOptions");
            Num35DollarTeamsPicker.SetBinding(Picker.SelectedItemProperty, "NumberOf35DollarTeamsToPurchase");

            var separator35DollarTeams = new BoxView { HeightRequest = 1 };
            separator35DollarTeams.SetBinding(IsVisibleProperty, "Display35DollarTeamsForSaleOption");

            var teamNameEntry = new Entry { Placeholder = "Team Name" };
            teamNameEntry.SetBinding(Entry.TextProperty, "TeamName");

            // IsChecked binds two-way by default, so ticking the box writes straight back to the
            // nested purchase object.
            var coManagerAddedCheckBox = new CheckBox { AutomationId = "Co-Manager" };
            coManagerAddedCheckBox.SetBinding(CheckBox.IsCheckedProperty, "ContestsPurchaseViewModel.CoManagerAdded");

            var coManagerNameEntry = new Entry { Placeholder = "Co-Manager Name" };
            coManagerNameEntry.SetBinding(Entry.TextProperty, "CoManagerName");

            var coManagerEmailAddressEntry = new Entry { Placeholder = "Co-Manager Email", Keyboard = Keyboard.Email };
            coManagerEmailAddressEntry.SetBinding(Entry.TextProperty, "CoManagerEmailAddress");

            // The credit labels get their text and visibility from the nested purchase object, so
            // they change as credits are applied.
            var credit200DollarLabel = new Label();
            credit200DollarLabel.SetBinding(Label.TextProperty, "ContestsPurchaseViewModel.LabelFor200DollarCreditApplied");
            credit200DollarLabel.SetBinding(IsVisibleProperty, "ContestsPurchaseViewModel.Show200DollarCreditDetails");

            var credit35DollarLabel = new Label();
            credit35DollarLabel.SetBinding(Label.TextProperty, "ContestsPurchaseViewModel.LabelFor35DollarCreditApplied");
            credit35DollarLabel.SetBinding(IsVisibleProperty, "ContestsPurchaseViewModel.Show35DollarCreditDetails");

            var promoCodesView = new CollectionView();
            promoCodesView.SetBinding(ItemsView.ItemsSourceProperty, "ContestsPurchaseViewModel.PromoCodesAppliedToThisPurchase");

            var promoCodeLabel = new Label();
            // OneWay means the label only shows the code and never writes back.
            promoCodeLabel.SetBinding(Label.TextProperty, "ContestsPurchaseViewModel.PromoCode", BindingMode.OneWay);

            var validationMessageLabel = new Label { TextColor = Colors.Red };
            validationMessageLabel.SetBinding(Label.TextProperty, "ValidationMessage");
            validationMessageLabel.SetBinding(IsVisibleProperty, "ShowValidationMessage");

            var joinButton = new Button { Text = "Join" };
            joinButton.SetBinding(Button.CommandProperty, "JoinLeagueCommand");

            // The order of the children is the top-to-bottom order on screen. Buttons sit above
            // the balance and pickers, and the Join button comes last.
            var joinLeagueForm = new StackLayout
            {
                Children =
                {
                    formBackButton,
                    addFundsButton,
                    accountBalanceLabel,
                    howMany200DollarTeamsLabel,
                    Num200DollarTeamsPicker,
                    separator200DollarTeams,
                    howMany35DollarTeamsLabel,
                    Num35DollarTeamsPicker,
                    separator35DollarTeams,
                    teamNameEntry,
                    coManagerAddedCheckBox,
                    coManagerNameEntry,
                    coManagerEmailAddressEntry,
                    credit200DollarLabel,
                    credit35DollarLabel,
                    promoCodesView,
                    promoCodeLabel,
                    validationMessageLabel,
                    joinButton
                }
            };
            joinLeagueForm.SetBinding(IsVisibleProperty, "ShowJoinLeagueForm");

            // The outer StackLayout stacks the two sections. The ScrollView lets the long form
            // scroll when it is taller than the screen.
            return new ScrollView
            {
                Content = new StackLayout
                {
                    Children = { locationNotAvailableLayout, joinLeagueForm }
                }
            };
        }
    }
}
