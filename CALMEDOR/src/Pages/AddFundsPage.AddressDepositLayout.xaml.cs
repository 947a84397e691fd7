/*
 * Builds the address and deposit section of the add-funds page as a vertical stack of city, state,
 * zip and country inputs, then a deposit button and a red validation label. Each control is bound
 * by property name to the page's binding context, which is expected to be an
 * AddFundsPageViewModel. Values therefore flow to and from the view model rather than being read
 * here. The two pickers are also assigned to the page members CreditCardStatePicker and
 * CreditCardCountryPicker, which keeps them reachable outside this method.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class AddFundsPage : ContentPage
{
	private View CreateAddressAndDepositLayout()
	{
		var cityEntry = new Entry { Placeholder = "City" };
		cityEntry.SetBinding(Entry.TextProperty, nameof(AddFundsPageViewModel.City), BindingMode.TwoWay);

		var statePicker = CreditCardStatePicker = new Picker { Title = "State" };
		statePicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddFundsPageViewModel.States), BindingMode.TwoWay);
		// Each item is shown by its Name property, while SelectedItem stays the whole Lookup
		// object, so State receives a Lookup rather than a string.
		statePicker.ItemDisplayBinding = new Binding(nameof(Lookup.Name));
		statePicker.SetBinding(Picker.SelectedItemProperty, nameof(AddFundsPageViewModel.State), BindingMode.TwoWay);

		var zipEntry = new Entry { Placeholder = "Zip" };
		zipEntry.SetBinding(Entry.TextProperty, nameof(AddFundsPageViewModel.Zip), BindingMode.TwoWay);

		var countryPicker = CreditCardCountryPicker = new Picker { Title = "Country" };
		countryPicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddFundsPageViewModel.Countries), BindingMode.TwoWay);
		countryPicker.ItemDisplayBinding = new Binding(nameof(Lookup.Name));
		countryPicker.SetBinding(Picker.SelectedItemProperty, nameof(AddFundsPageViewModel.Country), BindingMode.TwoWay);

		var depositButton = new Button();
		depositButton.SetBinding(Button.CommandProperty, nameof(AddFundsPageViewModel.AddFundsCommand));
		depositButton.SetBinding(Button.TextProperty, nameof(AddFundsPageViewModel.DepositButtonLabel), BindingMode.TwoWay);
		// With Command also bound, the button is usable only when EnableAddFunds is true and
		// AddFundsCommand can execute.
		depositButton.SetBinding(IsEnabledProperty, nameof(AddFundsPageViewModel.EnableAddFunds), BindingMode.TwoWay);

		var depositValidationLabel = new Label { TextColor = Colors.Red };
		depositValidationLabel.SetBinding(Label.TextProperty, nameof(AddFundsPageViewModel.DepositValidationMessage), BindingMode.TwoWay);
		// The message stays hidden until ShowDepositValidationMessage turns true, whatever
		// DepositValidationMessage holds.
		depositValidationLabel.SetBinding(IsVisibleProperty, nameof(AddFundsPageViewModel.ShowDepositValidationMessage), BindingMode.TwoWay);

		return new VerticalStackLayout
		{
			Spacing = 10,
			Children =
			{
				cityEntry,
				statePicker,
				zipEntry,
				countryPicker,
				depositButton,
				depositValidationLabel
			}
		};
	}
}
