/*
 * Builds in code the template for one free agent row: a six-column grid with a 38-unit content row
 * and a 1-unit separator row, whose children bind to properties of the FAABFreeAgent set as the
 * row's binding context. Tapping the name opens the player card, and the plus button adds the
 * player. Both bind to commands on the nearest ancestor BidGroupsAddPlayerPageViewModel and pass
 * the row's item as the parameter. Styles and colours come from FindStaticResource, which checks
 * the page's resources before the application's.
 */
using FFImageLoading.Maui;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class BidGroupsAddPlayerPage : ContentPage
{
    // Builds one row of the free agent list
    private View LoadFreeAgentRow()
    {
        // Five columns are fixed (37+44+52+44+34 = 211) and the star column for the name takes
        // what is left. For example, a 400-wide row minus 10 of horizontal padding leaves 179 for
        // the name, before any column spacing.
        var row = new Grid
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Fill,
            RowSpacing = 0,
            Padding = new Thickness(5, 0, 5, 0),
            RowDefinitions =
            {
                new RowDefinition(new GridLength(38)),
                new RowDefinition(new GridLength(1)),
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(37)),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(44)),
                new ColumnDefinition(new GridLength(52)),
                new ColumnDefinition(new GridLength(44)),
                new ColumnDefinition(new GridLength(34)),
            },
        };

        // No row is set, so the headshot sits in row 0 and End aligns it to the bottom of that
        // 38-unit row. If the bound URL fails to load, the bundled placeholder image is shown.
        var headshot = new CachedImage
        {
            Style = FindStaticResource("PlayerImage") as Style,
            BackgroundColor = Colors.Transparent,
            Aspect = Aspect.AspectFit,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.End,
            ErrorPlaceholder = (ImageSource)new FFImageLoading.Maui.ImageSourceConverter().ConvertFromInvariantString("anonymous_player.png"),
        };
        // A binding with no source resolves against the row's BindingContext, so the path is a
        // FAABFreeAgent property.
        headshot.SetBinding(CachedImage.SourceProperty, new Binding(nameof(FAABFreeAgent.HeadshotImageUrl)));
        Grid.SetColumn(headshot, 0);
        row.Children.Add(headshot);

        // The two inner rows (20 + 18) add up to the outer row's 38, with the name stacked above
        // the details line.
        var nameGrid = new Grid
        {
            RowSpacing = 0,
            ColumnSpacing = 0,
            Margin = new Thickness(5, 0, 5, 0),
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto),
            },
            RowDefinitions =
            {
                new RowDefinition(new GridLength(20)),
                new RowDefinition(new GridLength(18)),
            },
        };
        Grid.SetRow(nameGrid, 0);
        Grid.SetColumn(nameGrid, 1);

        var fullName = new Label
        {
            Style = FindStaticResource("PlayerCardLink") as Style,
            FontSize = 14,
        };
        fullName.SetBinding(Label.TextProperty, new Binding(nameof(FAABFreeAgent.FullName)));
        var showPlayerCard = new TapGestureRecognizer();
        // FindAncestorBindingContext walks up the visual tree to the first element whose
        // BindingContext is a BidGroupsAddPlayerPageViewModel. The page's command can then be
        // reached even though this label's own context is the row item.
        showPlayerCard.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(
            nameof(BidGroupsAddPlayerPageViewModel.ShowPlayerCardCommand),
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(BidGroupsAddPlayerPageViewModel))));
        // The "." path binds the whole FAABFreeAgent, so the command receives the tapped row's
        // item.
        showPlayerCard.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        fullName.GestureRecognizers.Add(showPlayerCard);
        Grid.SetRow(fullName, 0);
        Grid.SetColumn(fullName, 0);
        // The name spans both auto columns, while the details line below sits in column 0 only.
        Grid.SetColumnSpan(fullName, 2);
        nameGrid.Children.Add(fullName);

        var details = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            Margin = new Thickness(0, 0, 0, 4),
        };
        Grid.SetRow(details, 1);
        Grid.SetColumn(details, 0);

        var position = new Label();
        position.SetBinding(Label.TextProperty, new Binding(nameof(FAABFreeAgent.Position)));
        // The style is bound per item, so the position label's look changes with each player's
        // PositionColorStyle value.
        position.SetBinding(VisualElement.StyleProperty, new Binding(nameof(FAABFreeAgent.PositionColorStyle)));
        details.Children.Add(position);

        var nflTeam = new Label
        {
            Style = FindStaticResource("PlayerTeam") as Style,
            Margin = new Thickness(2, 0, 0, 0),
        };
        nflTeam.SetBinding(Label.TextProperty, new Binding(nameof(FAABFreeAgent.NFLTeam)));
        details.Children.Add(nflTeam);

        var injuryStatus = new Label
        {
            TextColor = Colors.Red,
            FontSize = 12,
            Margin = new Thickness(2, 0, 0, 0),
        };
        injuryStatus.SetBinding(Label.TextProperty, new Binding(nameof(FAABFreeAgent.InjuryStatus)));
        details.Children.Add(injuryStatus);

        var separator = new Label
        {
            Text = " | ",
            HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Style = FindStaticResource("PlayerTeam") as Style,
            Padding = new Thickness(0, 0, 0, 0),
        };
        details.Children.Add(separator);

        var nextGameOpponent = new Label
        {
            HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Style = FindStaticResource("PlayerTeam") as Style,
            Padding = new Thickness(0, 0, 0, 0),
        };
        nextGameOpponent.SetBinding(Label.TextProperty, new Binding(nameof(FAABFreeAgent.NextGameOpponent)));
        details.Children.Add(nextGameOpponent);

        nameGrid.Children.Add(details);
        row.Children.Add(nameGrid);

        var avgFantasyPoints = new Label
        {
            Style = FindStaticResource("TableData") as Style,
            FontSize = 12,
            Margin = new Thickness(0, 2, 0, 0),
        };
        // These three stat labels fill fixed columns 2 to 4 and, with no row set, stay in the
        // content row.
        avgFantasyPoints.SetBinding(Label.TextProperty, new Binding(nameof(FAABFreeAgent.AvgFantasyPoints)));
        Grid.SetColumn(avgFantasyPoints, 2);
        row.Children.Add(avgFantasyPoints);

        var percentageOwned = new Label
        {
            Style = FindStaticResource("TableData") as Style,
            FontSize = 12,
            Margin = new Thickness(0, 2, 0, 0),
        };
        percentageOwned.SetBinding(Label.TextProperty, new Binding(nameof(FAABFreeAgent.PercentageOwned)));
        Grid.SetColumn(percentageOwned, 3);
        row.Children.Add(percentageOwned);

        var projectedFantasyPoints = new Label
        {
            Style = FindStaticResource("TableData") as Style,
            FontSize = 12,
            Margin = new Thickness(0, 2, 0, 0),
        };
        projectedFantasyPoints.SetBinding(Label.TextProperty, new Binding(nameof(FAABFreeAgent.ProjectedFantasyPoints)));
        Grid.SetColumn(projectedFantasyPoints, 4);
        row.Children.Add(projectedFantasyPoints);

        var addButton = new Button
        {
            Text = "+",
            FontAttributes = FontAttributes.Bold,
            CornerRadius = 4,
            Margin = new Thickness(0, 3, 0, 3),
            BorderColor = FindStaticResource("Green2") as Color,
            FontSize = 22,
            Padding = new Thickness(0, 0, 0, 2),
            Style = FindStaticResource("SetLineupMoveButton") as Style,
        };
        // The add button and the locked reason label share column 5 of the content row. Which one
        // appears is driven by the item's ShowAddButton and ShowLockedReason flags.
        addButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(FAABFreeAgent.ShowAddButton)));
        // The command is found through the ancestor view model, as for the player card tap. The
        // parameter below passes the row's item so the view model knows which player to add.
        addButton.SetBinding(Button.CommandProperty, new Binding(
            nameof(BidGroupsAddPlayerPageViewModel.AddPlayerCommand),
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(BidGroupsAddPlayerPageViewModel))));
        addButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
        Grid.SetColumn(addButton, 5);
        row.Children.Add(addButton);

        var lockedReason = new Label
        {
            Style = FindStaticResource("TableData") as Style,
            FontSize = 12,
            Margin = new Thickness(0, 2, 0, 2),
        };
        lockedReason.SetBinding(Label.TextProperty, new Binding(nameof(FAABFreeAgent.LockedReason)));
        lockedReason.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(FAABFreeAgent.ShowLockedReason)));
        Grid.SetColumn(lockedReason, 5);
        row.Children.Add(lockedReason);

        var rowSeparator = new Border
        {
            Style = FindStaticResource("TableRowSeparator") as Style,
        };
        // Placed in the 1-unit row and spanning all six columns, the border draws a full-width
        // line under the row's content.
        Grid.SetRow(rowSeparator, 1);
        Grid.SetColumn(rowSeparator, 0);
        Grid.SetColumnSpan(rowSeparator, 6);
        row.Children.Add(rowSeparator);

        return row;
    }

    /// <summary>
    /// Returns null when the key is in neither dictionary or when there is no current application.
    /// Callers cast with "as", so a missing key leaves that style or colour unset instead of
    /// throwing.
    /// </summary>
    private object? FindStaticResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        // The page's own resources are checked first, so a page-level key overrides an
        // application-level key of the same name.
        return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
    }
}
