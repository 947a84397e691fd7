/*
 * Builds the bid groups page entirely in code, binding its controls by property path to a
 * BidGroupsLandingPageViewModel in BindingContext. The page's Appearing event runs the view
 * model's AppearingCommand through a behavior, and that behavior's BindingContext is bound to the
 * page's own. Each entry of FAABStateVM.PendingBidGroups is drawn by LoadBidGroupTemplate as a
 * card bound to that bid group. The card's Edit and Delete buttons reach back to the page view
 * model and pass the bid group as the command parameter. Styles and theme colors come from
 * GetStaticResource, which checks page resources before application resources.
 */
namespace CALMEDOR.Pages;

using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Converters;
using CALMEDOR.ViewModels;
using Mopups.Services;
using Syncfusion.Maui.Inputs;

using FontAttributes = Microsoft.Maui.Controls.FontAttributes;
using Path = System.IO.Path;
using Shadow = Microsoft.Maui.Controls.Shadow;
using TextAlignment = Microsoft.Maui.TextAlignment;

public partial class BidGroupsLandingPage : ContentPage
{
	/// <summary>
	/// The page has no XAML: its layout is built here, bound by path to BidGroupsLandingPageViewModel.
	/// </summary>
	private void InitializeComponent()
	{
		Shell.SetNavBarIsVisible(this, false);

		var appearing = new EventToCommandBehavior { EventName = nameof(Appearing) };
		appearing.SetBinding(EventToCommandBehavior.CommandProperty, nameof(BidGroupsLandingPageViewModel.AppearingCommand));
		appearing.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
		Behaviors.Add(appearing);

		var closeButton = new ImageButton { Source = ImageSource.FromFile("arrow_left_white.png"), BackgroundColor = Colors.Transparent };
		closeButton.SetBinding(ImageButton.CommandProperty, nameof(BidGroupsLandingPageViewModel.CloseCommand));

		var faabBalance = new Label { FontSize = 18, FontAttributes = FontAttributes.Bold };
		faabBalance.SetBinding(Label.TextProperty, new Binding("FAABStateVM.FAABBalance", stringFormat: "${0:N0}"));

		var biddingStatusMessage = new Label { FontSize = 14 };
		biddingStatusMessage.SetBinding(Label.TextProperty, nameof(BidGroupsLandingPageViewModel.BiddingStatusMessage));
		biddingStatusMessage.SetBinding(IsVisibleProperty, nameof(BidGroupsLandingPageViewModel.ShowBiddingStatusMessage));

		var noBidGroups = new Label { Text = "You have not created any bid groups for the current processing period.", FontSize = 14 };
		noBidGroups.SetBinding(IsVisibleProperty, nameof(BidGroupsLandingPageViewModel.ShowNoBidGroupsCreatedSection));

		var bidGroups = new VerticalStackLayout { Spacing = 10 };
		bidGroups.SetBinding(BindableLayout.ItemsSourceProperty, "FAABStateVM.PendingBidGroups");
		BindableLayout.SetItemTemplate(bidGroups, new DataTemplate(LoadBidGroupTemplate));
		bidGroups.SetBinding(IsVisibleProperty, nameof(BidGroupsLandingPageViewModel.ShowCreatedBidGroupsSection));

		var createBidGroup = new Button { Text = "Create Bid Group" };
		createBidGroup.SetBinding(Button.CommandProperty, nameof(BidGroupsLandingPageViewModel.CreateBidGroupCommand));
		createBidGroup.SetBinding(IsVisibleProperty, nameof(BidGroupsLandingPageViewModel.AllowCreateNewBidGroup));

		var createGlobalBidGroup = new Button { Text = "Create Global Bid Group" };
		createGlobalBidGroup.SetBinding(Button.CommandProperty, nameof(BidGroupsLandingPageViewModel.CreateGlobalBidGroupCommand));
		createGlobalBidGroup.SetBinding(IsVisibleProperty, nameof(BidGroupsLandingPageViewModel.AllowCreateNewBidGroup));

		var faabBalances = new Button { Text = "View FAAB Balances" };
		faabBalances.SetBinding(Button.CommandProperty, nameof(BidGroupsLandingPageViewModel.ShowFAABBalancesCommand));

		var pendingBidGroups = new VerticalStackLayout
		{
			Spacing = 5,
			Children = { biddingStatusMessage, noBidGroups, bidGroups, createBidGroup, createGlobalBidGroup, faabBalances },
		};
		pendingBidGroups.SetBinding(IsVisibleProperty, nameof(BidGroupsLandingPageViewModel.ShowPendingBidGroups));

		Content = new ScrollView
		{
			Content = new VerticalStackLayout
			{
				new HorizontalStackLayout { closeButton, new Label { Text = "Bid Groups", FontSize = 17, FontAttributes = FontAttributes.Bold } },
				new HorizontalStackLayout { new Label { Text = "REMAINING FAAB DOLLARS", FontSize = 13 }, faabBalance },
				pendingBidGroups,
			},
		};
	}

	/// <summary>
	/// The DataTemplate runs this factory once per pending bid group, so every card gets its own
	/// controls, and the bid group item becomes each card's BindingContext.
	/// </summary>
	private object LoadBidGroupTemplate()
	{
		var card = new Border();
		card.SetValue(VisualElement.StyleProperty, GetStaticResource("CardRounded"));

		// Rows from top to bottom: a 30-unit primary row, the contingency row, a 1-unit separator,
		// the drop row, another 1-unit separator and a 50-unit actions row. The 100-unit first
		// column holds the captions and the star column holds the values.
		var cardGrid = new Grid
		{
			Padding = new Thickness(0, 20, 0, 0),
			RowSpacing = 0,
			ColumnSpacing = 0,
			RowDefinitions =
			{
				new RowDefinition(new GridLength(30)),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(new GridLength(1)),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(new GridLength(1)),
				new RowDefinition(new GridLength(50)),
			},
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(100)),
				new ColumnDefinition(GridLength.Star),
			},
		};

		var primaryLabel = new Label
		{
			Text = "PRIMARY",
			FontSize = 13,
			HorizontalOptions = LayoutOptions.Start,
			VerticalOptions = LayoutOptions.Start,
			Margin = new Thickness(0, 2, 0, 0),
		};
		primaryLabel.SetAppTheme(Label.TextColorProperty, GetStaticResource("SystemGrayLight"), GetStaticResource("SystemGrayDark"));
		cardGrid.Add(primaryLabel, 0, 0);

		// The icon shares column 1 of row 0 with the primary player text. Its top margin of -20
		// cancels the grid's top padding of 20, which lifts the icon to the card's top edge, and
		// End alignment keeps it at the right.
		var globalIcon = new Image
		{
			Source = ImageSource.FromFile("globalIcon.png"),
			HorizontalOptions = LayoutOptions.End,
			Margin = new Thickness(0, -20, -4, 30),
		};
		globalIcon.SetBinding(VisualElement.IsVisibleProperty, "CreatedFromGlobalBidGroup");
		cardGrid.Add(globalIcon, 1, 0);

		var primaryPlayerLabel = new Label
		{
			VerticalOptions = LayoutOptions.Start,
			FontSize = 15,
		};
		// The spans join in this order with no separators between them: "$", the bid amount, the
		// bold player name, the position and the team.
		var primaryPlayerText = new FormattedString();
		primaryPlayerText.Spans.Add(new Span { Text = "$" });
		var bidAmountSpan = new Span();
		bidAmountSpan.SetBinding(Span.TextProperty, new Binding("PrimaryPlayer.BidAmountFormattedString", stringFormat: "{0:N0}"));
		primaryPlayerText.Spans.Add(bidAmountSpan);
		var playerNameSpan = new Span
		{
			FontSize = 15,
			FontAttributes = FontAttributes.Bold,
		};
		playerNameSpan.SetBinding(Span.TextProperty, "PrimaryPlayer.PlayerNameFormattedString");
		primaryPlayerText.Spans.Add(playerNameSpan);
		var positionSpan = new Span();
		positionSpan.SetBinding(Span.TextProperty, "PrimaryPlayer.PositionFormattedString");
		primaryPlayerText.Spans.Add(positionSpan);
		var teamSpan = new Span();
		teamSpan.SetBinding(Span.TextProperty, "PrimaryPlayer.NFLTeamFormattedString");
		primaryPlayerText.Spans.Add(teamSpan);
		primaryPlayerLabel.FormattedText = primaryPlayerText;
		cardGrid.Add(primaryPlayerLabel, 1, 0);

		var contingencyLabel = new Label
		{
			Text = "CONTINGENCY",
			FontSize = 13,
			HorizontalOptions = LayoutOptions.Start,
			VerticalOptions = LayoutOptions.Start,
			Padding = new Thickness(0, 7, 0, 10),
		};
		contingencyLabel.SetAppTheme(Label.TextColorProperty, GetStaticResource("SystemGrayLight"), GetStaticResource("SystemGrayDark"));
		cardGrid.Add(contingencyLabel, 0, 1);

		var contingencyPlayers = new StackLayout
		{
			Spacing = 3,
			Padding = new Thickness(0, 5, 0, 10),
			VerticalOptions = LayoutOptions.Start,
		};
		contingencyPlayers.SetBinding(BindableLayout.ItemsSourceProperty, "ContingencyPlayers");
		// The contingency and drop lists use separate item templates, so their rows can differ in
		// layout.
		BindableLayout.SetItemTemplate(contingencyPlayers, CreateRequestedPlayerTemplate());
		cardGrid.Add(contingencyPlayers, 1, 1);

		var contingencySeparator = new Border();
		contingencySeparator.SetValue(VisualElement.StyleProperty, GetStaticResource("TableRowSeparatorDark"));
		cardGrid.Add(contingencySeparator, 0, 2);
		// Each separator spans both columns, so the line runs across the whole card width.
		Grid.SetColumnSpan(contingencySeparator, 2);

		var dropLabel = new Label
		{
			Text = "DROP",
			FontSize = 13,
			HorizontalOptions = LayoutOptions.Start,
			VerticalOptions = LayoutOptions.Start,
			Padding = new Thickness(0, 7, 0, 10),
		};
		dropLabel.SetAppTheme(Label.TextColorProperty, GetStaticResource("SystemGrayLight"), GetStaticResource("SystemGrayDark"));
		cardGrid.Add(dropLabel, 0, 3);

		var dropPlayers = new StackLayout
		{
			Spacing = 3,
			Padding = new Thickness(0, 5, 0, 10),
			VerticalOptions = LayoutOptions.Start,
		};
		dropPlayers.SetBinding(BindableLayout.ItemsSourceProperty, "BidGroupDropPlayers");
		BindableLayout.SetItemTemplate(dropPlayers, CreateDropPlayerTemplate());
		cardGrid.Add(dropPlayers, 1, 3);

		var dropSeparator = new Border();
		dropSeparator.SetValue(VisualElement.StyleProperty, GetStaticResource("TableRowSeparatorDark"));
		cardGrid.Add(dropSeparator, 0, 4);
		Grid.SetColumnSpan(dropSeparator, 2);

		var actionsGrid = new Grid
		{
			Margin = new Thickness(0),
			RowDefinitions =
			{
				new RowDefinition(new GridLength(50)),
			},
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(new GridLength(1)),
				new ColumnDefinition(GridLength.Star),
			},
		};

		// The icon and the Edit button share cell 0,0. The large right margin moves the icon to
		// the left of the centered text. Vertical margins are 17+17 on iOS and 20+14 elsewhere,
		// both adding to 34 in the 50-unit row, so only the icon's vertical offset depends on the
		// platform.
		var editIcon = new ImageButton
		{
			Source = ImageSource.FromFile("icon_edit_green.png"),
			BackgroundColor = Colors.Transparent,
			Margin = DeviceInfo.Platform == DevicePlatform.iOS
				? new Thickness(0, 17, 63, 17)
				: new Thickness(0, 20, 63, 14),
		};
		actionsGrid.Add(editIcon, 0, 0);

		var editButton = new Button
		{
			Text = "Edit",
			Padding = new Thickness(8, 15, 8, 15),
			TextColor = Color.FromArgb("#78C138"),
			FontAttributes = FontAttributes.Bold,
			FontSize = 18,
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center,
		};
		// The button's BindingContext is the bid group, so the binding walks up the visual tree to
		// the nearest BindingContext of type BidGroupsLandingPageViewModel to find the command.
		editButton.SetBinding(Button.CommandProperty, new Binding("EditBidGroupCommand",
			source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(BidGroupsLandingPageViewModel))));
		// "." passes the card's own bid group, which tells the shared page command which group to
		// edit.
		editButton.SetBinding(Button.CommandParameterProperty, ".");
		editButton.SetValue(VisualElement.StyleProperty, GetStaticResource("TransparentButton"));
		// The button is added after the icon in the same cell, so it is drawn above the icon and
		// receives taps in their overlapping area.
		actionsGrid.Add(editButton, 0, 0);

		// The divider sits in the 1-unit middle column between the Edit and Delete halves.
		var actionsDivider = new Border();
		actionsDivider.SetAppTheme(VisualElement.BackgroundColorProperty, GetStaticResource("SystemGray4Light"), GetStaticResource("SystemGray4Dark"));
		actionsGrid.Add(actionsDivider, 1, 0);

		var deleteIcon = new ImageButton
		{
			Source = ImageSource.FromFile("trade_reject.png"),
			BackgroundColor = Colors.Transparent,
			Margin = DeviceInfo.Platform == DevicePlatform.iOS
				? new Thickness(0, 17, 80, 17)
				: new Thickness(0, 20, 76, 14),
		};
		actionsGrid.Add(deleteIcon, 2, 0);

		var deleteButton = new Button
		{
			Text = "Delete",
			Padding = new Thickness(8, 15, 8, 15),
			FontSize = 18,
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center,
		};
		deleteButton.SetBinding(Button.CommandProperty, new Binding("DeleteBidGroupCommand",
			source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(BidGroupsLandingPageViewModel))));
		// Like Edit, Delete gets the card's bid group as its parameter.
		deleteButton.SetBinding(Button.CommandParameterProperty, ".");
		deleteButton.SetValue(VisualElement.StyleProperty, GetStaticResource("TransparentButtonRed"));
		actionsGrid.Add(deleteButton, 2, 0);

		cardGrid.Add(actionsGrid, 0, 5);
		Grid.SetColumnSpan(actionsGrid, 2);

		card.Content = cardGrid;
		return card;
	}

	/// <summary>
	/// Page resources take precedence over application ones for the same key.
	/// </summary>
	private object GetStaticResource(string key)
	{
		if (Resources.TryGetValue(key, out var pageValue))
			return pageValue;

		var application = Application.Current;
		if (application != null && application.Resources.TryGetValue(key, out var appValue))
			return appValue;

		// A key found in neither place returns null, so the Style or color it was meant to set is
		// left null.
		return null;
	}
}
