/*
 * Builds in code one row of a lineup table: a two-row grid whose top row holds a stack of move and
 * slot controls, a headshot, player info, the next opponent and eight stat columns, with a
 * separator line in the bottom row. Most child views bind to the row's own binding context, the
 * player item. The commands bind through the page's BindingContext, so taps send that item to
 * MovePlayerCommand or PlayerCardCommand. Styles come from FindStaticStyle, which looks in the
 * page's resources before the application's.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    public partial class SetLineupPage : ContentPage
    {
        private Grid CreateLineupPlayerRow()
        {
            // The twelve fixed column widths add up to 627 units, plus any grid spacing. Row 0 is
            // 41 high and holds the content. Row 1 is 1 high and holds only the separator.
            var row = new Grid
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
                    new ColumnDefinition { Width = 100 },
                    new ColumnDefinition { Width = 84 },
                    new ColumnDefinition { Width = 36 },
                    new ColumnDefinition { Width = 42 },
                    new ColumnDefinition { Width = 40 },
                    new ColumnDefinition { Width = 36 },
                    new ColumnDefinition { Width = 62 },
                    new ColumnDefinition { Width = 45 },
                    new ColumnDefinition { Width = 42 },
                    new ColumnDefinition { Width = 52 }
                }
            };

            // Column 0 (41 wide) holds five overlapping views: this button, the bench label, two
            // arrows and a padlock. Later children draw on top, and the bound IsVisible flags
            // decide which arrows or padlock appear over the slot.
            var positionSlotButton = new Button
            {
                HeightRequest = 39,
                WidthRequest = 39,
                Margin = new Thickness(0, 0, 0, 0)
            };
            Grid.SetRow(positionSlotButton, 0);
            Grid.SetColumn(positionSlotButton, 0);
            // The style is bound per item, so each player item picks the button's look. The
            // CommandParameter path "." passes the whole item to the command.
            positionSlotButton.SetBinding(VisualElement.StyleProperty, "PositionSlotButtonStyle");
            // With source set to the page, the path resolves on the page's view model. Without it,
            // the path would resolve on the player item, which is the row's BindingContext.
            positionSlotButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
            positionSlotButton.SetBinding(Button.CommandParameterProperty, ".");
            row.Children.Add(positionSlotButton);

            var benchPositionLabel = new Label();
            Grid.SetRow(benchPositionLabel, 0);
            Grid.SetColumn(benchPositionLabel, 0);
            benchPositionLabel.SetBinding(Label.TextProperty, "BenchPositionLabel");
            benchPositionLabel.SetBinding(VisualElement.StyleProperty, "LineupMoveButtonTextStyle");
            // The label sits above the slot button and would take the tap. This recognizer sends
            // the same command and item as the button.
            var benchPositionTap = new TapGestureRecognizer();
            benchPositionTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
            benchPositionTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            benchPositionLabel.GestureRecognizers.Add(benchPositionTap);
            row.Children.Add(benchPositionLabel);

            // Margins place the arrow in a band of the 41-high cell. For the up arrow, 5 from the
            // top and 25 from the bottom leave an 11-high band at y 5–16. Side margins of 16 leave
            // 9 of width.
            var moveUpButton = new ImageButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(16, 5, 16, 25),
                Source = ImageSource.FromFile("MoveIconUp.png"),
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(moveUpButton, 0);
            Grid.SetColumn(moveUpButton, 0);
            moveUpButton.SetBinding(VisualElement.IsVisibleProperty, "ShowMoveButton");
            moveUpButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
            moveUpButton.SetBinding(ImageButton.CommandParameterProperty, ".");
            row.Children.Add(moveUpButton);

            // A top margin of 27 and a bottom margin of 3 give an 11-high band at y 27–38. Both
            // arrows send the same command and parameter, so the command receives no direction
            // from which arrow was tapped.
            var moveDownButton = new ImageButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(16, 27, 16, 3),
                Source = ImageSource.FromFile("MoveIconDown.png"),
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(moveDownButton, 0);
            Grid.SetColumn(moveDownButton, 0);
            moveDownButton.SetBinding(VisualElement.IsVisibleProperty, "ShowMoveButton");
            moveDownButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
            moveDownButton.SetBinding(ImageButton.CommandParameterProperty, ".");
            row.Children.Add(moveDownButton);

            // Margins 23 and 7 put the padlock in an 11-high band at y 23–34, overlapping the down
            // arrow's band. ShowLockedImage controls whether it appears.
            var lockedButton = new ImageButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(15, 23, 15, 7),
                Source = ImageSource.FromFile("padlock.png"),
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(lockedButton, 0);
            Grid.SetColumn(lockedButton, 0);
            lockedButton.SetBinding(VisualElement.IsVisibleProperty, "ShowLockedImage");
            lockedButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
            lockedButton.SetBinding(ImageButton.CommandParameterProperty, ".");
            row.Children.Add(lockedButton);

            // If the bound URL fails to load, ErrorPlaceholder shows the local anonymous image
            // instead.
            var headshot = new FFImageLoading.Forms.CachedImage
            {
                Style = FindStaticStyle("PlayerImage"),
                BackgroundColor = Color.Transparent,
                ErrorPlaceholder = ImageSource.FromFile("anonymous.png")
            };
            Grid.SetRow(headshot, 0);
            Grid.SetColumn(headshot, 1);
            headshot.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "HeadshotImageUrl");
            row.Children.Add(headshot);

            // The inner grid sits in the 100-wide column 2. Its rows of 20 and 16 total 36, which
            // fits inside the 41-high outer row. The right margin of 5 keeps its text off the
            // opponent column.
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
            Grid.SetRow(playerInfoGrid, 0);
            Grid.SetColumn(playerInfoGrid, 2);

            // A horizontal stack keeps the name and the red injury text on one line across the
            // inner grid's top row.
            var nameStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(nameStack, 0);
            Grid.SetColumnSpan(nameStack, 4);

            var nameLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Style = FindStaticStyle("PlayerCardLink"),
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 4);
            nameLabel.SetBinding(Label.TextProperty, "FirstInitialAndLastName");
            var playerCardTap = new TapGestureRecognizer();
            // Tapping the name runs the page's PlayerCardCommand with the row's item, the same way
            // the move controls reach MovePlayerCommand.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
            playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            nameLabel.GestureRecognizers.Add(playerCardTap);
            nameStack.Children.Add(nameLabel);

            var injuryLabel = new Label
            {
                TextColor = Color.Red,
                FontSize = 12,
                Margin = new Thickness(2, 3, 0, 0),
                HorizontalOptions = LayoutOptions.Start
            };
            // When InjuryStatus is empty, this label shows no text and only the name is visible.
            injuryLabel.SetBinding(Label.TextProperty, "InjuryStatus");
            nameStack.Children.Add(injuryLabel);
            playerInfoGrid.Children.Add(nameStack);

            var positionLabel = new Label();
            Grid.SetRow(positionLabel, 1);
            Grid.SetColumn(positionLabel, 0);
            positionLabel.SetBinding(Label.TextProperty, "Position");
            // Like the slot button, the position label takes its style from the item, so each
            // position can have its own colour.
            positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
            playerInfoGrid.Children.Add(positionLabel);

            var teamLabel = new Label
            {
                Style = FindStaticStyle("PlayerTeam"),
                Padding = new Thickness(4, 0, 0, 0)
            };
            Grid.SetRow(teamLabel, 1);
            Grid.SetColumn(teamLabel, 1);
            teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
            playerInfoGrid.Children.Add(teamLabel);
            row.Children.Add(playerInfoGrid);

            // Column 3 (84 wide) stacks the opponent and the kickoff text in rows of 20 and 16,
            // matching the player-info rows so the two lines align.
            var opponentGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = 20 },
                    new RowDefinition { Height = 16 }
                }
            };
            Grid.SetRow(opponentGrid, 0);
            Grid.SetColumn(opponentGrid, 3);

            var opponentLabel = new Label
            {
                Style = FindStaticStyle("TableOpponent"),
                Margin = new Thickness(0, 1, 0, 0)
            };
            Grid.SetRow(opponentLabel, 0);
            opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
            opponentGrid.Children.Add(opponentLabel);

            var kickoffLabel = new Label
            {
                Style = FindStaticStyle("TableOppDate")
            };
            Grid.SetRow(kickoffLabel, 1);
            kickoffLabel.SetBinding(Label.TextProperty, "NextGameKickoff");
            opponentGrid.Children.Add(kickoffLabel);
            row.Children.Add(opponentGrid);

            // A local function that captures row. Each call adds one TableData-styled label to row
            // 0 at the given column, bound to the given item property.
            void AddTableDataLabel(string path, int column)
            {
                var dataLabel = new Label
                {
                    Style = FindStaticStyle("TableData")
                };
                Grid.SetRow(dataLabel, 0);
                Grid.SetColumn(dataLabel, column);
                dataLabel.SetBinding(Label.TextProperty, path);
                row.Children.Add(dataLabel);
            }

            // Columns 4 to 11 take the stats in this order. Their widths (36, 42, 40, 36, 62, 45,
            // 42, 52) are set in the column definitions above, so reordering these calls changes
            // the width each stat gets.
            AddTableDataLabel("ByeWeek", 4);
            AddTableDataLabel("ProjectedFantasyPointsLabel", 5);
            AddTableDataLabel("PositionRank", 6);
            AddTableDataLabel("OpponentPositionRank", 7);
            AddTableDataLabel("StartingPercentage", 8);
            AddTableDataLabel("OwnedPercentage", 9);
            AddTableDataLabel("AvgFP", 10);
            AddTableDataLabel("LastWeekFP", 11);

            // The 1-high bottom row spans all 12 columns and acts as the divider between
            // consecutive rows.
            var separator = new BoxView
            {
                Style = FindStaticStyle("LightDarkGray6BoxView")
            };
            Grid.SetRow(separator, 1);
            Grid.SetColumnSpan(separator, 12);
            row.Children.Add(separator);

            return row;
        }

        /// <summary>
        /// The page's own resources win over application-wide ones with the same key. If the key is
        /// missing from both, the Application.Current.Resources indexer throws. If the stored value
        /// is not a Style, the cast throws.
        /// </summary>
        private Style FindStaticStyle(string key)
        {
            // The null check lets the lookup fall through to the application dictionary when the
            // page has no resource dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }
    }
}
