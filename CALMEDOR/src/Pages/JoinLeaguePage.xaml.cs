/*
 * Builds the join-league screen in code, binding each control by path to the injected view model;
 * its flags toggle which sections show, and Appearing runs its AppearingCommand.
 */
using CALMEDOR.ViewModels;
using CommunityToolkit.Maui.Behaviors;

namespace CALMEDOR.Pages;

public partial class JoinLeaguePage : ContentPage
{
	//We use dependency injection to get the viewmodel. So constructor needs viewmodel
	public JoinLeaguePage(JoinLeaguePageViewModel joinLeaguePageViewModel)
	{
		// These path bindings have no source until BindingContext is set on the next line.
		InitializeComponent();

		BindingContext = joinLeaguePageViewModel; //This means that all bindable elements within this page will use the properties of our viewmodel, that is JoinLeaguePageViewModel.
	}

	/// <summary>
	/// The page has no XAML: its layout is built here, bound by path to JoinLeaguePageViewModel.
	/// </summary>
	private void InitializeComponent()
	{
		var appearing = new EventToCommandBehavior { EventName = nameof(Appearing) };
		appearing.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
		appearing.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
		Behaviors.Add(appearing);

		var busy = new ActivityIndicator();
		busy.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");

		var locationBackButton = new Button { Text = "Back" };
		locationBackButton.SetBinding(Button.CommandProperty, "BackCommand");
		var locationNotAvailableLayout = new VerticalStackLayout { Children = { locationBackButton } };
		locationNotAvailableLayout.SetBinding(IsVisibleProperty, "ShowLocationNotAvilableMessageOnly");

		var formBackButton = new Button { Text = "Back" };
		formBackButton.SetBinding(Button.CommandProperty, "BackCommand");

		var leagueNameLabel = new Label { FontAttributes = FontAttributes.Bold };
		leagueNameLabel.SetBinding(Label.TextProperty, "JoinLeagueRequestInfo.LeagueName");

		var balanceLabel = new Label();
		balanceLabel.SetBinding(Label.TextProperty, new Binding("UserAccountBalance", stringFormat: "Account balance: {0:C2}"));

		var teamNameEntry = new Entry { Placeholder = "Team Name" };
		teamNameEntry.SetBinding(Entry.TextProperty, "TeamName");

		var coManagerCheckBox = new CheckBox { AutomationId = "Co-Manager" };
		coManagerCheckBox.SetBinding(CheckBox.IsCheckedProperty, "JoinLeagueRequestInfo.CoManagerAdded");
		var coManagerNameEntry = new Entry { Placeholder = "Co-Manager Name" };
		coManagerNameEntry.SetBinding(Entry.TextProperty, "CoManagerName");
		coManagerNameEntry.SetBinding(IsVisibleProperty, "JoinLeagueRequestInfo.CoManagerAdded");
		var coManagerEmailEntry = new Entry { Placeholder = "Co-Manager Email", Keyboard = Keyboard.Email };
		coManagerEmailEntry.SetBinding(Entry.TextProperty, "CoManagerEmailAddress");
		coManagerEmailEntry.SetBinding(IsVisibleProperty, "JoinLeagueRequestInfo.CoManagerAdded");

		var vegasDraftCheckBox = new CheckBox { AutomationId = "Co-Manager At Vegas Draft" };
		vegasDraftCheckBox.SetBinding(CheckBox.IsCheckedProperty, "JoinLeagueRequestInfo.CoManagerAtVegasDraftAdded");
		var vegasDraftLabel = new Label();
		vegasDraftLabel.SetBinding(Label.TextProperty, "JoinLeagueRequestInfo.CoManagerAtVegasDraftDescription");
		var vegasDraftLayout = new HorizontalStackLayout { Children = { vegasDraftCheckBox, vegasDraftLabel } };
		vegasDraftLayout.SetBinding(IsVisibleProperty, "JoinLeagueRequestInfo.ShowCoManagerAtVegasDraftOption");

		var depositCheckBox = new CheckBox { AutomationId = "Deposit Only" };
		depositCheckBox.SetBinding(CheckBox.IsCheckedProperty, "JoinLeagueRequestInfo.DepositOptionSelected");
		depositCheckBox.SetBinding(IsEnabledProperty, "JoinLeagueRequestInfo.DepositOptionEnabled");
		var depositLabel = new Label();
		depositLabel.SetBinding(Label.TextProperty, "JoinLeagueRequestInfo.DepositOptionDescription");
		var depositLayout = new HorizontalStackLayout { Children = { depositCheckBox, depositLabel } };
		depositLayout.SetBinding(IsVisibleProperty, "JoinLeagueRequestInfo.ShowDepositOption");

		var creditLabel = new Label();
		creditLabel.SetBinding(Label.TextProperty, "JoinLeagueRequestInfo.CreditDescription");
		var ignoreCreditButton = new Button { Text = "Ignore Credit" };
		ignoreCreditButton.SetBinding(Button.CommandProperty, "ChooseToIgnoreAvailableCreditCommand");
		ignoreCreditButton.SetBinding(IsVisibleProperty, "ShowIgnoreCreditSection");
		var useCreditButton = new Button { Text = "Use Credit" };
		useCreditButton.SetBinding(Button.CommandProperty, "ChooseToUseAvailableCreditCommand");
		useCreditButton.SetBinding(IsVisibleProperty, "ShowUseAvailableCreditSection");
		var creditLayout = new VerticalStackLayout { Children = { creditLabel, ignoreCreditButton, useCreditButton } };
		creditLayout.SetBinding(IsVisibleProperty, "ShowCreditUseChoice");

		var promoCodeEntry = new Entry { Placeholder = "Promo Code" };
		promoCodeEntry.SetBinding(Entry.TextProperty, "JoinLeagueRequestInfo.PromoCode");
		promoCodeEntry.SetBinding(IsEnabledProperty, "JoinLeagueRequestInfo.ManualPromoCodeEntryEnabled");
		var promoCodeButton = new Button();
		promoCodeButton.SetBinding(Button.TextProperty, "JoinLeagueRequestInfo.ManualPromoCodeEntryButtonText");
		promoCodeButton.SetBinding(Button.CommandProperty, "ApplyRemovePromoCodeCommand");
		var promoCodeDescriptionLabel = new Label();
		promoCodeDescriptionLabel.SetBinding(Label.TextProperty, "JoinLeagueRequestInfo.ManualPromoCodeDescription");
		var promoCodeLayout = new VerticalStackLayout { Children = { promoCodeEntry, promoCodeButton, promoCodeDescriptionLabel } };
		promoCodeLayout.SetBinding(IsVisibleProperty, "JoinLeagueRequestInfo.ManualEntryPromoCodeAvailableForPurchase");

		var totalLabel = new Label { FontAttributes = FontAttributes.Bold };
		totalLabel.SetBinding(Label.TextProperty, new Binding("JoinLeagueRequestInfo.TotalPurchaseFee", stringFormat: "Total: {0:C2}"));

		var validationMessageLabel = new Label { TextColor = Colors.Red };
		validationMessageLabel.SetBinding(Label.TextProperty, "ValidationMessage");
		validationMessageLabel.SetBinding(IsVisibleProperty, "ShowValidationMessage");

		var joinButton = new Button { Text = "Join" };
		joinButton.SetBinding(Button.CommandProperty, "JoinLeagueCommand");
		var addFundsButton = new Button { Text = "Add Funds" };
		addFundsButton.SetBinding(Button.CommandProperty, "AddFundsCommand");

		var joinLeagueForm = new VerticalStackLayout
		{
			Spacing = 8,
			Children =
			{
				formBackButton, leagueNameLabel, balanceLabel, teamNameEntry,
				new HorizontalStackLayout { Children = { coManagerCheckBox, new Label { Text = "Co-Manager?" } } },
				coManagerNameEntry, coManagerEmailEntry, vegasDraftLayout, depositLayout, creditLayout, promoCodeLayout,
				totalLabel, validationMessageLabel, joinButton, addFundsButton
			}
		};
		joinLeagueForm.SetBinding(IsVisibleProperty, "ShowJoinLeagueForm");

		Content = new ScrollView
		{
			Content = new VerticalStackLayout { Padding = new Thickness(10), Children = { busy, locationNotAvailableLayout, joinLeagueForm } }
		};
	}
}
