/*
 * Builds the drop-player page in code and binds it to its view model, which holds all state and
 * commands. The page's BindingContext flows to its children: the top list shows the current bid
 * group's drop players, each row with up, down and remove buttons, and the list below shows
 * Roster. Row buttons call page-level commands with their own row item as the parameter, so
 * reordering and removal are handled by the view model.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;
using Syncfusion.Maui.ListView;

namespace CALMEDOR.Pages;

// All the XAML Pages have this line. it's connect each .XAML file with a partial class
// that pairs with it.
public partial class BidGroupsDropPlayerPage : ContentPage
{
	public BidGroupsDropPlayerPage(BidGroupsDropPlayerPageViewModel bidGroupsDropPlayerPageViewModel)
	{
		// The bindings are created by path before BindingContext is set here and resolve once the
		// view model arrives; the Appearing behavior takes the same context through its own
		// binding to the page.
		InitializeComponent();
		BindingContext = bidGroupsDropPlayerPageViewModel;
	}

	/// <summary>
	/// The page has no XAML: its layout is built here, bound by path to BidGroupsDropPlayerPageViewModel.
	/// </summary>
	private void InitializeComponent()
	{
		Shell.SetNavBarIsVisible(this, false);

		var appearing = new EventToCommandBehavior { EventName = nameof(Appearing) };
		appearing.SetBinding(EventToCommandBehavior.CommandProperty, nameof(BidGroupsDropPlayerPageViewModel.AppearingCommand));
		appearing.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
		Behaviors.Add(appearing);

		var backButton = new ImageButton { Source = ImageSource.FromFile("arrow_left_white.png"), BackgroundColor = Colors.Transparent };
		backButton.SetBinding(ImageButton.CommandProperty, nameof(BidGroupsDropPlayerPageViewModel.BackCommand));

		var dropPlayers = new VerticalStackLayout();
		dropPlayers.SetBinding(BindableLayout.ItemsSourceProperty, "CurrentBidGroup.BidGroupDropPlayers");
		BindableLayout.SetItemTemplate(dropPlayers, CreateDropPlayerTemplate());
		dropPlayers.SetBinding(IsVisibleProperty, nameof(BidGroupsDropPlayerPageViewModel.DropPlayerSet));

		var saveButton = new Button { Text = "Save Bid Group" };
		saveButton.SetBinding(Button.CommandProperty, nameof(BidGroupsDropPlayerPageViewModel.SaveBidGroupCommand));

		var validationMessage = new Label { TextColor = Colors.Red };
		validationMessage.SetBinding(Label.TextProperty, nameof(BidGroupsDropPlayerPageViewModel.ValidationMessage));

		var roster = new SfListView { ItemTemplate = new DataTemplate(new DropPlayerRowTemplate().LoadDataTemplate) };
		roster.SetBinding(SfListView.ItemsSourceProperty, nameof(BidGroupsDropPlayerPageViewModel.Roster));

		var top = new VerticalStackLayout
		{
			new HorizontalStackLayout { backButton, new Label { Text = "Bid Groups", FontSize = 17, FontAttributes = FontAttributes.Bold } },
			new Label { Text = "Select player(s) from your roster to drop. Only one player will be dropped, drag and drop the players in order of priority to drop." },
			dropPlayers,
			saveButton,
			validationMessage,
		};
		var root = new Grid { RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star) } };
		root.Add(top, 0, 0);
		root.Add(roster, 0, 1);
		Content = root;
	}

	private DataTemplate CreateDropPlayerTemplate()
	{
		// The factory runs once per item in CurrentBidGroup.BidGroupDropPlayers, so each row gets
		// a fresh view tree whose context is that player.
		return new DataTemplate(() =>
		{
			var itemLayout = new StackLayout
			{
				Spacing = 0d,
				Padding = new Thickness(0d, 0d, 0d, 0d)
			};
			Grid.SetRow(itemLayout, 0);

			// Row 0 is 30 high, with the name label filling the remaining width before three
			// 34-wide button columns (1, 2, 3); row 1 is 7 high and holds the separator spanning
			// all four columns.
			var rowGrid = new Grid
			{
				Style = FindStyle("LightDarkGrid"),
				RowSpacing = 0d,
				Padding = new Thickness(0d, 0d, 0d, 0d),
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(30d) },
					new RowDefinition { Height = new GridLength(7d) }
				},
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = new GridLength(34d) },
					new ColumnDefinition { Width = new GridLength(34d) },
					new ColumnDefinition { Width = new GridLength(34d) }
				}
			};

			var playerNameSpan = new Span { FontSize = 15d, FontAttributes = FontAttributes.Bold };
			playerNameSpan.SetBinding(Span.TextProperty, new Binding("PlayerNameFormattedString"));
			var positionSpan = new Span { FontSize = 13d };
			positionSpan.SetBinding(Span.TextProperty, new Binding("PositionFormattedString"));
			var teamSpan = new Span { FontSize = 13d };
			teamSpan.SetBinding(Span.TextProperty, new Binding("NFLTeamFormattedString"));

			var formattedText = new FormattedString();
			formattedText.Spans.Add(playerNameSpan);
			formattedText.Spans.Add(positionSpan);
			formattedText.Spans.Add(teamSpan);

			var playerLabel = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				FontSize = 15d,
				LineBreakMode = LineBreakMode.TailTruncation,
				FormattedText = formattedText
			};
			Grid.SetColumn(playerLabel, 0);
			rowGrid.Children.Add(playerLabel);

			// Up and down visibility is read from the row item itself, not from the page view
			// model.
			var upButton = CreateRowButton(1, "arrow_up_circle_gray.png", "MovePlayerUpCommand");
			upButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowUpButton"));
			rowGrid.Children.Add(upButton);

			var downButton = CreateRowButton(2, "arrow_down_circle_gray.png", "MovePlayerDownCommand");
			downButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowDownButton"));
			rowGrid.Children.Add(downButton);

			var removeButton = CreateRowButton(3, "icon_remove.png", "RemovePlayerCommand");
			rowGrid.Children.Add(removeButton);

			var separator = new Border
			{
				Style = FindStyle("TableRowSeparatorDark"),
				Margin = new Thickness(0d, 3d, 0d, 3d)
			};
			Grid.SetRow(separator, 1);
			Grid.SetColumnSpan(separator, 4);
			rowGrid.Children.Add(separator);

			itemLayout.Children.Add(rowGrid);
			return itemLayout;
		});
	}

	private static ImageButton CreateRowButton(int column, string imageFile, string commandPath)
	{
		var button = new ImageButton
		{
			Source = ImageSource.FromFile(imageFile),
			VerticalOptions = LayoutOptions.Fill,
			Margin = new Thickness(4d, 1d, 0d, 1d),
			HorizontalOptions = LayoutOptions.End,
			BackgroundColor = Colors.Transparent
		};
		Grid.SetColumn(button, column);
		// FindAncestorBindingContext walks up to the nearest ancestor whose context is a
		// BidGroupsDropPlayerPageViewModel, so the command comes from the page while the parameter
		// below is the row's own item (".").
		button.SetBinding(ImageButton.CommandProperty, new Binding(commandPath,
			source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(BidGroupsDropPlayerPageViewModel))));
		button.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
		return button;
	}

	private Style FindStyle(string key)
	{
		// Page resources are checked before application resources; a missing key or a value that
		// is not a Style gives null, which leaves the element unstyled.
		if (Resources.TryGetValue(key, out var pageValue))
			return pageValue as Style;
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
			return appValue as Style;
		return null;
	}
}
