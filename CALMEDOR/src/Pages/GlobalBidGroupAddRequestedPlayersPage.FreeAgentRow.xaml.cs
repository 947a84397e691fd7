/*
 * Builds in code the visual row for each free-agent item in this page's list, and exposes it as a
 * DataTemplate. Each row binds its labels and images to the item itself. Its tap and button
 * commands bind to the page view model, found by walking up the visual tree to the nearest
 * ancestor of type GlobalBidGroupAddRequestedPlayersPageViewModel. Styles and colours are looked
 * up in the page's resources first and in the application's resources otherwise.
 */
namespace CALMEDOR.Pages;

using FFImageLoading.Maui;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;


public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
{
    internal DataTemplate CreateFreeAgentTemplate()
    {
        // The template calls the factory method each time a row is needed, so every row gets its
        // own Grid and controls, with none shared between items.
        return new DataTemplate(CreateFreeAgentRow);
    }

    /// <summary>
    /// Page resources win over application resources with the same key, so the page can override a
    /// shared style locally.
    /// </summary>
    private object GetStaticResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;

        // If the key is in neither dictionary, the indexer throws KeyNotFoundException, and the
        // callers' casts expect the stored value to already be a Style or Color.
        return Application.Current!.Resources[key];
    }

    /// <summary>
    /// A row's BindingContext is the free-agent item, so commands that live on the page view model
    /// cannot be reached by a plain path and need this ancestor lookup. A new source is returned
    /// per call so that each binding owns its own.
    /// </summary>
    private static RelativeBindingSource PageViewModelSource()
    {
        return new RelativeBindingSource(
            RelativeBindingSourceMode.FindAncestorBindingContext,
            typeof(GlobalBidGroupAddRequestedPlayersPageViewModel));
    }

    // Row for a CreateGlobalBidGroupVM_FreeAgent item.
    private object CreateFreeAgentRow()
    {
        var grid = new Grid
        {
            VerticalOptions = LayoutOptions.Start,
            RowSpacing = 0,
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(0, 0, 0, 0),
        };
        // One 38-unit content row, plus a 1-unit row that holds only the separator line below.
        grid.RowDefinitions.Add(new RowDefinition(new GridLength(38)));
        grid.RowDefinitions.Add(new RowDefinition(new GridLength(1)));
        // Six columns: headshot, name and details, projected points, percentage owned,
        // availability button and add button. The fixed widths total 37+44+52+54+34 = 221 units,
        // and the star column takes whatever width remains.
        grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(37)));
        grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(44)));
        grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(52)));
        grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(54)));
        grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(34)));

        // Headshot
        var headshot = new CachedImage
        {
            Style = (Style)GetStaticResource("PlayerImage"),
            BackgroundColor = Colors.Transparent,
            Aspect = Aspect.AspectFit,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.End,
            ErrorPlaceholder = (ImageSource)new FFImageLoading.Maui.ImageSourceConverter().ConvertFromInvariantString("anonymous_player.png"),
        };
        // The image loads from the item's URL, and the error placeholder set above is shown when
        // that load fails.
        headshot.SetBinding(CachedImage.SourceProperty, new Binding("HeadshotImageUrl"));
        grid.Add(headshot, 0, 0);

        // Name and details
        var infoGrid = new Grid
        {
            RowSpacing = 0,
            ColumnSpacing = 0,
            Margin = new Thickness(0, 0, 5, 0),
        };
        infoGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
        infoGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
        infoGrid.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
        infoGrid.RowDefinitions.Add(new RowDefinition(new GridLength(18)));

        var nameLabel = new Label
        {
            Style = (Style)GetStaticResource("PlayerCardLink"),
            FontSize = 14,
        };
        nameLabel.SetBinding(Label.TextProperty, new Binding("FullName"));
        var nameTap = new TapGestureRecognizer();
        // The command comes from the page view model, but the parameter "." passes the whole
        // free-agent item, so the handler receives the row's data rather than an id.
        nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowPlayerCardCommand", source: PageViewModelSource()));
        nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        nameLabel.GestureRecognizers.Add(nameTap);
        infoGrid.Add(nameLabel, 0, 0);
        Grid.SetColumnSpan(nameLabel, 4);

        var detailsStack = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            Margin = new Thickness(0, 0, 0, 4),
        };

        var positionLabel = new Label();
        positionLabel.SetBinding(Label.TextProperty, new Binding("Position"));
        // The style is bound per item, so the position label's look can differ between players.
        positionLabel.SetBinding(VisualElement.StyleProperty, new Binding("PositionColorStyle"));
        detailsStack.Children.Add(positionLabel);

        var teamLabel = new Label
        {
            Style = (Style)GetStaticResource("PlayerTeam"),
            Margin = new Thickness(2, 0, 0, 0),
        };
        teamLabel.SetBinding(Label.TextProperty, new Binding("NFLTeam"));
        detailsStack.Children.Add(teamLabel);

        var injuryLabel = new Label
        {
            TextColor = Colors.Red,
            FontSize = 12,
            Margin = new Thickness(2, 0, 0, 0),
        };
        injuryLabel.SetBinding(Label.TextProperty, new Binding("InjuryStatus"));
        detailsStack.Children.Add(injuryLabel);

        var separatorLabel = new Label
        {
            Text = " | ",
            HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Style = (Style)GetStaticResource("PlayerTeam"),
            Padding = new Thickness(0, 0, 0, 0),
        };
        detailsStack.Children.Add(separatorLabel);

        var opponentLabel = new Label
        {
            HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Style = (Style)GetStaticResource("PlayerTeam"),
            Padding = new Thickness(0, 0, 0, 0),
        };
        opponentLabel.SetBinding(Label.TextProperty, new Binding("NextOpponent"));
        detailsStack.Children.Add(opponentLabel);

        // The details line sits in the 18-unit second row, directly under the 20-unit name row.
        infoGrid.Add(detailsStack, 0, 1);
        // The whole name and details block fills the star column of the outer row.
        grid.Add(infoGrid, 1, 0);

        // Projected points
        var projectedLabel = new Label
        {
            Style = (Style)GetStaticResource("TableData"),
            FontSize = 12,
            Margin = new Thickness(0, 2, 0, 0),
        };
        projectedLabel.SetBinding(Label.TextProperty, new Binding("ProjectedLeagueFantasyPoints"));
        grid.Add(projectedLabel, 2, 0);

        // Percentage owned
        var ownedLabel = new Label
        {
            Style = (Style)GetStaticResource("TableData"),
            FontSize = 12,
            Margin = new Thickness(0, 2, 0, 0),
        };
        ownedLabel.SetBinding(Label.TextProperty, new Binding("PercentageOwned"));
        grid.Add(ownedLabel, 3, 0);

        // Leagues available
        var availabilityButton = new Button
        {
            Margin = new Thickness(0, 3, 4, 3),
            HorizontalOptions = LayoutOptions.Fill,
            Style = (Style)GetStaticResource("BlueOutlineButton"),
        };
        availabilityButton.SetBinding(Button.CommandProperty, new Binding("ShowPlayerAvailabilityCommand", source: PageViewModelSource()));
        // Unlike the name tap and the add button, this command receives only PlayerID, not the
        // item.
        availabilityButton.SetBinding(Button.CommandParameterProperty, new Binding("PlayerID"));
        // The button's text is the item's league-availability value, so its label changes from
        // player to player.
        availabilityButton.SetBinding(Button.TextProperty, new Binding("NumLeaguesAvailableInDetailed"));
        grid.Add(availabilityButton, 4, 0);

        // Add player
        var addButton = new Button
        {
            Text = "+",
            FontAttributes = FontAttributes.Bold,
            CornerRadius = 4,
            Margin = new Thickness(0, 3, 0, 3),
            BorderColor = (Color)GetStaticResource("Green2"),
            FontSize = 22,
            Style = (Style)GetStaticResource("SetLineupMoveButton"),
            Padding = new Thickness(0, 0, 0, 2),
        };
        // When ShowAddButton is false the button is hidden, and a hidden button cannot be tapped,
        // so AddPlayerCommand cannot fire for that row.
        addButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowAddButton"));
        addButton.SetBinding(Button.CommandProperty, new Binding("AddPlayerCommand", source: PageViewModelSource()));
        // The whole item is passed again, so AddPlayerCommand works on the same object that the
        // name tap uses.
        addButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
        grid.Add(addButton, 5, 0);

        // Row separator
        var separator = new Border
        {
            Style = (Style)GetStaticResource("TableRowSeparator"),
        };
        grid.Add(separator, 0, 1);
        // The separator spans all six columns of the thin second row, drawing one line under the
        // full width of the row.
        Grid.SetColumnSpan(separator, 6);

        return grid;
    }
}
