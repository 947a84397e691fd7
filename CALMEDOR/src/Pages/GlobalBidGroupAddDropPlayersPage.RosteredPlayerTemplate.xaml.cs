/*
 * Builds, in code, the item template for rostered players on the add/drop page. Each item becomes
 * a two-row grid holding a headshot, a name and info line, projected points, ownership, an
 * availability button and a drop button, with a thin separator underneath. Text and visibility
 * bind to the item's own properties. Commands are reached through the nearest ancestor whose
 * binding context is the page view model, so taps hand the item or its PlayerID back to that view
 * model. Styles and colours come from FindResource.
 */
using FFImageLoading.Maui;
using CALMEDOR.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
{
	/// <summary>
	/// Looks in the page's dictionary first, so a page-level entry overrides an application-level
	/// one with the same key. It returns null when neither has the key, and callers cast with "as",
	/// so a missing style or colour leaves that property null rather than throwing.
	/// </summary>
	private object FindResource(string key)
	{
		if (Resources != null && Resources.TryGetValue(key, out var value))
			return value;
		if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			return value;
		return null;
	}

	/// <summary>
	/// A new source is made for each binding. It walks up the visual tree to the first ancestor
	/// whose BindingContext is GlobalBidGroupAddDropPlayersPageViewModel, because each row's own
	/// BindingContext is the player item, not the view model.
	/// </summary>
	private static RelativeBindingSource ViewModelSource() =>
		new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(GlobalBidGroupAddDropPlayersPageViewModel));

	private DataTemplate CreateRosteredPlayerTemplate()
	{
		// The factory runs for every item view the list creates, so each row gets its own controls
		// and repeats the resource lookups.
		return new DataTemplate(() =>
		{
			var row = new Grid
			{
				VerticalOptions = LayoutOptions.Start,
				RowSpacing = 0,
				HorizontalOptions = LayoutOptions.Fill,
				Padding = new Thickness(0)
			};
			// Row 0 holds the 38-unit content and row 1 is the 1-unit separator line.
			row.RowDefinitions.Add(new RowDefinition(new GridLength(38)));
			row.RowDefinitions.Add(new RowDefinition(new GridLength(1)));
			// Six columns are defined. The headshot gets 37, details take all leftover width, and
			// projected points, ownership, availability and drop get fixed widths of 39, 40, 50
			// and 34.
			row.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(37)));
			row.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
			row.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(39)));
			row.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(40)));
			row.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(50)));
			row.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(34)));

			// If the URL bound below fails to load, the bundled anonymous_player.png is shown
			// instead.
			var headshot = new CachedImage
			{
				Style = FindResource("PlayerImage") as Style,
				BackgroundColor = Colors.Transparent,
				Aspect = Aspect.AspectFit,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.End,
				ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
			};
			headshot.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
			Grid.SetRow(headshot, 0);
			Grid.SetColumn(headshot, 0);
			row.Children.Add(headshot);

			var details = new Grid
			{
				RowSpacing = 0,
				ColumnSpacing = 0,
				Margin = new Thickness(0, 0, 5, 0)
			};
			details.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
			details.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
			details.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
			details.RowDefinitions.Add(new RowDefinition(new GridLength(18)));
			Grid.SetRow(details, 0);
			Grid.SetColumn(details, 1);

			var nameLabel = new Label
			{
				Style = FindResource("PlayerCardLink") as Style,
				FontSize = 14
			};
			nameLabel.SetBinding(Label.TextProperty, "FullName");
			Grid.SetRow(nameLabel, 0);
			Grid.SetColumn(nameLabel, 0);
			Grid.SetColumnSpan(nameLabel, 4);
			var nameTap = new TapGestureRecognizer();
			nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowPlayerCardCommand", source: ViewModelSource()));
			// The "." path passes the whole player item as the parameter to ShowPlayerCardCommand.
			nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
			nameLabel.GestureRecognizers.Add(nameTap);
			details.Children.Add(nameLabel);

			var infoLine = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = 0,
				Margin = new Thickness(0, 0, 0, 4)
			};
			Grid.SetRow(infoLine, 1);
			Grid.SetColumn(infoLine, 0);

			var positionLabel = new Label();
			positionLabel.SetBinding(Label.TextProperty, "Position");
			// The style is bound from the item, so the look of the position text can differ per
			// player.
			positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
			infoLine.Children.Add(positionLabel);

			var teamLabel = new Label
			{
				Style = FindResource("PlayerTeam") as Style,
				Margin = new Thickness(2, 0, 0, 0)
			};
			teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
			infoLine.Children.Add(teamLabel);

			var injuryLabel = new Label
			{
				TextColor = Colors.Red,
				FontSize = 12,
				Margin = new Thickness(2, 0, 0, 0)
			};
			injuryLabel.SetBinding(Label.TextProperty, "InjuryStatus");
			infoLine.Children.Add(injuryLabel);

			var separatorLabel = new Label
			{
				Text = " | ",
				HorizontalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				Style = FindResource("PlayerTeam") as Style,
				Padding = new Thickness(0)
			};
			infoLine.Children.Add(separatorLabel);

			var opponentLabel = new Label
			{
				HorizontalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				Style = FindResource("PlayerTeam") as Style,
				Padding = new Thickness(0)
			};
			opponentLabel.SetBinding(Label.TextProperty, "NextOpponent");
			infoLine.Children.Add(opponentLabel);

			details.Children.Add(infoLine);
			row.Children.Add(details);

			var projectedLabel = new Label
			{
				Style = FindResource("TableData") as Style,
				FontSize = 12,
				Margin = new Thickness(0, 2, 0, 0)
			};
			projectedLabel.SetBinding(Label.TextProperty, "ProjectedLeagueFantasyPoints");
			Grid.SetRow(projectedLabel, 0);
			Grid.SetColumn(projectedLabel, 2);
			row.Children.Add(projectedLabel);

			var ownedLabel = new Label
			{
				Style = FindResource("TableData") as Style,
				FontSize = 12,
				Margin = new Thickness(0, 2, 0, 0)
			};
			ownedLabel.SetBinding(Label.TextProperty, "PercentageOwned");
			Grid.SetRow(ownedLabel, 0);
			Grid.SetColumn(ownedLabel, 3);
			row.Children.Add(ownedLabel);

			var availabilityButton = new Button
			{
				Margin = new Thickness(0, 4, 4, 4),
				Style = FindResource("BlueOutlineButton") as Style
			};
			availabilityButton.SetBinding(Button.CommandProperty, new Binding("ShowPlayerAvailabilityCommand", source: ViewModelSource()));
			// Only PlayerID goes to the availability command, while the button's text shows
			// NumLeaguesOnUsersTeamRosterDetailed.
			availabilityButton.SetBinding(Button.CommandParameterProperty, "PlayerID");
			availabilityButton.SetBinding(Button.TextProperty, "NumLeaguesOnUsersTeamRosterDetailed");
			Grid.SetRow(availabilityButton, 0);
			Grid.SetColumn(availabilityButton, 4);
			row.Children.Add(availabilityButton);

			// Values set directly here take precedence over matching setters in the RedButton
			// style.
			var dropButton = new Button
			{
				Text = "-",
				FontAttributes = FontAttributes.Bold,
				CornerRadius = 4,
				Margin = new Thickness(0, 4, 0, 4),
				BorderColor = FindResource("Red2") as Color,
				FontSize = 22,
				Padding = new Thickness(0, 0, 0, 2),
				Style = FindResource("RedButton") as Style
			};
			// When ShowDropButton is false the button is hidden, but column 5 keeps its fixed 34
			// width, so the row layout does not shift.
			dropButton.SetBinding(VisualElement.IsVisibleProperty, "ShowDropButton");
			// The drop button passes the whole item, unlike the availability button, which passes
			// only the ID.
			dropButton.SetBinding(Button.CommandProperty, new Binding("AddDropPlayerCommand", source: ViewModelSource()));
			dropButton.SetBinding(Button.CommandParameterProperty, ".");
			Grid.SetRow(dropButton, 0);
			Grid.SetColumn(dropButton, 5);
			row.Children.Add(dropButton);

			var rowSeparator = new Border
			{
				Style = FindResource("TableRowSeparator") as Style,
				BackgroundColor = Color.FromArgb("#F2F4FB")
			};
			Grid.SetRow(rowSeparator, 1);
			Grid.SetColumn(rowSeparator, 0);
			// The separator sits in row 1 and spans all six columns, forming a full-width line
			// under each player.
			Grid.SetColumnSpan(rowSeparator, 6);
			row.Children.Add(rowSeparator);

			return row;
		});
	}
}
