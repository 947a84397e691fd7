/*
 * Builds the profile page's account area in code. Each control binds by property name to a
 * ProfilePageViewModel, which must be the inherited binding context. A duration picker, deactivate
 * button and validation label sit above a nested section holding the balance, withdrawal button
 * and transaction list.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProfilePage : ContentPage
	{
		private View CreateAccountSection()
		{
			// Options are shown through their Name property. SelectedItem binds to
			// DurationInMonths, so that property receives the chosen option object, not a number.
			var durationPicker = new Picker { ItemDisplayBinding = new Binding("Name") };
			durationPicker.SetBinding(Picker.ItemsSourceProperty, nameof(ProfilePageViewModel.DurationOptions));
			durationPicker.SetBinding(Picker.SelectedItemProperty, nameof(ProfilePageViewModel.DurationInMonths));

			var deactivateButton = new Button { Text = "Deactivate Your Account" };
			deactivateButton.SetBinding(Button.CommandProperty, nameof(ProfilePageViewModel.DeactivateYourAccountCommand));

			var validationLabel = new Label();
			validationLabel.SetBinding(Label.TextProperty, nameof(ProfilePageViewModel.SelfExclusionValidationMessage));

			var accountBalanceLabel = new Label();
			accountBalanceLabel.SetBinding(Label.TextProperty, nameof(ProfilePageViewModel.AccountBalance));

			var withdrawalButton = new Button { Text = "Withdrawal" };
			withdrawalButton.SetBinding(Button.CommandProperty, nameof(ProfilePageViewModel.WithdrawalFundsCommand));

			var transactionsList = new ListView();
			transactionsList.SetBinding(ListView.ItemsSourceProperty, nameof(ProfilePageViewModel.AccountTransactions));
			// ListView templates must yield cells, so each row wraps a new
			// AccountTransactionRowTemplate's LoadDataTemplate result, cast to View, in a
			// ViewCell.
			transactionsList.ItemTemplate = new DataTemplate(() => new ViewCell { View = (View)new AccountTransactionRowTemplate().LoadDataTemplate() });

			var accountTransactionsSection = new StackLayout
			{
				Children =
				{
					accountBalanceLabel,
					withdrawalButton,
					transactionsList
				}
			};
			// One binding shows or hides the balance, withdrawal button and transactions together.
			accountTransactionsSection.SetBinding(VisualElement.IsVisibleProperty, nameof(ProfilePageViewModel.ShowAccountTransactionsSection));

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
