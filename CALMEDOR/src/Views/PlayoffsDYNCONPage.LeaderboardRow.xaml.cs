/*
 * Builds in code the visual tree for one playoff leaderboard row: a team cell, a week-points
 * column, a total-points column and a thin divider row beneath them. Row content binds to the
 * row's own item, while the tap command and the week-points visibility bind to the BindingContext
 * of the element named "CALMEDORPlayoffsDYNCONPage", located through FindReference. Colors and
 * styles come from FindStaticResource, which searches parentValues before the application's
 * resources. Both helpers return null when nothing matches.
 */
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class PlayoffsDYNCONPage : ContentPage
    {
        private sealed partial class LeaderboardRowTemplate
        {
            internal object LoadDataTemplate()
            {
                // The -10 horizontal margin pushes the row 10 units past its container on each
                // side. Zero spacing keeps the divider row flush against the content row.
                var rowGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0d,
                    ColumnSpacing = 0d,
                    Padding = new Thickness(0d, 0d, 0d, 0d),
                    Margin = new Thickness(-10d, 0d, -10d, 0d)
                };
                // The team column takes whatever width the two fixed 80-unit point columns leave.
                // For example, a 360-wide row gives it 360 - 80 - 80 = 200. The two rows are a
                // 30-unit content row and a 1-unit divider row.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

                // The nested grid puts the badge right after the name, because column 0 is
                // Auto-sized, rather than at the far edge of the team cell.
                var teamGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ColumnSpacing = 0d,
                    VerticalOptions = LayoutOptions.Center,
                    Padding = new Thickness(20d, 0d, 0d, 0d)
                };
                Grid.SetColumn(teamGrid, 0);
                teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24) });

                var teamNameLabel = new Label();
                Grid.SetColumn(teamNameLabel, 0);
                teamNameLabel.SetBinding(Label.TextProperty, new Binding("TeamName"));
                teamNameLabel.FontSize = 16d;
                // The "Blue2" key must resolve, because unboxing a null result to Color throws.
                teamNameLabel.TextColor = (Color)FindStaticResource("Blue2");
                teamNameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                teamNameLabel.HorizontalOptions = LayoutOptions.Start;
                teamNameLabel.VerticalOptions = LayoutOptions.End;
                var scoreboardTap = new TapGestureRecognizer();
                // Binding through the named page's BindingContext gives every row the page's
                // command. The "." parameter passes the tapped row's own item to that command.
                scoreboardTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.ShowTeamScoreboardCommand", source: FindReference("CALMEDORPlayoffsDYNCONPage")));
                scoreboardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                teamNameLabel.GestureRecognizers.Add(scoreboardTap);
                teamGrid.Children.Add(teamNameLabel);

                var experiencedImage = new Image();
                Grid.SetColumn(experiencedImage, 1);
                // The badge is shown only when ExperiencedOwner is true. Its 24-unit column stays
                // reserved either way.
                experiencedImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ExperiencedOwner"));
                experiencedImage.Source = ImageSource.FromFile("experiencedTag.png");
                experiencedImage.HorizontalOptions = LayoutOptions.Start;
                experiencedImage.VerticalOptions = LayoutOptions.Center;
                experiencedImage.HeightRequest = 15d;
                experiencedImage.Margin = new Thickness(3d, 0d, 0d, 0d);
                teamGrid.Children.Add(experiencedImage);
                rowGrid.Children.Add(teamGrid);

                var weekPointsLabel = new Label();
                Grid.SetColumn(weekPointsLabel, 1);
                // Visibility follows a single page-level flag, so every row shows or hides this
                // column together. The 80-unit column keeps its width while the label is hidden.
                weekPointsLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("BindingContext.ShowChampionshipLeaderboardWeekPointsColumn", source: FindReference("CALMEDORPlayoffsDYNCONPage")));
                // F2 formats the value with two decimals, so 12.5 displays as "12.50".
                weekPointsLabel.SetBinding(Label.TextProperty, new Binding("WeekPointsDecimal", stringFormat: "{0:F2}"));
                weekPointsLabel.FontSize = 14d;
                weekPointsLabel.HorizontalOptions = LayoutOptions.Center;
                weekPointsLabel.VerticalOptions = LayoutOptions.Center;
                rowGrid.Children.Add(weekPointsLabel);

                var totalPointsLabel = new Label();
                Grid.SetColumn(totalPointsLabel, 2);
                totalPointsLabel.SetBinding(Label.TextProperty, new Binding("TotalPointsDecimal", stringFormat: "{0:F2}"));
                totalPointsLabel.FontSize = 14d;
                totalPointsLabel.FontAttributes = FontAttributes.Bold;
                totalPointsLabel.TextColor = Color.Black;
                totalPointsLabel.HorizontalOptions = LayoutOptions.Center;
                totalPointsLabel.VerticalOptions = LayoutOptions.Center;
                // The 20-unit right padding mirrors the team cell's 20-unit left padding.
                totalPointsLabel.Padding = new Thickness(0d, 0d, 20d, 0d);
                rowGrid.Children.Add(totalPointsLabel);

                var divider = new BoxView();
                // The divider goes in the 1-unit second row, and the named style supplies its
                // appearance.
                Grid.SetRow(divider, 1);
                divider.Style = (Style)FindStaticResource("LightDarkGray6BoxView");
                rowGrid.Children.Add(divider);

                return rowGrid;
            }

            /// <summary>
            /// Returns the first object registered under the given name in any name scope of
            /// parentValues, checked in list order. It returns null if none is found.
            /// </summary>
            private object FindReference(string name)
            {
                foreach (object parent in parentValues)
                {
                    if (parent is BindableObject bindable)
                    {
                        // Entries without a name scope give null here and are skipped, as are
                        // entries that are not BindableObjects.
                        var scope = Xamarin.Forms.Internals.NameScope.GetNameScope(bindable);
                        object found = scope?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                return null;
            }

            /// <summary>
            /// Checks each VisualElement in parentValues for the key first and takes the first hit.
            /// Only after that does it fall back to Application.Current's resources, returning null
            /// if neither has the key.
            /// </summary>
            private object FindStaticResource(string key)
            {
                foreach (object parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
                        return value;
                }
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                    return appValue;
                return null;
            }
        }
    }
}
