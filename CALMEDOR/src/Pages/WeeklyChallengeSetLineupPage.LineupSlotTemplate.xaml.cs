/*
 * Builds, in code, the row template used for each starting lineup slot on the weekly challenge
 * lineup page. CreateLineupSlotTemplate returns a DataTemplate whose factory builds one
 * five-column grid per slot and then appends a separator under it. Most bindings resolve against
 * the row's own item, a StartingLineupSlot, while the tap and button commands reach the page's
 * view model through an ancestor binding source. GetStyle supplies named styles for the controls,
 * looking in the page's resources before the application's.
 */
using CommunityToolkit.Maui.Converters;
using CALMEDOR.ViewModels;
using CALMEDOR.Services;
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Communications;
using Syncfusion.Maui.Core;
using FFImageLoading.Maui;

namespace CALMEDOR.Pages;

public partial class WeeklyChallengeSetLineupPage : ContentPage
{
    /// <summary>
    /// Page resources win over application resources for the same key. If neither holds the key, or
    /// the value found is not a Style, the result is null, and the control keeps whatever look it
    /// has without that style.
    /// </summary>
    private Style GetStyle(string key)
    {
        if (Resources.TryGetValue(key, out var value) || (Application.Current?.Resources.TryGetValue(key, out value) ?? false))
            return value as Style;
        return null;
    }

    private DataTemplate CreateLineupSlotTemplate()
    {
        // The factory runs for each row the list creates, so every row gets its own controls, its
        // own binding source and fresh style lookups.
        return new DataTemplate(() =>
        {
            // Walks up the visual tree to the first ancestor whose BindingContext is this view
            // model type. This lets commands bind to the page view model while the row's own
            // context stays the slot, and it resolves only once the row is attached under such an
            // ancestor.
            var viewModelSource = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(WeeklyChallengeSetLineupPageViewModel));

            var rowGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 1
            };
            // Four columns are fixed at 51, 47, 46 and 36, which is 180 in all, and the star
            // column takes the rest. On a 390-wide row, for example, the player info column gets
            // 210.
            rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(51) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(51) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(36) });

            // Only style and text are bound from the slot; no command is set, so tapping it does
            // nothing from this template.
            var slotButton = new Button
            {
                Margin = new Thickness(3, 6, 4, 1),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                CornerRadius = 22
            };
            Grid.SetColumn(slotButton, 0);
            slotButton.SetBinding(VisualElement.StyleProperty, new Binding(nameof(StartingLineupSlot.PositionSlotButtonStyle)));
            slotButton.SetBinding(Button.TextProperty, new Binding(nameof(StartingLineupSlot.SlotLabel)));
            rowGrid.Children.Add(slotButton);

            // If the bound headshot URL fails to load, the error placeholder image is shown in its
            // place.
            var headshot = new CachedImage
            {
                Style = GetStyle("PlayerImage"),
                BackgroundColor = Colors.Transparent,
                ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
            };
            Grid.SetColumn(headshot, 1);
            headshot.SetBinding(CachedImage.SourceProperty, new Binding("Player.HeadshotImageUrl"));
            rowGrid.Children.Add(headshot);

            // This grid and the "Empty" label below share column 2; which one is seen depends on
            // the slot's ShowPlayerInfo and ShowEmptySlotLabel flags.
            var playerInfoGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 5, 0)
            };
            Grid.SetColumn(playerInfoGrid, 2);
            playerInfoGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(StartingLineupSlot.ShowPlayerInfo)));
            playerInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            playerInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            playerInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            playerInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

            var nameLabel = new Label { Style = GetStyle("PlayerCardLink") };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 4);
            nameLabel.SetBinding(Label.TextProperty, new Binding("Player.FirstInitialAndLastName"));
            var nameTap = new TapGestureRecognizer();
            // The command comes from the page view model, but the parameter binds against the row
            // context, so the tapped slot's Player is passed.
            nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(WeeklyChallengeSetLineupPageViewModel.ShowPlayerCardCommand), source: viewModelSource));
            nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(StartingLineupSlot.Player)));
            nameLabel.GestureRecognizers.Add(nameTap);
            playerInfoGrid.Children.Add(nameLabel);

            var positionLabel = new Label();
            Grid.SetRow(positionLabel, 1);
            Grid.SetColumn(positionLabel, 0);
            positionLabel.SetBinding(Label.TextProperty, new Binding("Player.PositionLabel"));
            // The style is bound per player, so the position label's look can differ from player
            // to player.
            positionLabel.SetBinding(VisualElement.StyleProperty, new Binding("Player.PositionColorStyle"));
            playerInfoGrid.Children.Add(positionLabel);

            var teamLabel = new Label { Style = GetStyle("PlayerTeam") };
            Grid.SetRow(teamLabel, 1);
            Grid.SetColumn(teamLabel, 1);
            teamLabel.SetBinding(Label.TextProperty, new Binding("Player.NFLTeamLabel"));
            playerInfoGrid.Children.Add(teamLabel);

            rowGrid.Children.Add(playerInfoGrid);

            var emptyLabel = new Label
            {
                Text = "Empty",
                Style = GetStyle("GrayLabel"),
                FontSize = 13,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(emptyLabel, 2);
            emptyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(StartingLineupSlot.ShowEmptySlotLabel)));
            rowGrid.Children.Add(emptyLabel);

            var pointsLabel = new Label { Style = GetStyle("TableData") };
            Grid.SetColumn(pointsLabel, 3);
            // Uses the same flag as the info grid, so projected points appear and disappear
            // together with the name.
            pointsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(StartingLineupSlot.ShowPlayerInfo)));
            pointsLabel.SetBinding(Label.TextProperty, new Binding("Player.ProjectedFantasyPoints"));
            rowGrid.Children.Add(pointsLabel);

            // Column 4 holds the padlock, the add button and the delete button stacked in the same
            // cell; each has its own visibility flag on the slot.
            var lockedImage = new Image
            {
                Source = ImageSource.FromFile("padlock.png"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(8, 8, 8, 8)
            };
            Grid.SetColumn(lockedImage, 4);
            lockedImage.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(StartingLineupSlot.ShowLockedImage)));
            rowGrid.Children.Add(lockedImage);

            var addButton = new ImageButton
            {
                Source = ImageSource.FromFile("icon_add.png"),
                BackgroundColor = Colors.Transparent,
                Margin = new Thickness(2, 2, 2, 2),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(addButton, 4);
            addButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(StartingLineupSlot.ShowAddButton)));
            addButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(WeeklyChallengeSetLineupPageViewModel.AddPlayerCommand), source: viewModelSource));
            // "." passes the whole slot to AddPlayerCommand, whereas the delete button passes only
            // the slot's Player.
            addButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            rowGrid.Children.Add(addButton);

            var deleteButton = new ImageButton
            {
                Source = ImageSource.FromFile("icon_delete.png"),
                BackgroundColor = Colors.Transparent,
                Margin = new Thickness(2, 2, 2, 2),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(deleteButton, 4);
            deleteButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(StartingLineupSlot.ShowDeleteButton)));
            deleteButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(WeeklyChallengeSetLineupPageViewModel.DeletePlayerCommand), source: viewModelSource));
            deleteButton.SetBinding(ImageButton.CommandParameterProperty, new Binding(nameof(StartingLineupSlot.Player)));
            rowGrid.Children.Add(deleteButton);

            // Wrapping the grid in a StackLayout places a separator border under every row.
            var layout = new StackLayout();
            layout.Children.Add(rowGrid);
            layout.Children.Add(new Border { Style = GetStyle("TableRowSeparatorDark") });
            return layout;
        });
    }
}
