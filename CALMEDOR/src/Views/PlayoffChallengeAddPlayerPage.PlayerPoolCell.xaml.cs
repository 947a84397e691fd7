/*
 * Builds in code the row shown for each player in the add-player pool: a ViewCell whose grid holds
 * a headshot, name with injury status, position and team, next opponent and match, projected
 * points, and an add button or padlock. Each control binds to a property of the row's own binding
 * context. The two commands bind through the owning page found in parentValues. Every style is
 * looked up through FindResource, which searches the same parentValues before the application
 * resources, so parentValues has to be filled before LoadDataTemplate is called.
 */
using System.Collections.Generic;
using System.Linq;

using FFImageLoading.Maui;

namespace CALMEDOR.Pages
{
    public partial class PlayoffChallengeAddPlayerPage : ContentPage
    {
        private sealed partial class PlayerPoolCellTemplate
        {
            /// <summary>
            /// Ordered chain of objects that LoadDataTemplate scans for the owning page and
            /// FindResource scans for styles; both enumerate it directly.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Builds a fresh control tree on every call and keeps nothing between calls, so each
            /// row gets its own controls and bindings.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Takes the first page instance in the chain if several are present; it becomes
                // the binding source for both commands below.
                var page = parentValues.OfType<PlayoffChallengeAddPlayerPage>().FirstOrDefault();

                var rowGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 1d
                };
                // One 41-unit row with five columns: headshot, player info, opponent, points, and
                // add/padlock. The four fixed columns take 47+84+46+56 = 233 units, and the star
                // column gets whatever width is left, so long names are squeezed rather than the
                // numbers.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(56) });

                // When the HeadshotImageUrl fails to load, the error placeholder shows the bundled
                // anonymous image instead.
                var headshotImage = new CachedImage
                {
                    Style = (Style)FindResource("PlayerImage"),
                    BackgroundColor = Colors.Transparent,
                    ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
                };
                Grid.SetColumn(headshotImage, 0);
                headshotImage.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
                rowGrid.Children.Add(headshotImage);

                var playerGrid = new Grid
                {
                    RowSpacing = 0d,
                    ColumnSpacing = 0d,
                    Margin = new Thickness(0d, 0d, 5d, 0d),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(playerGrid, 1);
                playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                var nameStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0d,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The name stack sits in the top 20-unit row, above the position and team labels
                // in the 16-unit row.
                Grid.SetRow(nameStack, 0);
                Grid.SetColumn(nameStack, 0);
                Grid.SetColumnSpan(nameStack, 4);

                var nameLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    Style = (Style)FindResource("PlayerCardLink"),
                    HorizontalOptions = LayoutOptions.Start
                };
                Grid.SetRow(nameLabel, 0);
                nameLabel.SetBinding(Label.TextProperty, "FirstInitialAndLastName");

                var playerCardTap = new TapGestureRecognizer();
                // The command lives on the page's binding context, not on the row item, so the
                // binding uses the page as source with a BindingContext-prefixed path. The "."
                // parameter passes the row item itself to the command.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowPlayerCardCommand", source: page));
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                nameLabel.GestureRecognizers.Add(playerCardTap);
                nameStack.Children.Add(nameLabel);

                // Red, smaller text placed right after the name; an empty or null InjuryStatus
                // simply shows nothing.
                var injuryLabel = new Label
                {
                    TextColor = Colors.Red,
                    FontSize = 12d,
                    Margin = new Thickness(2d, 3d, 0d, 0d),
                    HorizontalOptions = LayoutOptions.Start
                };
                injuryLabel.SetBinding(Label.TextProperty, "InjuryStatus");
                nameStack.Children.Add(injuryLabel);
                playerGrid.Children.Add(nameStack);

                var positionLabel = new Label();
                Grid.SetRow(positionLabel, 1);
                Grid.SetColumn(positionLabel, 0);
                positionLabel.SetBinding(Label.TextProperty, "PositionLabel");
                // Style is bound as well as text, so each item picks its own look through
                // PositionColorStyle.
                positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
                playerGrid.Children.Add(positionLabel);

                var teamLabel = new Label
                {
                    Style = (Style)FindResource("PlayerTeam")
                };
                Grid.SetRow(teamLabel, 1);
                Grid.SetColumn(teamLabel, 1);
                teamLabel.SetBinding(Label.TextProperty, "NFLTeamLabel");
                playerGrid.Children.Add(teamLabel);
                rowGrid.Children.Add(playerGrid);

                var opponentGrid = new Grid
                {
                    RowSpacing = 0d,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(opponentGrid, 2);
                opponentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                opponentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                // Top line shows the next opponent and the line under it the match, matching the
                // 20/16 row heights used in the player grid.
                var opponentLabel = new Label
                {
                    Style = (Style)FindResource("TableOpponent"),
                    Margin = new Thickness(0d, 2d, 0d, 0d)
                };
                Grid.SetRow(opponentLabel, 0);
                opponentLabel.SetBinding(Label.TextProperty, "NextOpponent");
                opponentGrid.Children.Add(opponentLabel);

                var matchLabel = new Label
                {
                    Style = (Style)FindResource("TableOppDate")
                };
                Grid.SetRow(matchLabel, 1);
                matchLabel.SetBinding(Label.TextProperty, "NextMatch");
                opponentGrid.Children.Add(matchLabel);
                rowGrid.Children.Add(opponentGrid);

                var pointsLabel = new Label
                {
                    Style = (Style)FindResource("TableData")
                };
                Grid.SetColumn(pointsLabel, 3);
                pointsLabel.SetBinding(Label.TextProperty, "ProjectedFantasyPoints");
                rowGrid.Children.Add(pointsLabel);

                // The add button and the padlock share column 4. Which one shows is driven only by
                // the item's ShowAddButton and ShowLockedImage flags, so the item has to keep them
                // consistent or both appear stacked.
                var addButton = new Button
                {
                    Text = "ADD",
                    Style = (Style)FindResource("SetLineupMoveButton")
                };
                Grid.SetColumn(addButton, 4);
                addButton.SetBinding(VisualElement.IsVisibleProperty, "ShowAddButton");
                // Same page-sourced pattern as the name tap, passing the row item to
                // AddPlayerCommand.
                addButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddPlayerCommand", source: page));
                addButton.SetBinding(Button.CommandParameterProperty, ".");
                rowGrid.Children.Add(addButton);

                var lockedImage = new Image
                {
                    Source = ImageSource.FromFile("padlock.png"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(8d, 8d, 8d, 8d)
                };
                Grid.SetColumn(lockedImage, 4);
                lockedImage.SetBinding(VisualElement.IsVisibleProperty, "ShowLockedImage");
                rowGrid.Children.Add(lockedImage);

                // The separator goes below the grid in the outer stack, so it spans the full cell
                // width instead of one grid column.
                var separator = new Frame
                {
                    Style = (Style)FindResource("TableRowSeparatorDark")
                };

                var cellStack = new StackLayout();
                cellStack.Children.Add(rowGrid);
                cellStack.Children.Add(separator);

                return new ViewCell { View = cellStack };
            }

            /// <summary>
            /// Checks each VisualElement in parentValues in order and returns the first match, so a
            /// page-level key wins over an application-level one of the same name. Elements without
            /// a resource dictionary are skipped.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (var value in parentValues)
                {
                    if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                        return resource;
                }

                // Application resources are the fallback only when no element in the chain defines
                // the key and an application instance exists.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var applicationResource))
                    return applicationResource;

                // A missing key throws here rather than returning null, so the (Style) casts in
                // LoadDataTemplate never receive null from a lookup. The whole cell build fails
                // instead.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
