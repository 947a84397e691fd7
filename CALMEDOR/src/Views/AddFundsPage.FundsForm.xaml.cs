/*
 * Builds the add-funds screen in code as one StackLayout that holds a location-unavailable notice
 * and the deposit form, with every control tied by data binding to members of AddFundsViewModel.
 * No BindingContext is set here, so each binding path resolves against the context the controls
 * inherit once they are placed on the page. The view model decides which sections appear through
 * its flags. Button taps reach it only through bound commands, and entries and pickers write user
 * input back through their bindings.
 */
using CALMEDOR.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddFundsPage : ContentPage
    {
        /// <summary>
        /// Loads the compiled XAML for the page; the code-built form below is separate from it and
        /// is created only when BuildAddFundsForm runs.
        /// </summary>
        public AddFundsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns a new view tree on each call. Children are added in display order, top to
        /// bottom, because a StackLayout stacks them in the order they are added.
        /// </summary>
        private View BuildAddFundsForm()
        {
            var layout = new StackLayout();

            // Shown when deposits are not allowed at the current location
            var locationMessage = new StackLayout();
            // The notice and the form below are bound to separate visibility properties, so
            // nothing in this method stops both from showing at once.
            locationMessage.SetBinding(VisualElement.IsVisibleProperty, nameof(AddFundsViewModel.ShowLocationNotAvilableMessageOnly));
            var locationBackButton = new Button { Text = "Back" };
            locationBackButton.SetBinding(Button.CommandProperty, nameof(AddFundsViewModel.AddFundsBackCommand));
            locationMessage.Children.Add(locationBackButton);
            layout.Children.Add(locationMessage);

            var addFundsForm = new StackLayout();
            addFundsForm.SetBinding(VisualElement.IsVisibleProperty, nameof(AddFundsViewModel.ShowAddFundsForm));

            var formBackButton = new Button { Text = "Back" };
            // Both Back buttons run the same AddFundsBackCommand, so leaving works the same way
            // from either section.
            formBackButton.SetBinding(Button.CommandProperty, nameof(AddFundsViewModel.AddFundsBackCommand));
            addFundsForm.Children.Add(formBackButton);

            var accountBalanceLabel = new Label();
            accountBalanceLabel.SetBinding(Label.TextProperty, nameof(AddFundsViewModel.AccountBalance));
            addFundsForm.Children.Add(accountBalanceLabel);

            // Quick deposit amount buttons
            var incrementButtons = new StackLayout { Orientation = StackOrientation.Horizontal };
            // All four buttons share one command and differ only in CommandParameter, which is the
            // label string itself. For example, tapping the "25" button executes
            // IncrementDepositAmountCommand with the string "25".
            foreach (var amount in new[] { "10", "25", "50", "100" })
            {
                var incrementButton = new Button { Text = amount, CommandParameter = amount };
                incrementButton.SetBinding(Button.CommandProperty, nameof(AddFundsViewModel.IncrementDepositAmountCommand));
                incrementButtons.Children.Add(incrementButton);
            }
            addFundsForm.Children.Add(incrementButtons);

            // Numeric only chooses the on-screen keyboard, and DepositAmount still receives the
            // entry's text. Entry.Text binds two-way by default, so typed amounts flow back to the
            // view model.
            var depositAmountEntry = new Entry { Keyboard = Keyboard.Numeric };
            depositAmountEntry.SetBinding(Entry.TextProperty, nameof(AddFundsViewModel.DepositAmount));
            addFundsForm.Children.Add(depositAmountEntry);

            var clearDepositButton = new Button { Text = "Clear" };
            clearDepositButton.SetBinding(Button.CommandProperty, nameof(AddFundsViewModel.ClearDepositAmountCommand));
            addFundsForm.Children.Add(clearDepositButton);

            // Saved credit card
            var savedCardSection = new StackLayout();
            // This is a dotted path: the binding reads AddFundsSettingsVM from the context and
            // then CCInfoFound on it, so the saved-card section hides when that flag is false.
            savedCardSection.SetBinding(VisualElement.IsVisibleProperty, "AddFundsSettingsVM.CCInfoFound");

            // The two radio buttons share the parent savedCardSection and have no GroupName, so
            // Xamarin.Forms groups them and checking one unchecks the other.
            var savedCardRadio = new RadioButton();
            savedCardRadio.SetBinding(VisualElement.IsVisibleProperty, "AddFundsSettingsVM.CCInfoFound");
            savedCardRadio.SetBinding(RadioButton.IsCheckedProperty, nameof(AddFundsViewModel.SavedCreditCardSelected));
            savedCardSection.Children.Add(savedCardRadio);

            var savedCardNumberLabel = new Label();
            savedCardNumberLabel.SetBinding(VisualElement.IsVisibleProperty, "AddFundsSettingsVM.CCInfoFound");
            savedCardNumberLabel.SetBinding(Label.TextProperty, "AddFundsSettingsVM.CardNumber");
            savedCardSection.Children.Add(savedCardNumberLabel);

            var newCardRadio = new RadioButton();
            newCardRadio.SetBinding(VisualElement.IsVisibleProperty, "AddFundsSettingsVM.CCInfoFound");
            newCardRadio.SetBinding(RadioButton.IsCheckedProperty, nameof(AddFundsViewModel.NewCreditCardSelected));
            savedCardSection.Children.Add(newCardRadio);

            addFundsForm.Children.Add(savedCardSection);

            // New credit card
            var newCardForm = new StackLayout();
            // The new-card fields show only while NewCreditCardSelected is true, the same property
            // that the new-card radio button's IsChecked is bound to.
            newCardForm.SetBinding(VisualElement.IsVisibleProperty, nameof(AddFundsViewModel.NewCreditCardSelected));

            var firstNameEntry = new Entry();
            firstNameEntry.SetBinding(Entry.TextProperty, nameof(AddFundsViewModel.FirstName));
            newCardForm.Children.Add(firstNameEntry);

            var lastNameEntry = new Entry();
            lastNameEntry.SetBinding(Entry.TextProperty, nameof(AddFundsViewModel.LastName));
            newCardForm.Children.Add(lastNameEntry);

            var cardNumberEntry = new Entry { Keyboard = Keyboard.Numeric };
            cardNumberEntry.SetBinding(Entry.TextProperty, nameof(AddFundsViewModel.CardNumber));
            newCardForm.Children.Add(cardNumberEntry);

            // Unlike the other controls, the three pickers are kept in class members rather than
            // locals, so other code in the class can reach them after the form is built.
            CreditCardExpiryMonthPicker = new Picker();
            CreditCardExpiryMonthPicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddFundsViewModel.CreditCardExpiryMonths));
            CreditCardExpiryMonthPicker.SetBinding(Picker.SelectedItemProperty, nameof(AddFundsViewModel.CreditCardExpiryMonth));
            newCardForm.Children.Add(CreditCardExpiryMonthPicker);

            CreditCardExpiryYearPicker = new Picker();
            CreditCardExpiryYearPicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddFundsViewModel.CreditCardExpiryYears));
            CreditCardExpiryYearPicker.SetBinding(Picker.SelectedItemProperty, nameof(AddFundsViewModel.CreditCardExpiryYear));
            newCardForm.Children.Add(CreditCardExpiryYearPicker);

            var addressEntry = new Entry();
            addressEntry.SetBinding(Entry.TextProperty, nameof(AddFundsViewModel.Address));
            newCardForm.Children.Add(addressEntry);

            var address2Entry = new Entry();
            address2Entry.SetBinding(Entry.TextProperty, nameof(AddFundsViewModel.Address2));
            newCardForm.Children.Add(address2Entry);

            var cityEntry = new Entry();
            cityEntry.SetBinding(Entry.TextProperty, nameof(AddFundsViewModel.City));
            newCardForm.Children.Add(cityEntry);

            CreditCardStatePicker = new Picker();
            CreditCardStatePicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddFundsViewModel.States));
            CreditCardStatePicker.SetBinding(Picker.SelectedItemProperty, nameof(AddFundsViewModel.State));
            newCardForm.Children.Add(CreditCardStatePicker);

            var zipEntry = new Entry { Keyboard = Keyboard.Numeric };
            zipEntry.SetBinding(Entry.TextProperty, nameof(AddFundsViewModel.Zip));
            newCardForm.Children.Add(zipEntry);

            addFundsForm.Children.Add(newCardForm);
            layout.Children.Add(addFundsForm);

            // The caller receives the outer layout holding both sections and must place it on the
            // page for it to appear.
            return layout;
        }
    }
}
