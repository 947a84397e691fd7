/*
 * Builds, in code, the visual tree for one row of a trade's player table: a two-row grid with the
 * content in the top row and a separator in the bottom row. Every label and the headshot bind to
 * properties of the row's own binding context. The exception is the name tap, whose command comes
 * from the page view model found up the tree, and which passes the row's context as its parameter.
 * Styles are looked up by key at build time rather than bound.
 */
using FFImageLoading.Maui;
using CALMEDOR.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages;

public partial class TradeCreationConfirmPage : ContentPage
{
    /// <summary>
    /// Builds the table row for a rostered player offered in the trade.
    /// </summary>
    /// <returns>An instantiated template.</returns>
    object LoadDataTemplate()
    {
        // Looks in the page's resources first and then in the application's resources. It returns
        // null when neither has the key, when Application.Current is null, or when the value found
        // is not a Style, so that control keeps its default look.
        Style FindStyle(string key) =>
            Resources.TryGetValue(key, out var value) || (Application.Current?.Resources.TryGetValue(key, out value) ?? false)
                ? value as Style
                : null;

        var row = new Grid
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Fill,
            RowSpacing = 1
        };
        // The content row is 41 units tall and the separator row is 1 unit. Row spacing adds a
        // 1-unit gap between them.
        row.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
        row.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
        // The headshot, opponent and points columns have fixed widths of 47, 78 and 56. The star
        // column for the player takes whatever width is left.
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(78) });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(56) });

        var headshot = new CachedImage();
        Grid.SetRow(headshot, 0);
        Grid.SetColumn(headshot, 0);
        headshot.SetBinding(CachedImage.SourceProperty, new Binding("HeadshotImageUrl"));
        headshot.Style = FindStyle("PlayerImage");
        headshot.BackgroundColor = Colors.Transparent;
        // Shown instead of the headshot when the bound URL fails to load.
        headshot.ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png");
        row.Children.Add(headshot);

        var playerGrid = new Grid
        {
            RowSpacing = 0,
            ColumnSpacing = 0,
            Margin = new Thickness(0, 0, 5, 0)
        };
        Grid.SetRow(playerGrid, 0);
        Grid.SetColumn(playerGrid, 1);
        playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
        playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

        var nameLabel = new Label();
        Grid.SetRow(nameLabel, 0);
        Grid.SetColumn(nameLabel, 0);
        Grid.SetColumnSpan(nameLabel, 4);
        nameLabel.SetBinding(Label.TextProperty, new Binding("FirstInitialAndLastName"));
        nameLabel.Style = FindStyle("PlayerCardLink");
        var nameTap = new TapGestureRecognizer();
        // The row's binding context is the player item, not the page view model. This relative
        // source walks up to the first ancestor whose binding context is a
        // TradeCreationConfirmPageViewModel to reach ShowPlayerCardCommand.
        nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(
            "ShowPlayerCardCommand",
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TradeCreationConfirmPageViewModel))));
        // SelfPath hands the whole player item to the command as its parameter.
        nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(Binding.SelfPath));
        nameLabel.GestureRecognizers.Add(nameTap);
        playerGrid.Children.Add(nameLabel);

        var detailsStack = new HorizontalStackLayout
        {
            Spacing = 0,
            HorizontalOptions = LayoutOptions.Fill
        };
        // No column is set, so the stack sits in column 0 under the name.
        Grid.SetRow(detailsStack, 1);

        var positionLabel = new Label();
        positionLabel.SetBinding(Label.TextProperty, new Binding("Position"));
        // The style itself is bound, so each item supplies its own position style.
        positionLabel.SetBinding(VisualElement.StyleProperty, new Binding("PositionColorStyle"));
        positionLabel.Margin = new Thickness(0, 0, 4, 0);
        detailsStack.Children.Add(positionLabel);

        var teamLabel = new Label();
        teamLabel.SetBinding(Label.TextProperty, new Binding("NFLTeam"));
        teamLabel.Style = FindStyle("PlayerTeam");
        detailsStack.Children.Add(teamLabel);

        playerGrid.Children.Add(detailsStack);
        row.Children.Add(playerGrid);

        var opponentGrid = new Grid
        {
            RowSpacing = 0
        };
        Grid.SetRow(opponentGrid, 0);
        Grid.SetColumn(opponentGrid, 2);
        // The 20-unit and 16-unit rows add up to 36, which fits inside the 41-unit content row.
        opponentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
        opponentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

        var opponentLabel = new Label();
        Grid.SetRow(opponentLabel, 0);
        opponentLabel.SetBinding(Label.TextProperty, new Binding("NextGameOpponent"));
        opponentLabel.Style = FindStyle("TableOpponent");
        opponentGrid.Children.Add(opponentLabel);

        var kickoffLabel = new Label();
        Grid.SetRow(kickoffLabel, 1);
        kickoffLabel.SetBinding(Label.TextProperty, new Binding("NextGameKickoff"));
        kickoffLabel.Style = FindStyle("TableOppDate");
        opponentGrid.Children.Add(kickoffLabel);

        row.Children.Add(opponentGrid);

        var pointsLabel = new Label();
        Grid.SetRow(pointsLabel, 0);
        Grid.SetColumn(pointsLabel, 3);
        pointsLabel.SetBinding(Label.TextProperty, new Binding("AvgFantasyPoints"));
        pointsLabel.Style = FindStyle("TableData");
        row.Children.Add(pointsLabel);

        var separator = new Border();
        Grid.SetRow(separator, 1);
        Grid.SetColumn(separator, 0);
        // Spans all four columns of the outer grid, so the line runs under the headshot as well.
        Grid.SetColumnSpan(separator, 4);
        separator.Style = FindStyle("TableRowSeparator");
        row.Children.Add(separator);

        // Each call builds a new grid, so every item gets its own controls and bindings.
        return row;
    }
}
