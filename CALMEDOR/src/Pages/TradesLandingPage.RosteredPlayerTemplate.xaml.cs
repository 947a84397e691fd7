/*
 * Builds, in code, the row template for the list of rostered players. Each row is a grid with a
 * 41-unit content row above a 1-unit separator row, and four columns: 47 units for the headshot,
 * the remaining width for name, position and team, 78 for the next game and 56 for average fantasy
 * points. Labels bind by property name to the row's item. The name tap instead reaches up to the
 * page's view model for its command and passes the item itself. Styles come from GetStyle, which
 * checks page resources before application ones.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using CALMEDOR.ViewModels;
using CommunityToolkit.Maui.Views;
using Syncfusion.Maui.ListView;
using CALMEDOR.Communications;
using FFImageLoading.Maui;

namespace CALMEDOR.Pages;

public partial class TradesLandingPage : ContentPage
{
    private DataTemplate CreateRosteredPlayerTemplate()
    {
        // The lambda runs each time the list asks the template for a row view, so every call
        // builds a new view tree; only the looked-up Style objects can be shared between rows.
        return new DataTemplate(() =>
        {
            var rowGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                RowSpacing = 1
            };
            // Fixed heights of 41 and 1, plus the 1-unit RowSpacing between them, make each row 43
            // units tall.
            rowGrid.RowDefinitions.Add(new RowDefinition(new GridLength(41)));
            rowGrid.RowDefinitions.Add(new RowDefinition(new GridLength(1)));
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(47)));
            // Only this column is star-sized, so on a 375-unit-wide row the name area gets 375 -
            // 47 - 78 - 56 = 194 units.
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(78)));
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(56)));

            var headshot = new CachedImage
            {
                Style = GetStyle("PlayerImage"),
                BackgroundColor = Colors.Transparent,
                ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
            };
            headshot.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
            Grid.SetRow(headshot, 0);
            Grid.SetColumn(headshot, 0);
            rowGrid.Children.Add(headshot);

            var nameGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(0, 0, 5, 0)
            };
            Grid.SetRow(nameGrid, 0);
            Grid.SetColumn(nameGrid, 1);
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
            // Heights of 20 and 16 split the content row into a name line and a smaller details
            // line, matching the two rows of the next-game column.
            nameGrid.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
            nameGrid.RowDefinitions.Add(new RowDefinition(new GridLength(16)));

            var nameLabel = new Label();
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 4);
            nameLabel.SetBinding(Label.TextProperty, "FirstInitialAndLastName");
            nameLabel.Style = GetStyle("PlayerCardLink");

            var nameTap = new TapGestureRecognizer();
            // The command lives on TradesLandingPageViewModel, not on the row item, so the binding
            // walks up to the nearest ancestor whose binding context is of that type.
            nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(
                "ShowPlayerCardCommand",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TradesLandingPageViewModel))));
            // "." binds the parameter to the row item itself, so the command receives the tapped
            // player.
            nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            nameLabel.GestureRecognizers.Add(nameTap);
            nameGrid.Children.Add(nameLabel);

            // Sits in row 1 of nameGrid under the name; position and team flow left to right,
            // separated only by the position label's 4-unit right margin.
            var detailsStack = new HorizontalStackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(detailsStack, 1);

            var positionLabel = new Label
            {
                Margin = new Thickness(0, 0, 4, 0)
            };
            Grid.SetRow(positionLabel, 1);
            Grid.SetColumn(positionLabel, 0);
            positionLabel.SetBinding(Label.TextProperty, "Position");
            // The style is bound per item rather than set once, so each position can carry its own
            // look.
            positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
            detailsStack.Children.Add(positionLabel);

            var teamLabel = new Label();
            Grid.SetRow(teamLabel, 1);
            Grid.SetColumn(teamLabel, 1);
            teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
            teamLabel.Style = GetStyle("PlayerTeam");
            detailsStack.Children.Add(teamLabel);

            nameGrid.Children.Add(detailsStack);
            rowGrid.Children.Add(nameGrid);

            // With no column definitions, opponent and kickoff each take the full 78-unit column,
            // stacked in rows of 20 and 16.
            var nextGameGrid = new Grid
            {
                RowSpacing = 0
            };
            Grid.SetRow(nextGameGrid, 0);
            Grid.SetColumn(nextGameGrid, 2);
            nextGameGrid.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
            nextGameGrid.RowDefinitions.Add(new RowDefinition(new GridLength(16)));

            var opponentLabel = new Label();
            Grid.SetRow(opponentLabel, 0);
            opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
            opponentLabel.Style = GetStyle("TableOpponent");
            nextGameGrid.Children.Add(opponentLabel);

            var kickoffLabel = new Label();
            Grid.SetRow(kickoffLabel, 1);
            kickoffLabel.SetBinding(Label.TextProperty, "NextGameKickoff");
            kickoffLabel.Style = GetStyle("TableOppDate");
            nextGameGrid.Children.Add(kickoffLabel);

            rowGrid.Children.Add(nextGameGrid);

            var pointsLabel = new Label();
            Grid.SetRow(pointsLabel, 0);
            Grid.SetColumn(pointsLabel, 3);
            pointsLabel.SetBinding(Label.TextProperty, "AvgFantasyPoints");
            pointsLabel.Style = GetStyle("TableData");
            rowGrid.Children.Add(pointsLabel);

            // Spanning all four columns in the 1-unit second row draws a divider under the whole
            // row.
            var separator = new Border();
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 4);
            separator.Style = GetStyle("TableRowSeparator");
            rowGrid.Children.Add(separator);

            return rowGrid;
        });
    }

    /// <summary>
    /// Returns null when the key is in neither dictionary, or when the value found is not a Style,
    /// because `as` yields null instead of throwing.
    /// </summary>
    private Style GetStyle(string key)
    {
        // Page resources are searched first, so a page-level key shadows an application-level key
        // with the same name.
        if (Resources.TryGetValue(key, out var value))
            return value as Style;
        // The null check lets the lookup fall through to returning null when there is no current
        // application.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value as Style;
        return null;
    }
}
