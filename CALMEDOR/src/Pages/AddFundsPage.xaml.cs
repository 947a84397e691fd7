/*
 * Builds the add-funds page in code and binds its controls to the view model passed to the
 * constructor. The expiry pickers are kept in fields so that image-button handlers can focus them.
 * A TextChanged handler removes decimal points from the deposit amount.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using CommunityToolkit.Maui.Behaviors;

namespace CALMEDOR.Pages;

public partial class AddFundsPage : ContentPage
{
	private Picker CreditCardExpiryMonthPicker;
	private Picker CreditCardExpiryYearPicker;
	private Picker CreditCardStatePicker;
	private Picker CreditCardCountryPicker;

	public AddFundsPage(AddFundsPageViewModel addFundsPageViewModel)
	{
		InitializeComponent();
		// Bindings created in InitializeComponent resolve against this context once it is set.
		BindingContext = addFundsPageViewModel;
	}

	/// <summary>
	/// The page has no XAML: its layout is built here; the billing address and the deposit button
	/// come from CreateAddressAndDepositLayout.
	/// </summary>
	private void InitializeComponent()
	{
		Title = "Add Funds";

		var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
		appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(AddFundsPageViewModel.AppearingCommand));
		appearingBehavior.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
		Behaviors.Add(appearingBehavior);

		var backButton = new Button { Text = "Back", HorizontalOptions = LayoutOptions.Start };
		backButton.SetBinding(Button.CommandProperty, nameof(AddFundsPageViewModel.BackCommand));

		var accountBalanceLabel = new Label { FontSize = 20, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };
		accountBalanceLabel.SetBinding(Label.TextProperty, nameof(AddFundsPageViewModel.AccountBalance));

		// Quick deposit amount buttons
		var incrementButtons = new HorizontalStackLayout { Spacing = 5 };
		foreach (var amount in new[] { "10", "25", "50", "100" })
		{
			var incrementButton = new Button { Text = amount, CommandParameter = amount };
			incrementButton.SetBinding(Button.CommandProperty, nameof(AddFundsPageViewModel.IncrementDepositAmountCommand));
			incrementButtons.Children.Add(incrementButton);
		}

		var depositAmountEntry = new Entry { Placeholder = "Deposit Amount", Keyboard = Keyboard.Numeric };
		depositAmountEntry.SetBinding(Entry.TextProperty, nameof(AddFundsPageViewModel.DepositAmount), BindingMode.TwoWay);
		depositAmountEntry.TextChanged += DepositAmountOnTextChanged;

		var clearDepositButton = new Button { Text = "Clear" };
		clearDepositButton.SetBinding(Button.CommandProperty, nameof(AddFundsPageViewModel.ClearDepositAmountCommand));

		// Saved credit card
		var savedCardRadio = new RadioButton();
		savedCardRadio.SetBinding(RadioButton.ContentProperty, "AddFundsSettingsVM.CardNumber");
		savedCardRadio.SetBinding(RadioButton.IsCheckedProperty, nameof(AddFundsPageViewModel.SavedCreditCardSelected));
		var newCardRadio = new RadioButton { Content = "New Card" };
		newCardRadio.SetBinding(RadioButton.IsCheckedProperty, nameof(AddFundsPageViewModel.NewCreditCardSelected));
		var savedCardSection = new VerticalStackLayout { Children = { savedCardRadio, newCardRadio } };
		savedCardSection.SetBinding(IsVisibleProperty, "AddFundsSettingsVM.CCInfoFound");

		// New credit card
		var firstNameEntry = new Entry { Placeholder = "First Name" };
		firstNameEntry.SetBinding(Entry.TextProperty, nameof(AddFundsPageViewModel.FirstName));
		var lastNameEntry = new Entry { Placeholder = "Last Name" };
		lastNameEntry.SetBinding(Entry.TextProperty, nameof(AddFundsPageViewModel.LastName));
		var cardNumberEntry = new Entry { Placeholder = "Card Number", Keyboard = Keyboard.Numeric };
		cardNumberEntry.SetBinding(Entry.TextProperty, nameof(AddFundsPageViewModel.CardNumber));

		CreditCardExpiryMonthPicker = new Picker { Title = "Expiry Month", ItemDisplayBinding = new Binding(nameof(Lookup.Name)) };
		CreditCardExpiryMonthPicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddFundsPageViewModel.CreditCardExpiryMonths));
		CreditCardExpiryMonthPicker.SetBinding(Picker.SelectedItemProperty, nameof(AddFundsPageViewModel.CreditCardExpiryMonth));
		CreditCardExpiryYearPicker = new Picker { Title = "Expiry Year", ItemDisplayBinding = new Binding(nameof(Lookup.Name)) };
		CreditCardExpiryYearPicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddFundsPageViewModel.CreditCardExpiryYears));
		CreditCardExpiryYearPicker.SetBinding(Picker.SelectedItemProperty, nameof(AddFundsPageViewModel.CreditCardExpiryYear));

		var addressEntry = new Entry { Placeholder = "Address" };
		addressEntry.SetBinding(Entry.TextProperty, nameof(AddFundsPageViewModel.Address));
		var address2Entry = new Entry { Placeholder = "Address 2" };
		address2Entry.SetBinding(Entry.TextProperty, nameof(AddFundsPageViewModel.Address2));

		var newCardForm = new VerticalStackLayout
		{
			Spacing = 10,
			Children = { firstNameEntry, lastNameEntry, cardNumberEntry, CreditCardExpiryMonthPicker, CreditCardExpiryYearPicker, addressEntry, address2Entry }
		};
		newCardForm.SetBinding(IsVisibleProperty, nameof(AddFundsPageViewModel.NewCreditCardSelected));

		Content = new ScrollView
		{
			Content = new VerticalStackLayout
			{
				Spacing = 10,
				Padding = 10,
				Children = { backButton, accountBalanceLabel, incrementButtons, depositAmountEntry, clearDepositButton, savedCardSection, newCardForm, CreateAddressAndDepositLayout() }
			}
		};
	}

	private void CreditExpiryMonthImageButton_Clicked(object sender, EventArgs e)
	{
		// The picker field is assigned in InitializeComponent.
		CreditCardExpiryMonthPicker.Focus();
	}

	private void CreditExpiryYearImageButton_Clicked(object sender, EventArgs e)
	{
		CreditCardExpiryYearPicker.Focus();
	}

	private void CreditCardStateImageButton_Clicked(object sender, EventArgs e)
	{
		CreditCardStatePicker.Focus();
	}

	private void CreditCardCountryImageButton_Clicked(object sender, EventArgs e)
	{
		CreditCardCountryPicker.Focus();
	}

	private void DepositAmountOnTextChanged(object sender, TextChangedEventArgs e)
	{
		if (string.IsNullOrEmpty(e.NewTextValue))
		{
			return;
		}

		// Typing "12.5" rewrites the text to "125". Setting Text raises TextChanged again, but
		// that second pass finds no dot and stops.
		if (e.NewTextValue.IndexOf('.') > -1)
		{
			string newTextValue = e.NewTextValue.Replace(".", string.Empty);

			((Entry)sender).Text = newTextValue;
		}
	}
}
