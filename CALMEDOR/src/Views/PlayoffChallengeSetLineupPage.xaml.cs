/*
 * Builds in code the visual cell for one lineup slot row. It lays out a five-column grid, binds
 * each child to a property of the row item, and returns the grid in a ViewCell with a separator
 * underneath. Tap and button commands are bound through the page to its BindingContext, and the
 * row item or its Player is passed as the parameter. FindStyle resolves named styles for these
 * controls, checking page resources before application resources.
 */
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class PlayoffChallengeSetLineupPage
    {
        private object LoadDataTemplate()
        {
            // The four fixed columns total 51+47+46+36 = 180 units, so the star column gets
            // whatever width remains after them and the column spacing. The single row is 51 high.
            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = 51 }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 51 },
                    new ColumnDefinition { Width = 47 },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = 46 },
                    new ColumnDefinition { Width = 36 }
                },
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 1
            };

            // The margins leave 51-6-1 = 44 of height and 51-3-4 = 44 of width, so a CornerRadius
            // of 22 (half of 44) makes the slot button round.
            var slotButton = new Button
            {
                Margin = new Thickness(3, 6, 4, 1),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 22
            };
            Grid.SetColumn(slotButton, 0);
            // Style and text both come from the row item, so the item decides how each slot button
            // looks.
            slotButton.SetBinding(VisualElement.StyleProperty, new Binding("PositionSlotButtonStyle"));
            slotButton.SetBinding(Button.TextProperty, new Binding("SlotLabel"));

            grid.Children.Add(slotButton);

            // If the headshot URL fails to load, the ErrorPlaceholder image is shown instead.
            var playerImage = new FFImageLoading.Forms.CachedImage
            {
                Style = FindStyle("PlayerImage"),
                BackgroundColor = Color.Transparent,
                ErrorPlaceholder = "anonymous_player.png"
            };
            Grid.SetColumn(playerImage, 1);
            playerImage.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, new Binding("Player.HeadshotImageUrl"));

            grid.Children.Add(playerImage);

            // Sits in the same column as emptySlotLabel. The ShowPlayerInfo and ShowEmptySlotLabel
            // flags decide which of the two is visible.
            var playerInfoGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 5, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition
                    {
                        // Both columns are Auto, so the position and team labels take only the
                        // width of their text.
                        Width = new GridLength(0, GridUnitType.Auto),
                    },
                    new ColumnDefinition
                    {
                        Width = new GridLength(0, GridUnitType.Auto)
                    }
                },
                RowDefinitions =
                {
                    new RowDefinition
                    {
                        // The rows are 20 for the name line and 16 for position and team, 36 in
                        // all, centred vertically in the 51-high row.
                        Height = new GridLength(20),
                    },
                    new RowDefinition
                    {
                        Height = new GridLength(16)
                    }
                }
            };
            Grid.SetColumn(playerInfoGrid, 2);
            playerInfoGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPlayerInfo"));

            var nameStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Holds the name and the injury status side by side in the top row of the info grid.
            Grid.SetRow(nameStackLayout, 0);
            Grid.SetColumn(nameStackLayout, 0);
            Grid.SetColumnSpan(nameStackLayout, 4);

            var playerCardTap = new TapGestureRecognizer();
            // The cell's own BindingContext is the row item, so the command is reached through the
            // page (source: this) and its BindingContext. The "." parameter hands the whole row
            // item to that command.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
            playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var playerNameLabel = new Label
            {
                Style = FindStyle("PlayerCardLink"),
                HorizontalOptions = LayoutOptions.Start,
                GestureRecognizers =
                {
                    playerCardTap
                }
            };
            playerNameLabel.SetBinding(Label.TextProperty, new Binding("Player.FirstInitialAndLastName"));

            nameStackLayout.Children.Add(playerNameLabel);

            // Red and smaller text. Its content comes straight from Player.InjuryStatus, so
            // nothing appears beside the name when that binds to nothing.
            var injuryStatusLabel = new Label
            {
                TextColor = Color.Red,
                FontSize = 12,
                Margin = new Thickness(2, 3, 0, 0),
                HorizontalOptions = LayoutOptions.Start
            };
            injuryStatusLabel.SetBinding(Label.TextProperty, new Binding("Player.InjuryStatus"));

            nameStackLayout.Children.Add(injuryStatusLabel);

            playerInfoGrid.Children.Add(nameStackLayout);

            // Both text and style are bound here, so the player's position controls this label's
            // colour.
            var positionLabel = new Label();
            Grid.SetRow(positionLabel, 1);
            Grid.SetColumn(positionLabel, 0);
            positionLabel.SetBinding(Label.TextProperty, new Binding("Player.PositionLabel"));
            positionLabel.SetBinding(VisualElement.StyleProperty, new Binding("Player.PositionColorStyle"));

            playerInfoGrid.Children.Add(positionLabel);

            var nflTeamLabel = new Label
            {
                Style = FindStyle("PlayerTeam"),
            };
            Grid.SetRow(nflTeamLabel, 1);
            Grid.SetColumn(nflTeamLabel, 1);
            nflTeamLabel.SetBinding(Label.TextProperty, new Binding("Player.NFLTeamLabel"));

            playerInfoGrid.Children.Add(nflTeamLabel);

            grid.Children.Add(playerInfoGrid);

            var emptySlotLabel = new Label();
            Grid.SetColumn(emptySlotLabel, 2);
            emptySlotLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowEmptySlotLabel"));
            // Assigned as a fixed value rather than bound, so every empty slot reads the same.
            emptySlotLabel.SetValue(Label.TextProperty, "Empty");
            emptySlotLabel.Style = FindStyle("GrayLabel");
            emptySlotLabel.FontSize = 13;
            emptySlotLabel.VerticalOptions = LayoutOptions.Center;

            grid.Children.Add(emptySlotLabel);

            var playerProjectedPointsLabel = new Label();
            Grid.SetColumn(playerProjectedPointsLabel, 3);
            // Shares the ShowPlayerInfo flag with playerInfoGrid, so the projected points appear
            // and disappear together with the player details.
            playerProjectedPointsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPlayerInfo"));
            playerProjectedPointsLabel.SetBinding(Label.TextProperty, new Binding("Player.ProjectedFantasyPoints"));
            playerProjectedPointsLabel.Style = FindStyle("TableData");

            grid.Children.Add(playerProjectedPointsLabel);

            // The padlock, the add button and the delete button all sit in column 4. Which of them
            // shows depends on ShowLockedImage, ShowPCAddButton and ShowPCDeleteButton.
            var lockedImage = new Image
            {
                Source = "padlock.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(8, 8, 8, 8)
            };
            Grid.SetColumn(lockedImage, 4);
            lockedImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowLockedImage"));

            grid.Children.Add(lockedImage);

            var addImageButton = new ImageButton
            {
                Source = "icon_add.png",
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(2, 2, 2, 2),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
            };
            Grid.SetColumn(addImageButton, 4);
            addImageButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPCAddButton"));
            // Like the tap on the name, the add command passes the whole row item as its
            // parameter.
            addImageButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.AddPlayerCommand", source: this));
            addImageButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));

            grid.Children.Add(addImageButton);

            var rosterImageButton = new ImageButton
            {
                Source = "icon_delete.png",
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(2, 2, 2, 2),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
            };
            Grid.SetColumn(rosterImageButton, 4);
            rosterImageButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPCDeleteButton"));
            rosterImageButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.DeletePlayerCommand", source: this));
            // Unlike add, delete passes only the row item's Player as its parameter.
            rosterImageButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("Player"));

            grid.Children.Add(rosterImageButton);

            // Stacks the row grid above a Frame styled as the dark row separator, so every row
            // carries its own divider.
            var frameView = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    grid,
                    new Frame
                    {
                        Style = FindStyle("TableRowSeparatorDark")
                    }
                },
            };
            // The return type is object, so callers receive this ViewCell untyped.
            return new ViewCell
            {
                View = frameView
            };
        }

        /// <summary>
        /// Looks in the page's Resources first, so a page-level style of the same key takes
        /// precedence over the application-wide one.
        /// </summary>
        private Style FindStyle(string key)
        {
            // A value found under the key is cast to Style, so a resource of another type stored
            // under that key fails the cast.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            // Reached when the page has no resources or lacks the key. A key missing from the
            // application resources as well is not handled here.
            return (Style)Application.Current.Resources[key];
        }
    }
}
