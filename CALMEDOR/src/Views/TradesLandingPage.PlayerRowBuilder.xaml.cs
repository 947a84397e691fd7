/*
 * Builds, in code, the view for one rostered player row on the trades page, and looks up the named
 * styles it uses. CreateRosteredPlayerRow puts a headshot, a name/position/team block, a next-game
 * block and an average-points label into a fixed-height grid, with a separator row underneath. Its
 * displayed values come from string-path bindings, so the row shows them only once a player item
 * becomes its BindingContext. FindStyle is called for each element given a fixed style.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TradesLandingPage : ContentPage
{
    public TradesLandingPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Each call returns a new, separate view tree, so rows never share elements.
    /// </summary>
    private View CreateRosteredPlayerRow()
    {
        var rowGrid = new Grid
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 1
        };
        // Row 0 holds the content and row 1 the separator; with RowSpacing 1 the whole row is 41 +
        // 1 + 1 = 43 units tall.
        rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
        rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
        // The headshot, next-game and points columns have fixed widths, and the star column takes
        // whatever width is left for the player block.
        rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
        rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(78) });
        rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

        var headshot = new CachedImage();
        Grid.SetRow(headshot, 0);
        Grid.SetColumn(headshot, 0);
        headshot.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
        headshot.Style = FindStyle("PlayerImage");
        headshot.BackgroundColor = Color.Transparent;
        // Shown in place of the headshot when the bound URL cannot be loaded.
        headshot.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
        rowGrid.Children.Add(headshot);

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
        nameLabel.SetBinding(Label.TextProperty, "FirstInitialAndLastName");
        nameLabel.Style = FindStyle("PlayerCardLink");
        var playerCardTap = new TapGestureRecognizer();
        // Using the page as the binding source makes this path read the page's BindingContext
        // rather than the player item, so a single page-level command serves every row.
        playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
        // "." binds to the row's own BindingContext, so the tapped player item becomes the command
        // parameter.
        playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        nameLabel.GestureRecognizers.Add(playerCardTap);
        playerGrid.Children.Add(nameLabel);

        var positionLabel = new Label();
        Grid.SetRow(positionLabel, 1);
        Grid.SetColumn(positionLabel, 0);
        positionLabel.SetBinding(Label.TextProperty, "Position");
        // The style is bound from the item rather than looked up by key, so each player item
        // supplies its own position style.
        positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
        playerGrid.Children.Add(positionLabel);

        var teamLabel = new Label();
        Grid.SetRow(teamLabel, 1);
        Grid.SetColumn(teamLabel, 1);
        teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
        teamLabel.Style = FindStyle("PlayerTeam");
        playerGrid.Children.Add(teamLabel);

        rowGrid.Children.Add(playerGrid);

        // Neither child sets a column, so both labels stack in column 0, in 20- and 16-unit rows
        // that line up with the player block's rows.
        var nextGameGrid = new Grid { RowSpacing = 0 };
        Grid.SetRow(nextGameGrid, 0);
        Grid.SetColumn(nextGameGrid, 2);
        nextGameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
        nextGameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

        var opponentLabel = new Label();
        Grid.SetRow(opponentLabel, 0);
        opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
        opponentLabel.Style = FindStyle("TableOpponent");
        nextGameGrid.Children.Add(opponentLabel);

        var kickoffLabel = new Label();
        Grid.SetRow(kickoffLabel, 1);
        kickoffLabel.SetBinding(Label.TextProperty, "NextGameKickoff");
        kickoffLabel.Style = FindStyle("TableOppDate");
        nextGameGrid.Children.Add(kickoffLabel);

        rowGrid.Children.Add(nextGameGrid);

        var pointsLabel = new Label();
        Grid.SetRow(pointsLabel, 0);
        Grid.SetColumn(pointsLabel, 3);
        pointsLabel.SetBinding(Label.TextProperty, "AvgFantasyPoints");
        pointsLabel.Style = FindStyle("TableData");
        rowGrid.Children.Add(pointsLabel);

        var separator = new Frame();
        Grid.SetRow(separator, 1);
        Grid.SetColumn(separator, 0);
        // Spanning all four columns makes the separator run the full width beneath the row.
        Grid.SetColumnSpan(separator, 4);
        separator.Style = FindStyle("TableRowSeparator");
        rowGrid.Children.Add(separator);

        return rowGrid;
    }

    /// <summary>
    /// Page resources are checked first, so a page entry overrides an application entry with the
    /// same key. Returns null when the key is found in neither, or when the entry found is not a
    /// Style.
    /// </summary>
    private Style FindStyle(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value as Style;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value as Style;
        return null;
    }
}
