/*
 * Builds the row template for the starting-lineup slots on the lineup editing page. Each row is
 * bound to a slot item that exposes slot-level values (button style, formatted label, locked flag)
 * and a Player whose properties fill most cells. The move and player-card commands resolve against
 * the page's own BindingContext rather than the row, so the page's view model must expose
 * MovePlayerCommand and PlayerCardCommand. Shared styles are read from
 * Application.Current.Resources each time a row is built, so a missing key fails at that point.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EditLineupPage : ContentPage
	{
        /// <summary>
        /// The factory lambda passed to DataTemplate runs each time the list creates a row, so
        /// every row gets its own controls and binds to its own slot item.
        /// </summary>
        private DataTemplate CreateStartingLineupSlotTemplate()
        {
            return new DataTemplate(() =>
            {
                // The columns hold the move button (41), headshot (47), name/position/team
                // (remaining width), next game (84) and projected points (42). Row 0 is the
                // 41-unit content row and row 1 is the 1-unit separator line.
                var slotGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 41 },
                        new RowDefinition { Height = 1 }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 41 },
                        new ColumnDefinition { Width = 47 },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = 84 },
                        new ColumnDefinition { Width = 42 }
                    }
                };

                // At 39 by 39 the button fits inside the 41-unit first cell with a unit to spare
                // on each side.
                var moveButton = new Button
                {
                    HeightRequest = 39,
                    WidthRequest = 39,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                // The style comes from the slot item, not from a fixed resource, so each slot can
                // choose its own button look.
                moveButton.SetBinding(VisualElement.StyleProperty, "StartingSlotButtonStyle");
                moveButton.SetBinding(Button.TextProperty, "SlotLabelFormatted");
                moveButton.SetBinding(VisualElement.IsEnabledProperty, "Player.ShowMoveButton");
                // Setting the source to the page means "BindingContext.MovePlayerCommand" is read
                // from the page's view model. A plain path would look for the command on the row's
                // slot item. The command receives the slot's Player, not the slot item.
                moveButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
                moveButton.SetBinding(Button.CommandParameterProperty, "Player");
                slotGrid.Children.Add(moveButton, 0, 0);

                // The icon shares cell (0,0) with the move button and is added after it, so it
                // draws over the button. The 9-unit margins leave about 23 units of the 41-unit
                // cell for the image.
                var lockedImage = new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(9, 9, 9, 9),
                    Source = "trade_reject.png"
                };
                // Visibility follows the slot item's own flag, not a Player property.
                lockedImage.SetBinding(VisualElement.IsVisibleProperty, "ShowLockedImage");
                slotGrid.Children.Add(lockedImage, 0, 0);

                // If the headshot URL fails to load, CachedImage shows the anonymous placeholder
                // instead.
                var headshotImage = new CachedImage
                {
                    Style = (Style)Application.Current.Resources["PlayerImage"],
                    BackgroundColor = Color.Transparent,
                    ErrorPlaceholder = "anonymous.png"
                };
                headshotImage.SetBinding(CachedImage.SourceProperty, "Player.HeadshotImageUrl");
                slotGrid.Children.Add(headshotImage, 1, 0);

                // The two rows (20 + 16 = 36) sit inside the 41-unit slot row. Auto-width columns
                // let the position and team labels take only as much width as their text needs.
                var playerInfoGrid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Margin = new Thickness(0, 0, 5, 0),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 20 },
                        new RowDefinition { Height = 16 }
                    }
                };

                // The horizontal stack keeps the injury status directly after the name, whatever
                // the name's length.
                var nameStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var playerNameLabel = new Label
                {
                    Style = (Style)Application.Current.Resources["PlayerCardLink"],
                    HorizontalOptions = LayoutOptions.Start
                };
                Grid.SetColumnSpan(playerNameLabel, 4);
                playerNameLabel.SetBinding(Label.TextProperty, "Player.FirstInitialAndLastName");

                // This uses the same page-sourced binding as the move button, so tapping the name
                // sends the Player to the page view model's PlayerCardCommand.
                var playerCardTap = new TapGestureRecognizer();
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "Player");
                playerNameLabel.GestureRecognizers.Add(playerCardTap);
                nameStack.Children.Add(playerNameLabel);

                var injuryLabel = new Label
                {
                    TextColor = Color.Red,
                    FontSize = 12,
                    Margin = new Thickness(2, 3, 0, 0),
                    HorizontalOptions = LayoutOptions.Start
                };
                injuryLabel.SetBinding(Label.TextProperty, "Player.InjuryStatus");
                nameStack.Children.Add(injuryLabel);

                // This overload takes left, right, top and bottom, so the name stack starts at
                // column 0 in the top row and spans across the position and team columns.
                playerInfoGrid.Children.Add(nameStack, 0, 4, 0, 1);

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, "Player.Position");
                // The style is bound per player, so the look of the position label changes with
                // each player's position.
                positionLabel.SetBinding(VisualElement.StyleProperty, "Player.PositionColorStyle");
                playerInfoGrid.Children.Add(positionLabel, 0, 1);

                var teamLabel = new Label
                {
                    Style = (Style)Application.Current.Resources["PlayerTeam"],
                    Margin = new Thickness(4, 0, 0, 0)
                };
                teamLabel.SetBinding(Label.TextProperty, "Player.NFLTeam");
                playerInfoGrid.Children.Add(teamLabel, 1, 1);

                slotGrid.Children.Add(playerInfoGrid, 2, 0);

                // The kickoff label is stacked under the opponent label using the same 20 and 16
                // row heights as the info grid, so the two cells line up.
                var nextGameGrid = new Grid
                {
                    RowSpacing = 0,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 20 },
                        new RowDefinition { Height = 16 }
                    }
                };

                var opponentLabel = new Label
                {
                    Style = (Style)Application.Current.Resources["TableOpponent"],
                    Margin = new Thickness(0, 1, 0, 0)
                };
                opponentLabel.SetBinding(Label.TextProperty, "Player.NextGameOpponent");
                nextGameGrid.Children.Add(opponentLabel, 0, 0);

                var kickoffLabel = new Label
                {
                    Style = (Style)Application.Current.Resources["TableOppDate"]
                };
                kickoffLabel.SetBinding(Label.TextProperty, "Player.NextGameKickoff");
                nextGameGrid.Children.Add(kickoffLabel, 0, 1);

                slotGrid.Children.Add(nextGameGrid, 3, 0);

                var projectedPointsLabel = new Label
                {
                    Style = (Style)Application.Current.Resources["PlayerTeam"]
                };
                // The projected points label reuses the PlayerTeam style and fills the narrow last
                // column.
                projectedPointsLabel.SetBinding(Label.TextProperty, "Player.ProjectedFantasyPointsLabel");
                slotGrid.Children.Add(projectedPointsLabel, 4, 0);

                var rowSeparator = new Frame
                {
                    Style = (Style)Application.Current.Resources["TableRowSeparator"]
                };
                // Columns 0 to 5 and rows 1 to 2 place the separator across all five columns in
                // the 1-unit bottom row.
                slotGrid.Children.Add(rowSeparator, 0, 5, 1, 2);

                return slotGrid;
            });
        }
    }
}
