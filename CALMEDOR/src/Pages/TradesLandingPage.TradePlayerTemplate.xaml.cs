/*
 * Builds, in code, the row template for each rostered player offered in a trade on the trades
 * landing page. Each row is a two-row grid: a 41-unit content row holding a headshot, a name,
 * position and team block, a next-game block and average points, then a 1-unit row with a
 * separator. Cells bind by property name to the item's RosteredPlayerForTradeViewModel, while the
 * name tap reaches up to the page's TradesLandingPageViewModel for its command. Styles come from
 * FindResource, which checks the page's resources before the application's.
 */
using CommunityToolkit.Maui.Core.Extensions;
using FFImageLoading.Maui;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls.Xaml;

namespace CALMEDOR.Pages;

public partial class TradesLandingPage : ContentPage
{
    private DataTemplate CreateRosteredPlayerForTradeTemplate()
    {
        // The lambda runs once for each realized item, so every row gets its own controls, and the
        // style lookups happen when a row is built rather than when the template is created.
        return new DataTemplate(() =>
        {
            // Fixed columns of 47, 78 and 56 leave the star column the rest of the width; on a
            // 400-wide row the name block gets 400 - 47 - 78 - 56 = 219, less any column spacing.
            var rowGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                RowSpacing = 1,
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(41)),
                    new RowDefinition(new GridLength(1))
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(47)),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(78)),
                    new ColumnDefinition(new GridLength(56))
                }
            };

            var headshot = new CachedImage();
            Grid.SetRow(headshot, 0);
            Grid.SetColumn(headshot, 0);
            headshot.SetBinding(CachedImage.SourceProperty, nameof(RosteredPlayerForTradeViewModel.HeadshotImageUrl));
            // A missing key gives a null style and the default look, but a key bound to something
            // other than a Style throws InvalidCastException as the row is built.
            headshot.Style = (Style)FindResource("PlayerImage");
            headshot.BackgroundColor = Colors.Transparent;
            // Shown in place of the headshot when the bound URL fails to load.
            headshot.ErrorPlaceholder = Microsoft.Maui.Controls.ImageSource.FromFile("anonymous_player.png");
            rowGrid.Children.Add(headshot);

            var playerGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(0, 0, 5, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                },
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(20)),
                    new RowDefinition(new GridLength(16))
                }
            };
            Grid.SetRow(playerGrid, 0);
            Grid.SetColumn(playerGrid, 1);

            var nameLabel = new Label();
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 4);
            nameLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.FirstInitialAndLastName));
            nameLabel.Style = (Style)FindResource("PlayerCardLink");

            var nameTap = new TapGestureRecognizer();
            // The row's own context is the player item, so the command is found on the nearest
            // ancestor whose BindingContext is a TradesLandingPageViewModel. The "." parameter
            // binding passes the tapped item itself to that command.
            nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(
                "ShowPlayerCardCommand",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TradesLandingPageViewModel))));
            nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            nameLabel.GestureRecognizers.Add(nameTap);
            playerGrid.Children.Add(nameLabel);

            // The stack, not the inner grid, places the position and team labels side by side in
            // the second row.
            var positionTeamStack = new HorizontalStackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(positionTeamStack, 1);

            var positionLabel = new Label();
            Grid.SetRow(positionLabel, 1);
            Grid.SetColumn(positionLabel, 0);
            positionLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.Position));
            // The style is bound rather than fixed, so each player's position label takes its
            // color style from the view model.
            positionLabel.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerForTradeViewModel.PositionColorStyle));
            positionLabel.Margin = new Thickness(0, 0, 4, 0);
            positionTeamStack.Children.Add(positionLabel);

            var teamLabel = new Label();
            Grid.SetRow(teamLabel, 1);
            Grid.SetColumn(teamLabel, 1);
            teamLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NFLTeam));
            teamLabel.Style = (Style)FindResource("PlayerTeam");
            positionTeamStack.Children.Add(teamLabel);

            playerGrid.Children.Add(positionTeamStack);
            rowGrid.Children.Add(playerGrid);

            // With no column definitions both labels fill one column. The 20 and 16 row heights
            // match the player grid, so opponent and kickoff line up with name and position/team.
            var nextGameGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(20)),
                    new RowDefinition(new GridLength(16))
                }
            };
            Grid.SetRow(nextGameGrid, 0);
            Grid.SetColumn(nextGameGrid, 2);

            var opponentLabel = new Label();
            Grid.SetRow(opponentLabel, 0);
            opponentLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameOpponent));
            opponentLabel.Style = (Style)FindResource("TableOpponent");
            nextGameGrid.Children.Add(opponentLabel);

            var kickoffLabel = new Label();
            Grid.SetRow(kickoffLabel, 1);
            kickoffLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameKickoff));
            kickoffLabel.Style = (Style)FindResource("TableOppDate");
            nextGameGrid.Children.Add(kickoffLabel);

            rowGrid.Children.Add(nextGameGrid);

            // It stays in row 0, so it never overlaps the separator below.
            var averagePointsLabel = new Label();
            Grid.SetRow(averagePointsLabel, 0);
            Grid.SetColumn(averagePointsLabel, 3);
            averagePointsLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.AvgFantasyPoints));
            averagePointsLabel.Style = (Style)FindResource("TableData");
            rowGrid.Children.Add(averagePointsLabel);

            // The 1-unit separator row plus RowSpacing 1 makes each item 41 + 1 + 1 = 43 units
            // tall.
            var rowSeparator = new Border();
            Grid.SetRow(rowSeparator, 1);
            Grid.SetColumn(rowSeparator, 0);
            Grid.SetColumnSpan(rowSeparator, 4);
            rowSeparator.Style = (Style)FindResource("TableRowSeparator");
            rowGrid.Children.Add(rowSeparator);

            return rowGrid;
        });
    }

    private object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        // The comparison with true turns the nullable result of the null-conditional call into a
        // plain test, so a null Application.Current or a missing key both return null.
        return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
    }
}
