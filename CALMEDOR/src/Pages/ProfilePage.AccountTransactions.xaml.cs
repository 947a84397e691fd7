/*
 * Shows the signed-in user's account balances and a list of their account transactions. The
 * constructor builds the list's row template, binds the page to itself, resolves both services and
 * starts the balance fetch without awaiting it. Transactions are fetched when the page loads and
 * again each time it appears. Both fetches return at once unless Settings reports a logged-in
 * user.
 */
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Communications;
using CALMEDOR.Controls;
using CALMEDOR.Helpers;
using CALMEDOR.Services;

namespace CALMEDOR.Pages;

public partial class ProfilePage : ContentPage
{
	readonly UsersService service;
	readonly RapporteurService service2;

	public ProfilePage()
	{
		InitializeComponent();
		accountBalance.ItemTemplate = CreateTransactionTemplate();
		BindingContext = this;
		service = DependencyService.Get<UsersService>();
		service2 = DependencyService.Get<RapporteurService>();
		// getBalance is async void, so the constructor returns before the balance request
		// finishes.
		getBalance();
		this.Loaded += ProfilePage_Loaded;
	}

    private async void ProfilePage_Loaded(object? sender, EventArgs e)
    {
		await getAccountTransations();
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
		await getAccountTransations();
    }

    public async void getBalance() {
		if (!Settings.IsUserLoggedIn) return;
			var v = await service.GetAccountBalance();
			if (v != null) {
				// The result's three parts map in order to the total, debit and credit balances.
				AccountBalance = v.First;
				DebitBalance = v.Second;
				CreditBalance = v.Third;

			}
		}
	public async Task getAccountTransations() {
		if (!Settings.IsUserLoggedIn) return;
		// The popup stays up until the request returns; on a null result the list keeps its
		// previous items.
		BusyPopup.ShowPopup(this, "Loading......");
		var v = await service.AccountTransaction();
			if (v != null) {
			accountBalance.ItemsSource = v;
			accountBalance.PullToRefresh();
		}
		BusyPopup.DismissPopup();
	}

	static DataTemplate CreateTransactionTemplate()
	{
		return new DataTemplate(() =>
		{
			var transactionDate = new Label { FontSize = 12 };
			transactionDate.SetBinding(Label.TextProperty, nameof(AccountTransactionMobileVM.TransactionDate), BindingMode.TwoWay);

			var description = new Label { FontAttributes = FontAttributes.Bold };
			description.SetBinding(Label.TextProperty, nameof(AccountTransactionMobileVM.Description), BindingMode.TwoWay);

			var amountDescription = new Label { HorizontalTextAlignment = TextAlignment.End };
			amountDescription.SetBinding(Label.TextProperty, nameof(AccountTransactionMobileVM.AmountDescription));

			var balance = new Label { HorizontalTextAlignment = TextAlignment.End, FontSize = 12 };
			balance.SetBinding(Label.TextProperty, nameof(AccountTransactionMobileVM.AccountBalance), BindingMode.TwoWay);

			// The left column takes the remaining width and the right column is sized to its
			// content.
			var grid = new Grid
			{
				Padding = new Thickness(8),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				}
			};
			// Add takes column then row, so the date sits above the description on the left, and
			// the amount sits above the balance on the right.
			grid.Add(transactionDate, 0, 0);
			grid.Add(description, 0, 1);
			grid.Add(amountDescription, 1, 0);
			grid.Add(balance, 1, 1);
			return grid;
		});
	}


	public string AccountBalance { get; set; }
	public string DebitBalance { get; set; }
	public string CreditBalance { get; set; }
}
