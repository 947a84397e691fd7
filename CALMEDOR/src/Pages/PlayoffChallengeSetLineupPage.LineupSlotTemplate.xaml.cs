/*
 * Builds the data template for one row of the playoff challenge lineup, constructed entirely in
 * code. Each row is a five-column grid holding the slot button, the player headshot, either the
 * player details or an "Empty" label, the projected points, and an action column. A separator
 * border sits below the grid, and both are stacked in a wrapper layout. Row content binds to the
 * slot item, while the tap, add and delete commands bind to the page view model found by walking
 * up the ancestor binding contexts. Styles come from FindTemplateResource, which checks page
 * resources before application resources.
 */
using FFImageLoading.Maui;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class PlayoffChallengeSetLineupPage : ContentPage
{
    private DataTemplate CreateLineupSlotTemplate()
    {
        // The factory lambda runs each time the template is instantiated, so every row gets its
        // own views; bindings without an explicit source resolve against that row's slot item.
        return new DataTemplate(() =>
        {
            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0),
                RowSpacing = 1
            };
            // One fixed 42-unit row. The fixed columns total 42+47+55+38 = 182, and the star
            // column takes what is left, e.g. 193 on a 375-wide row.
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(42) });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42) });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(55) });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(38) });

            var slotButton = new Button
            {
                Margin = new Thickness(1),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                CornerRadius = 20
            };
            Grid.SetColumn(slotButton, 0);
            // The slot button's style comes from the bound item, so each slot can look different;
            // a style set directly here would be overwritten by this binding.
            slotButton.SetBinding(VisualElement.StyleProperty, new Binding("PositionSlotButtonStyle"));
            slotButton.SetBinding(Button.TextProperty, new Binding("SlotLabel"));
            rootGrid.Children.Add(slotButton);

            var playerImage = new CachedImage
            {
                Style = FindTemplateResource("PlayerImage") as Style,
                BackgroundColor = Colors.Transparent,
                VerticalOptions = LayoutOptions.Fill,
                ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
            };
            Grid.SetColumn(playerImage, 1);
            playerImage.SetBinding(CachedImage.SourceProperty, new Binding("Player.HeadshotImageUrl"));
            rootGrid.Children.Add(playerImage);

            var playerInfoGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 5, 0)
            };
            Grid.SetColumn(playerInfoGrid, 2);
            // This grid and emptyLabel both occupy column 2 and are shown by ShowPlayerInfo and
            // ShowEmptySlotLabel respectively, so the item must keep these flags exclusive or the
            // two will overlap.
            playerInfoGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPlayerInfo"));
            // Row 0 (20 units) holds the name and injury status; row 1 (16 units) holds the
            // position and team.
            playerInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            playerInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

            var verticalGridLabelsStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(verticalGridLabelsStack, 0);
            Grid.SetColumn(verticalGridLabelsStack, 0);

            var playerNameLabel = new Label
            {
                Style = FindTemplateResource("PlayerCardLink") as Style,
                HorizontalOptions = LayoutOptions.Start
            };
            playerNameLabel.SetBinding(Label.TextProperty, new Binding("Player.FirstInitialAndLastName"));

            var tapGestureRecognizer = new TapGestureRecognizer();
            // The command comes from the nearest ancestor whose binding context is
            // PlayoffChallengeSetLineupPageViewModel; if none is found, the command stays unset
            // and tapping the name does nothing. The parameter is the slot's Player, not the slot
            // itself.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("ShowPlayerCardCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(PlayoffChallengeSetLineupPageViewModel))));
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Player"));
            playerNameLabel.GestureRecognizers.Add(tapGestureRecognizer);
            verticalGridLabelsStack.Children.Add(playerNameLabel);

            var injuryLabel = new Label
            {
                TextColor = Colors.Red,
                FontSize = 12,
                Margin = new Thickness(2, 3, 0, 0),
                HorizontalOptions = LayoutOptions.Start
            };
            // The injury status is drawn in red beside the name; a null status shows no text.
            injuryLabel.SetBinding(Label.TextProperty, new Binding("Player.InjuryStatus"));
            verticalGridLabelsStack.Children.Add(injuryLabel);
            playerInfoGrid.Children.Add(verticalGridLabelsStack);

            var horizontalPosNFLStack = new HorizontalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0,
                Padding = new Thickness(0),
                Margin = new Thickness(0)
            };
            // The stack is placed in row 1 with no column set, so it uses column 0, the grid's
            // only column.
            Grid.SetRow(horizontalPosNFLStack, 1);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, new Binding("Player.PositionLabel"));
            // Both the position text and its colour style come from the player, so position
            // styling is decided by the model, not the template.
            positionLabel.SetBinding(VisualElement.StyleProperty, new Binding("Player.PositionColorStyle"));
            horizontalPosNFLStack.Children.Add(positionLabel);

            var nflTeamLabel = new Label
            {
                Style = FindTemplateResource("PlayerTeam") as Style,
                Margin = new Thickness(3, 0, 0, 0)
            };
            nflTeamLabel.SetBinding(Label.TextProperty, new Binding("Player.NFLTeamLabel"));
            horizontalPosNFLStack.Children.Add(nflTeamLabel);
            playerInfoGrid.Children.Add(horizontalPosNFLStack);
            rootGrid.Children.Add(playerInfoGrid);

            var emptyLabel = new Label
            {
                Text = "Empty",
                Style = FindTemplateResource("GrayLabel") as Style,
                FontSize = 13,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(emptyLabel, 2);
            emptyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowEmptySlotLabel"));
            rootGrid.Children.Add(emptyLabel);

            var projectedPointsLabel = new Label
            {
                Style = FindTemplateResource("TableData") as Style
            };
            Grid.SetColumn(projectedPointsLabel, 3);
            // This label shares ShowPlayerInfo with the info grid, so empty slots show neither the
            // player details nor the projected points.
            projectedPointsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPlayerInfo"));
            projectedPointsLabel.SetBinding(Label.TextProperty, new Binding("Player.ProjectedFantasyPoints"));
            rootGrid.Children.Add(projectedPointsLabel);

            var lockImage = new Image
            {
                Source = ImageSource.FromFile("padlock.png"),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(8)
            };
            // The lock image and the add and delete buttons all occupy column 4. Their three
            // visibility flags decide which one appears; more than one visible at a time would
            // stack them.
            Grid.SetColumn(lockImage, 4);
            lockImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowLockedImage"));
            rootGrid.Children.Add(lockImage);

            var addPlayerImageButton = new ImageButton
            {
                Source = ImageSource.FromFile("icon_add.png"),
                BackgroundColor = Colors.Transparent,
                Margin = new Thickness(1, 1, 3, 1),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(addPlayerImageButton, 4);
            addPlayerImageButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPCAddButton"));
            addPlayerImageButton.SetBinding(ImageButton.CommandProperty,
                new Binding("AddPlayerCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(PlayoffChallengeSetLineupPageViewModel))));
            // Add passes the whole slot item (".") because an empty slot has no Player to pass.
            // Delete below passes the Player instead.
            addPlayerImageButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            rootGrid.Children.Add(addPlayerImageButton);

            var deletePlayerImageButton = new ImageButton
            {
                Source = ImageSource.FromFile("icon_delete.png"),
                BackgroundColor = Colors.Transparent,
                Margin = new Thickness(1, 1, 3, 1),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(deletePlayerImageButton, 4);
            deletePlayerImageButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPCDeleteButton"));
            deletePlayerImageButton.SetBinding(ImageButton.CommandProperty,
                new Binding("DeletePlayerCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(PlayoffChallengeSetLineupPageViewModel))));
            deletePlayerImageButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("Player"));
            rootGrid.Children.Add(deletePlayerImageButton);

            var tableRowSeparatorDarkBorder = new Border
            {
                Style = FindTemplateResource("TableRowSeparatorDark") as Style
            };

            // Wrapping the grid and the border in a vertical stack puts the separator beneath each
            // row.
            var parentElement = new StackLayout
            {
                VerticalOptions = LayoutOptions.Fill
            };
            parentElement.Children.Add(rootGrid);
            parentElement.Children.Add(tableRowSeparatorDarkBorder);
            return parentElement;
        });
    }

    /// <summary>
    /// Looks a key up in the page's own resources first, then in the running application's
    /// resources, and returns null if neither has it. Callers cast with "as Style", so a missing
    /// key or a value that is not a Style leaves the default look instead of throwing.
    /// </summary>
    private object FindTemplateResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        // The null check covers the case where no application instance exists yet, in which case
        // only page resources can supply the value.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }
}
