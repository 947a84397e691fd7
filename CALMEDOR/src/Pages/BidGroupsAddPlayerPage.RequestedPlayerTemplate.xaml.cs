/*
 * Builds the row template for a list of requested players, where each row's binding context is one
 * BidGroupRequestedPlayer item. The row shows an editable numeric bid, three text labels, and Up,
 * Down and Remove buttons. The bid and label bindings read from the item itself, while the button
 * commands are taken from the page's view model, found by walking up the visual tree. Each command
 * receives the row's item as its parameter, so the view model knows which player to move or
 * remove.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class BidGroupsAddPlayerPage : ContentPage
{
    private static DataTemplate CreateRequestedPlayerTemplate()
    {
        return new DataTemplate(() =>
        {
            var bidEntry = new Entry { Keyboard = Keyboard.Numeric, AutomationId = "BidAmount" };
            // TwoWay makes text typed into the entry flow back into the item's BidAmount, not just
            // display it.
            bidEntry.SetBinding(Entry.TextProperty, nameof(BidGroupRequestedPlayer.BidAmount), BindingMode.TwoWay);

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, nameof(BidGroupRequestedPlayer.PlayerNameFormattedString));

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, nameof(BidGroupRequestedPlayer.PositionFormattedString));

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, nameof(BidGroupRequestedPlayer.NFLTeamFormattedString));

            var upButton = new Button { Text = "Up" };
            // Whether Up and Down appear is decided per item by its ShowUpButton and
            // ShowDownButton values, not by the template.
            upButton.SetBinding(VisualElement.IsVisibleProperty, nameof(BidGroupRequestedPlayer.ShowUpButton));
            upButton.SetBinding(Button.CommandProperty, CreateViewModelBinding(nameof(BidGroupsAddPlayerPageViewModel.MovePlayerUpCommand)));
            // The "." path binds the parameter to the whole row item rather than one of its
            // properties.
            upButton.SetBinding(Button.CommandParameterProperty, ".");

            var downButton = new Button { Text = "Down" };
            downButton.SetBinding(VisualElement.IsVisibleProperty, nameof(BidGroupRequestedPlayer.ShowDownButton));
            downButton.SetBinding(Button.CommandProperty, CreateViewModelBinding(nameof(BidGroupsAddPlayerPageViewModel.MovePlayerDownCommand)));
            downButton.SetBinding(Button.CommandParameterProperty, ".");

            var removeButton = new Button { Text = "Remove" };
            removeButton.SetBinding(Button.CommandProperty, CreateViewModelBinding(nameof(BidGroupsAddPlayerPageViewModel.RemovePlayerCommand)));
            removeButton.SetBinding(Button.CommandParameterProperty, ".");

            var details = new VerticalStackLayout
            {
                Children = { nameLabel, positionLabel, teamLabel }
            };

            var buttons = new HorizontalStackLayout
            {
                Children = { upButton, downButton, removeButton }
            };

            // The two Auto columns size to the entry and the button row, and the Star column gives
            // the player details whatever width is left.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };
            grid.Add(bidEntry, 0, 0);
            grid.Add(details, 1, 0);
            grid.Add(buttons, 2, 0);

            return grid;
        });
    }

    private static Binding CreateViewModelBinding(string path)
    {
        // Searches up from the row for the first ancestor whose BindingContext is a
        // BidGroupsAddPlayerPageViewModel and binds the given path on that object.
        return new Binding(path, source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(BidGroupsAddPlayerPageViewModel)));
    }
}
