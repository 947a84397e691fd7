/*
 * Builds one list row in code: a 41-unit content row above a 1-unit separator, split into five
 * fixed or star columns. Most elements bind to the row's own binding context (ShowPlayerDetails,
 * ShowOpenSlotDetails, ActionButtonLabel and TargetPlayer paths). The name tap and the action
 * button instead bind to commands on the nearest ancestor whose binding context is an
 * EditLineupMovePlayerPageViewModel. Styles are looked up by key first in root's resources, then
 * in the application's. Each call builds a new tree, so rows share no element instances.
 */
using FFImageLoading.Maui;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages;

public partial class EditLineupMovePlayerPage : ContentPage
{
    private sealed partial class LineupActionRowTemplate
    {
        /// <summary>
        /// The method gets its result by stacking children into a single outer Grid. Nothing shows
        /// data until the returned row receives a binding context.
        /// </summary>
        internal object LoadDataTemplate()
        {
            // A key found in root's resources wins over the application-wide one. There is no
            // further fallback, so a key missing from both fails at the application dictionary's
            // indexer. A found value that is not a Style fails at the casts below.
            object FindResource(string key) =>
                root.Resources.TryGetValue(key, out var value) ? value : Application.Current!.Resources[key];

            // Column widths, left to right: 41 for the IR button, 47 for the headshot, the
            // remaining width for player details, 84 for next game and 60 for the action button.
            // The second, 1-unit row holds only the separator.
            var row = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(41.0)),
                    new RowDefinition(new GridLength(1.0))
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(41.0)),
                    new ColumnDefinition(new GridLength(47.0)),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(84.0)),
                    new ColumnDefinition(new GridLength(60.0))
                }
            };

            // Only the fixed text "IR" and a style are set here. No command is bound to this
            // button.
            var reserveButton = new Button
            {
                Style = (Style)FindResource("LineupMoveFLEXButton"),
                Text = "IR",
                Margin = new Thickness(1.0, 1.0, 1.0, 1.0)
            };
            Grid.SetRow(reserveButton, 0);
            Grid.SetColumn(reserveButton, 0);
            row.Children.Add(reserveButton);

            // If the bound URL fails to load, ErrorPlaceholder shows the bundled anonymous image
            // instead.
            var headshot = new CachedImage
            {
                Style = (Style)FindResource("PlayerImage"),
                BackgroundColor = Colors.Transparent,
                ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
            };
            Grid.SetRow(headshot, 0);
            Grid.SetColumn(headshot, 1);
            // The headshot and the open-slot label both sit in column 1 with separate visibility
            // bindings. Which one shows depends entirely on the two flags the binding context
            // supplies.
            headshot.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
            headshot.SetBinding(CachedImage.SourceProperty, "TargetPlayer.HeadshotImageUrl");
            row.Children.Add(headshot);

            var openSlotLabel = new Label
            {
                Style = (Style)FindResource("TableHeader"),
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(5.0, 0.0, 0.0, 0.0)
            };
            Grid.SetRow(openSlotLabel, 0);
            Grid.SetColumn(openSlotLabel, 1);
            // Spanning columns 1 to 3 lets the open-slot text use the headshot, details and
            // next-game space. For example, it spans 47 + star + 84 units.
            Grid.SetColumnSpan(openSlotLabel, 3);
            openSlotLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowOpenSlotDetails");
            openSlotLabel.SetBinding(Label.TextProperty, "MoveToOpenSlotLabel");
            row.Children.Add(openSlotLabel);

            // Its two rows, 20 and 16 units high, put the name line above the position line inside
            // the star column.
            var playerDetails = new Grid
            {
                RowSpacing = 0.0,
                ColumnSpacing = 0.0,
                Margin = new Thickness(0.0, 0.0, 5.0, 0.0),
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                },
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(20.0)),
                    new RowDefinition(new GridLength(16.0))
                }
            };
            Grid.SetRow(playerDetails, 0);
            Grid.SetColumn(playerDetails, 2);
            playerDetails.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");

            var nameLine = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0.0,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(nameLine, 0);
            Grid.SetColumnSpan(nameLine, 4);

            var nameLabel = new Label
            {
                Style = (Style)FindResource("PlayerCardLink"),
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 4);
            nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");

            var nameTap = new TapGestureRecognizer();
            // The row's binding context is the list item, so the command comes from the ancestor
            // page view model found by type. It does not come from the item.
            nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(
                "ShowPlayerCardCommand",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMovePlayerPageViewModel))));
            // The tap passes only the TargetPlayer object to ShowPlayerCardCommand. The action
            // button below passes the whole item instead.
            nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "TargetPlayer");
            nameLabel.GestureRecognizers.Add(nameTap);
            nameLine.Children.Add(nameLabel);

            var injuryLabel = new Label
            {
                TextColor = Colors.Red,
                FontSize = 12.0,
                Margin = new Thickness(2.0, 3.0, 0.0, 0.0),
                HorizontalOptions = LayoutOptions.Start
            };
            // The injury status sits right after the name on the same horizontal line, in red at
            // size 12.
            injuryLabel.SetBinding(Label.TextProperty, "TargetPlayer.InjuryStatus");
            nameLine.Children.Add(injuryLabel);
            playerDetails.Children.Add(nameLine);

            var positionLine = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Fill,
                Spacing = 0.0
            };
            Grid.SetRow(positionLine, 1);
            Grid.SetColumnSpan(positionLine, 2);

            var positionLabel = new Label
            {
                Margin = new Thickness(4.0, 0.0, 0.0, 0.0)
            };
            positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
            // Style is bound rather than looked up, so each player's PositionColorStyle sets how
            // the position text looks.
            positionLabel.SetBinding(VisualElement.StyleProperty, "TargetPlayer.PositionColorStyle");
            positionLine.Children.Add(positionLabel);

            var teamLabel = new Label
            {
                Style = (Style)FindResource("PlayerTeam")
            };
            teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");
            positionLine.Children.Add(teamLabel);
            playerDetails.Children.Add(positionLine);
            row.Children.Add(playerDetails);

            // Its 20- and 16-unit rows match playerDetails, so the opponent and kickoff lines
            // align with the name and position lines.
            var nextGame = new Grid
            {
                RowSpacing = 0.0,
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(20.0)),
                    new RowDefinition(new GridLength(16.0))
                }
            };
            Grid.SetRow(nextGame, 0);
            Grid.SetColumn(nextGame, 3);
            nextGame.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");

            var opponentLabel = new Label
            {
                Style = (Style)FindResource("TableOpponent"),
                Margin = new Thickness(0.0, 1.0, 0.0, 0.0)
            };
            Grid.SetRow(opponentLabel, 0);
            opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");
            nextGame.Children.Add(opponentLabel);

            var kickoffLabel = new Label
            {
                Style = (Style)FindResource("TableOppDate")
            };
            Grid.SetRow(kickoffLabel, 1);
            kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");
            nextGame.Children.Add(kickoffLabel);
            row.Children.Add(nextGame);

            var actionButton = new Button
            {
                Style = (Style)FindResource("SetLineupMoveButton")
            };
            Grid.SetRow(actionButton, 0);
            Grid.SetColumn(actionButton, 4);
            actionButton.SetBinding(Button.TextProperty, "ActionButtonLabel");
            actionButton.SetBinding(Button.CommandProperty, new Binding(
                "ExecuteLineupActionCommand",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMovePlayerPageViewModel))));
            // The "." path passes the entire row binding context as the command parameter to
            // ExecuteLineupActionCommand.
            actionButton.SetBinding(Button.CommandParameterProperty, ".");
            row.Children.Add(actionButton);

            // The BackgroundColor set here is a local value, so it takes precedence over any
            // background the TableRowSeparator style sets.
            var separator = new Border
            {
                Style = (Style)FindResource("TableRowSeparator"),
                BackgroundColor = new Color(0.9490196f, 0.95686275f, 0.9843137f, 1.0f)
            };
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            // Spanning all five columns makes the 1-unit line run the full width of the row.
            Grid.SetColumnSpan(separator, 5);
            row.Children.Add(separator);

            return row;
        }
    }
}
