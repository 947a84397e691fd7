/*
 * Builds, in code, one list row for the drop-players popup. The row is a two-row grid. Its top row
 * lays out six columns: the headshot, the name with position, team and injury details, the next
 * opponent, projected points, percentage owned and a DROP button. Its one-unit bottom row holds a
 * separator. Every shown value is bound to the row's BindingContext, so the method is a layout
 * recipe that keeps no state. The drop button is the only link back to the page: it takes its
 * command from the enclosing popup's BindingContext and passes its own row item as the parameter.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupEditDropPlayersPopup : PopupPage
    {
        private sealed partial class RosteredPlayerCellTemplate
        {
            /// <summary>
            /// Returns a ViewCell typed as object, the shape a DataTemplate factory expects, and
            /// each call builds a fresh, unshared tree.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var rowGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0d, 0d, 0d, 0d)
                };
                // Row 0, at 36 units, holds all content; row 1, at 1 unit, holds only the
                // separator line.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(36) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                // Fixed widths are 37, 40, 39, 40 and 50, which total 206 units, and the star
                // column takes whatever is left. On a 360-wide row that leaves 154 for the name
                // block, less any column spacing.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(37) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(39) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

                var headshot = new FFImageLoading.Forms.CachedImage
                {
                    BackgroundColor = Color.Transparent,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    ErrorPlaceholder = ImageSource.FromFile("anonymous.png")
                };
                Grid.SetRow(headshot, 0);
                Grid.SetColumn(headshot, 0);
                headshot.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, new Binding("HeadshotImageUrl"));
                // A dynamic resource is looked up in the resource dictionaries at runtime and
                // follows any later change to that key.
                headshot.SetDynamicResource(VisualElement.StyleProperty, "PlayerImage");
                rowGrid.Children.Add(headshot);

                var playerGrid = new Grid
                {
                    RowSpacing = 0d,
                    ColumnSpacing = 0d,
                    Margin = new Thickness(0d, 0d, 5d, 0d)
                };
                Grid.SetRow(playerGrid, 0);
                Grid.SetColumn(playerGrid, 1);
                playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The two inner rows, 20 and 16, add up to the 36-unit outer content row: the name
                // above, the details line below.
                playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                var playerNameLabel = new Label();
                Grid.SetRow(playerNameLabel, 0);
                Grid.SetColumn(playerNameLabel, 0);
                Grid.SetColumnSpan(playerNameLabel, 4);
                playerNameLabel.SetBinding(Label.TextProperty, new Binding("PlayerName"));
                playerNameLabel.SetDynamicResource(VisualElement.StyleProperty, "PlayerCardLink");
                // A locally set FontSize takes precedence over any size the applied style sets.
                playerNameLabel.FontSize = 14d;
                playerGrid.Children.Add(playerNameLabel);

                var detailsStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0d
                };
                Grid.SetRow(detailsStack, 1);
                Grid.SetColumn(detailsStack, 0);

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, new Binding("Position"));
                // The style comes from the item rather than a resource key, so each position can
                // carry its own colouring; the bound value must be a Style object to take effect.
                positionLabel.SetBinding(VisualElement.StyleProperty, new Binding("PositionColorStyle"));
                detailsStack.Children.Add(positionLabel);

                var teamLabel = new Label
                {
                    Margin = new Thickness(2d, 0d, 0d, 0d)
                };
                teamLabel.SetBinding(Label.TextProperty, new Binding("NFLTeam"));
                teamLabel.SetDynamicResource(VisualElement.StyleProperty, "PlayerTeam");
                detailsStack.Children.Add(teamLabel);

                // Fixed red text marks the injury status beside the team.
                var injuryLabel = new Label
                {
                    TextColor = Color.Red,
                    FontSize = 12d,
                    Margin = new Thickness(2d, 0d, 0d, 0d)
                };
                injuryLabel.SetBinding(Label.TextProperty, new Binding("InjuryStatus"));
                detailsStack.Children.Add(injuryLabel);

                playerGrid.Children.Add(detailsStack);
                rowGrid.Children.Add(playerGrid);

                // The top margin of 2, also used by the two data labels that follow, nudges the
                // text slightly down within the 36-unit row.
                var opponentGrid = new Grid
                {
                    RowSpacing = 0d,
                    Margin = new Thickness(0d, 2d, 0d, 0d)
                };
                Grid.SetRow(opponentGrid, 0);
                Grid.SetColumn(opponentGrid, 2);

                var opponentLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    Padding = new Thickness(0d, 0d, 0d, 0d)
                };
                Grid.SetRow(opponentLabel, 0);
                opponentLabel.SetBinding(Label.TextProperty, new Binding("NextOpponent"));
                opponentLabel.SetDynamicResource(VisualElement.StyleProperty, "TableOpponent");
                opponentLabel.FontSize = 12d;
                opponentGrid.Children.Add(opponentLabel);
                rowGrid.Children.Add(opponentGrid);

                var projectedPointsLabel = new Label
                {
                    Margin = new Thickness(0d, 2d, 0d, 0d)
                };
                Grid.SetRow(projectedPointsLabel, 0);
                Grid.SetColumn(projectedPointsLabel, 3);
                projectedPointsLabel.SetBinding(Label.TextProperty, new Binding("ProjectedLeagueFantasyPoints"));
                projectedPointsLabel.SetDynamicResource(VisualElement.StyleProperty, "TableData");
                projectedPointsLabel.FontSize = 12d;
                rowGrid.Children.Add(projectedPointsLabel);

                var percentOwnedLabel = new Label
                {
                    Margin = new Thickness(0d, 2d, 0d, 0d)
                };
                Grid.SetRow(percentOwnedLabel, 0);
                Grid.SetColumn(percentOwnedLabel, 4);
                percentOwnedLabel.SetBinding(Label.TextProperty, new Binding("PercentageOwned"));
                percentOwnedLabel.SetDynamicResource(VisualElement.StyleProperty, "TableData");
                percentOwnedLabel.FontSize = 12d;
                rowGrid.Children.Add(percentOwnedLabel);

                var dropButton = new Button
                {
                    Text = "DROP"
                };
                Grid.SetRow(dropButton, 0);
                Grid.SetColumn(dropButton, 5);
                // When the item's ShowDropButton is false, the button is hidden, but column 5
                // keeps its 50 units.
                dropButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowDropButton"));
                // The row's own context is the player item, so the binding walks up the visual
                // tree to the popup and reads AddDropPlayerCommand from that page's
                // BindingContext. Without such an ancestor, the button gets no command.
                dropButton.SetBinding(Button.CommandProperty, new Binding(
                    "BindingContext.AddDropPlayerCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(GlobalBidGroupEditDropPlayersPopup))));
                // The path "." binds the whole item, so the command receives the exact player row
                // that was tapped.
                dropButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                dropButton.SetDynamicResource(VisualElement.StyleProperty, "RedButton");
                rowGrid.Children.Add(dropButton);

                // A Frame styled as a thin line fills the 1-unit row across all six columns,
                // dividing this row from the next.
                var separator = new Frame();
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                Grid.SetColumnSpan(separator, 6);
                separator.SetDynamicResource(VisualElement.StyleProperty, "TableRowSeparator");
                rowGrid.Children.Add(separator);

                // Wrapping the grid in a ViewCell lets a ListView host it as a cell.
                return new ViewCell { View = rowGrid };
            }
        }
    }
}
