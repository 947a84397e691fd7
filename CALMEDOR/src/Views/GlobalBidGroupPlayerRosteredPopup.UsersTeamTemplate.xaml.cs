/*
 * Builds this popup's row template for the user's teams. Each row is a grid of two rows: a content
 * row and a one-unit separator row. The grid's style, availability image, league-and-team name and
 * balance come from bindings to CreateGlobalBidGroupVM_UsersTeam properties. The separator's style
 * comes from FindStaticResource, which checks the page's own resources before the application's.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Mopups.Animations;
using Mopups.Enums;
using Mopups.Pages;
using Mopups.Services;
using System.Net.Http;
using System.Net.Http.Headers;

namespace CALMEDOR.Pages
{
	public partial class GlobalBidGroupPlayerRosteredPopup : PopupPage
	{
		private DataTemplate CreateUsersTeamTemplate()
		{
			// The factory builds a fresh grid and fresh controls on each call, so no two cells
			// share views; the bindings name only properties and resolve against each cell's own
			// binding context.
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(0, 0, 10, 0)
				};
				grid.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityContainerStyle));
				// Row 0 holds the content at a fixed height of 40, and row 1 holds the separator.
				grid.RowDefinitions.Add(new RowDefinition { Height = 40 });
				grid.RowDefinitions.Add(new RowDefinition { Height = 1 });
				// The columns are a 6-wide availability strip, a 20-wide icon, the name in the
				// remaining width, and a 60-wide balance.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 6 });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 20 });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 60 });

				// The -20 bottom margin lets the strip extend past row 0 over the separator row.
				var availabilityFrame = new Frame
				{
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					CornerRadius = 0,
					Margin = new Thickness(0, 0, 0, -20)
				};
				availabilityFrame.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityFrameStyle));
				Grid.SetRow(availabilityFrame, 0);
				Grid.SetColumn(availabilityFrame, 0);
				grid.Children.Add(availabilityFrame);

				var availabilityImage = new Image
				{
					BackgroundColor = Colors.Transparent,
					VerticalOptions = LayoutOptions.Center
				};
				availabilityImage.SetBinding(Image.SourceProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityImageSourceFilename));
				Grid.SetRow(availabilityImage, 0);
				Grid.SetColumn(availabilityImage, 1);
				grid.Children.Add(availabilityImage);

				var teamNameLabel = new Label
				{
					VerticalOptions = LayoutOptions.Center
				};
				teamNameLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeagueAndTeamName));
				teamNameLabel.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityLabelStyle));
				Grid.SetRow(teamNameLabel, 0);
				Grid.SetColumn(teamNameLabel, 2);
				grid.Children.Add(teamNameLabel);

				var balanceLabel = new Label
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.End,
					HorizontalTextAlignment = TextAlignment.End
				};
				// C0 formats the balance as currency with no decimals in the current culture, so
				// 125 shows as $125 under en-US.
				balanceLabel.SetBinding(Label.TextProperty, new Binding(nameof(CreateGlobalBidGroupVM_UsersTeam.FAABBalance), stringFormat: "{0:C0}"));
				balanceLabel.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityLabelStyle));
				Grid.SetRow(balanceLabel, 0);
				Grid.SetColumn(balanceLabel, 3);
				grid.Children.Add(balanceLabel);

				// The -10 right margin offsets the grid's 10-unit right padding, so the line
				// reaches the edge across all four columns.
				var separator = new Frame
				{
					Style = (Style)FindStaticResource("TableRowSeparatorDarkest"),
					HeightRequest = 1,
					Margin = new Thickness(0, 0, -10, 0)
				};
				Grid.SetRow(separator, 1);
				Grid.SetColumnSpan(separator, 4);
				grid.Children.Add(separator);

				return new ViewCell { View = grid };
			});
		}

		private object FindStaticResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			// If neither dictionary has the key, this indexer throws rather than returning null.
			return Application.Current.Resources[key];
		}
	}
}
