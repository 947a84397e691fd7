using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class AddFundsPage : ContentPage
{
	public AddFundsPage(AddFundsPageViewModel addFundsPageViewModel)
	{
		InitializeComponent();
		BindingContext = addFundsPageViewModel;
	}

	/// <summary>
	/// Focusing the picker opens its list, so the image button acts as the picker's trigger.
	/// </summary>
	private void CreditExpiryMonthImageButton_Clicked(object sender, EventArgs e)
	{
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

		// Setting Text raises TextChanged again; the second pass finds no '.' and stops, so this
		// doesn't loop. Only '.' is stripped, so "12.50" becomes "1250".
		if (e.NewTextValue.IndexOf('.') > -1)
		{
			string newTextValue = e.NewTextValue.Replace(".", string.Empty);

			((Entry)sender).Text = newTextValue;
		}
	}
}
