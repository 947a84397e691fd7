using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Services;
using static CALMEDOR.Startup;
using CALMEDOR.Shared.Models;
using static CALMEDOR.Shared.Services.InternetDependentService;
using static CALMEDOR.Shared.Services.GoogleAnalyticService;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProfilePage : ContentPage
	{
		/// <summary>
		/// Builds the account controls without setting a BindingContext, so every binding below
		/// resolves against whatever context the page passes down.
		/// </summary>
		private View CreateAccountSection()
		{
			var durationPicker = new Picker();
			// SelectedItem only shows a value when DurationInMonths equals an item in
			// DurationOptions.
			durationPicker.SetBinding(Picker.ItemsSourceProperty, nameof(ProfileViewModel.DurationOptions));
			durationPicker.SetBinding(Picker.SelectedItemProperty, nameof(ProfileViewModel.DurationInMonths));

			var deactivateButton = new Button();
			deactivateButton.SetBinding(Button.CommandProperty, nameof(ProfileViewModel.DeactivateYourAccountCommand));

			var validationLabel = new Label();
			validationLabel.SetBinding(Label.TextProperty, nameof(ProfileViewModel.SelfExclusionValidationMessage));

			var accountBalanceLabel = new Label();
			accountBalanceLabel.SetBinding(Label.TextProperty, nameof(ProfileViewModel.AccountBalance));

			var withdrawalButton = new Button();
			withdrawalButton.SetBinding(Button.CommandProperty, nameof(ProfileViewModel.WithdrawalFundsCommand));

			var transactionsList = new ListView();
			// This string path goes through UserProfileVM on the binding context rather than a
			// ProfileViewModel member, so a rename there is not caught at compile time.
			transactionsList.SetBinding(ListView.ItemsSourceProperty, "UserProfileVM.Transactions");

			var accountTransactionsSection = new StackLayout
			{
				Children =
				{
					accountBalanceLabel,
					withdrawalButton,
					transactionsList
				}
			};
			// Hiding this one layout hides the balance, the withdrawal button and the transaction
			// list together.
			accountTransactionsSection.SetBinding(VisualElement.IsVisibleProperty, nameof(ProfileViewModel.ShowAccountTransactionsSection));

			return new StackLayout
			{
				Children =
				{
					durationPicker,
					deactivateButton,
					validationLabel,
					accountTransactionsSection
				}
			};
		}
	}

}
