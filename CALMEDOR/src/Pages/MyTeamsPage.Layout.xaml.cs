/*
 * Builds the My Teams page in code rather than XAML, binding every control to properties and
 * commands of the MyTeamsPageViewModel held in BindingContext. A header stack of banner carousel,
 * account buttons and status panels sits in an auto-sized top row, and the pull-to-refresh team
 * list fills the rest. The IR panel shares the list's row so it can cover it. Each header section
 * shows or hides itself through the view model's flags, so this method only wires bindings and
 * holds no state.
 */
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class MyTeamsPage : ContentPage
{
	private void BuildLayout()
	{
		var nonIRPlayersPanel = new VerticalStackLayout { Padding = 10, Spacing = 10 };
		// Two-way binding lets the view model's flag drive the panel, and lets any change the view
		// makes to IsVisible flow back to that flag.
		nonIRPlayersPanel.SetBinding(IsVisibleProperty, nameof(MyTeamsPageViewModel.ShowUserHasNonIRPlayersOnIRPanel), BindingMode.TwoWay);

		var showNonIRPlayersButton = new Button { Text = "Players on IR" };
		showNonIRPlayersButton.SetBinding(Button.CommandProperty, nameof(MyTeamsPageViewModel.ShowNonIRPlayersOnIRCommand));

		var closeNonIRPlayersButton = new Button { Text = "Close" };
		// The Close button reuses the same toggle command as the open button, so pressing it flips
		// the flag back to false and hides the panel.
		closeNonIRPlayersButton.SetBinding(Button.CommandProperty, nameof(MyTeamsPageViewModel.ShowNonIRPlayersOnIRCommand));
		nonIRPlayersPanel.Children.Add(closeNonIRPlayersButton);

		var filtersButton = new Button { Text = "Filters" };
		filtersButton.SetBinding(Button.CommandProperty, nameof(MyTeamsPageViewModel.ShowMyTeamsFiltersCommand));

		var unclaimedPrizesButton = new Button { Text = "Unclaimed Prizes" };
		unclaimedPrizesButton.SetBinding(Button.CommandProperty, nameof(MyTeamsPageViewModel.ShowUsersUnclaimedPrizesCommand));
		unclaimedPrizesButton.SetBinding(IsVisibleProperty, nameof(MyTeamsPageViewModel.ShowUserHasUnclaimedPrizesPanel));

		var profileButton = new Button { Text = "Profile" };
		profileButton.SetBinding(Button.CommandProperty, nameof(MyTeamsPageViewModel.ShowUserProfileCommand));

		var availableCreditsButton = new Button { Text = "Available Credits" };
		availableCreditsButton.SetBinding(Button.CommandProperty, nameof(MyTeamsPageViewModel.ShowUsersAvailableCreditsCommand));
		// This path goes through the nested MyTeamsVMObject rather than a property of the view
		// model itself, as does the withdrawals source below.
		availableCreditsButton.SetBinding(IsVisibleProperty, "MyTeamsVMObject.UserHasAvailableCredits");

		// One row per request of the server's answer, each with its status info and Resend Email.
		var pendingWithdrawalsPanel = new VerticalStackLayout();
		BindableLayout.SetItemTemplate(pendingWithdrawalsPanel, CreateWithdrawalRequestTemplate());
		pendingWithdrawalsPanel.SetBinding(BindableLayout.ItemsSourceProperty, "MyTeamsVMObject.UsersWithdrawals");
		pendingWithdrawalsPanel.SetBinding(IsVisibleProperty, nameof(MyTeamsPageViewModel.ShowPendingWithdrawalRequestsPanel));

		var dynastyRenewalLabel = new Label();
		dynastyRenewalLabel.SetBinding(Label.TextProperty, nameof(MyTeamsPageViewModel.DynastyRenewalMessage));
		var dynastyRenewalButton = new Button { Text = "Dynasty Renewals" };
		dynastyRenewalButton.SetBinding(Button.CommandProperty, nameof(MyTeamsPageViewModel.ShowUsersDynastyTeamsForRenewalCommand));
		var dynastyRenewalPanel = new VerticalStackLayout { Children = { dynastyRenewalLabel, dynastyRenewalButton } };
		dynastyRenewalPanel.SetBinding(IsVisibleProperty, nameof(MyTeamsPageViewModel.ShowUserHasDynastyTeamsForRenewalPanel));

		// The message carries <b> markup.
		var incompletePurchasesLabel = new Label { TextType = TextType.Html };
		incompletePurchasesLabel.SetBinding(Label.TextProperty, nameof(MyTeamsPageViewModel.IncompletePurchasesMessage));
		var incompletePurchasesButton = new Button { Text = "Incomplete Purchases" };
		incompletePurchasesButton.SetBinding(Button.CommandProperty, nameof(MyTeamsPageViewModel.ShowUsersIncompletePurchasesCommand));
		var incompletePurchasesPanel = new VerticalStackLayout { Children = { incompletePurchasesLabel, incompletePurchasesButton } };
		incompletePurchasesPanel.SetBinding(IsVisibleProperty, nameof(MyTeamsPageViewModel.ShowIncompletePurchasesPanel));

		// The banner template is built once from the current BindingContext, so BindingContext
		// should already hold the view model when this runs. Any other object type makes the cast
		// throw.
		MainCarouselView = new CarouselView { ItemTemplate = CreateCarouselBannerTemplate((MyTeamsPageViewModel)BindingContext) };
		MainCarouselView.SetBinding(ItemsView.ItemsSourceProperty, nameof(MyTeamsPageViewModel.BannerAds));
		MainCarouselView.SetBinding(CarouselView.LoopProperty, nameof(MyTeamsPageViewModel.LoopBannerCarousel));
		MainCarouselView.SetBinding(HeightRequestProperty, nameof(MyTeamsPageViewModel.CarouselSectionHeight));
		// A section height of 0 (no banners, or the user hid the carousel) hides it.
		var carouselHidden = new DataTrigger(typeof(CarouselView)) { Binding = new Binding(nameof(MyTeamsPageViewModel.CarouselSectionHeight)), Value = 0 };
		carouselHidden.Setters.Add(new Setter { Property = IsVisibleProperty, Value = false });
		MainCarouselView.Triggers.Add(carouselHidden);

		// CreateTeamCard is called to build the card for each team item the list shows.
		var teamsList = new CollectionView { ItemTemplate = new DataTemplate(CreateTeamCard) };
		teamsList.SetBinding(ItemsView.ItemsSourceProperty, nameof(MyTeamsPageViewModel.FilteredTeamsCollection));

		var refreshView = new RefreshView { Content = teamsList };
		// Two-way binding lets a user's pull set RefreshingVM to true, and lets the view model set
		// it to false to end the spinner.
		refreshView.SetBinding(RefreshView.IsRefreshingProperty, nameof(MyTeamsPageViewModel.RefreshingVM), BindingMode.TwoWay);

		// The Auto row sizes to the header stack, and the Star row gives the team list all
		// remaining height.
		var layout = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Star)
			}
		};
		layout.Add(new VerticalStackLayout { Children = { MainCarouselView, profileButton, availableCreditsButton, pendingWithdrawalsPanel,
			showNonIRPlayersButton, filtersButton, unclaimedPrizesButton, dynastyRenewalPanel, incompletePurchasesPanel } }, 0, 0);
		layout.Add(refreshView, 0, 1);
		// This is added after refreshView in the same cell, so it is drawn over the team list
		// whenever it is visible.
		layout.Add(nonIRPlayersPanel, 0, 1);

		Content = layout;
	}
}
