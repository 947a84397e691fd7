/*
 * Builds in code the visual row for one leaderboard entry: a five-column grid whose labels bind to
 * the item's rank, league name, team name, week points, remaining minutes and total points, with a
 * thin separator row beneath. Every binding is a property path resolved against each cell's
 * binding context, which is the row item. Tapping the team name reaches past the item to a command
 * on the enclosing page's binding context and passes it the item. A color and a style are read
 * from application resources while the row is built.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    public partial class LeaderboardPage : ContentPage
    {
        private sealed partial class LeaderboardItemTemplate
        {
            /// <summary>
            /// Each call builds a new view tree and wraps it in a cell, so no controls are shared
            /// between rows.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var rowGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Padding = new Thickness(5, 0, 5, 0)
                };
                // The rank column is fixed at 43 and the three numeric columns at 45, 45 and 75.
                // The star column takes what remains: on a 400-wide row with 5 padding on each
                // side it gets 400 - 10 - 43 - 45 - 45 - 75 = 182.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(43) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75) });
                // Row 0 sizes to the tallest content, and row 1 is fixed at 1 unit to hold only
                // the separator line.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

                var rankLabel = new Label
                {
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                // No row is set, so the label sits in row 0, as do the other top-level cells that
                // follow.
                Grid.SetColumn(rankLabel, 0);
                rankLabel.SetBinding(Label.TextProperty, "Rank");
                rowGrid.Children.Add(rankLabel);

                var teamGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.Center
                };
                // The nested grid stacks the league name in an auto row above the team name, which
                // fills the remaining height.
                Grid.SetColumn(teamGrid, 1);
                teamGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                teamGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var leagueNameLabel = new Label
                {
                    FontSize = 11,
                    LineBreakMode = LineBreakMode.WordWrap,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End
                };
                Grid.SetRow(leagueNameLabel, 0);
                leagueNameLabel.SetBinding(Label.TextProperty, "LeagueName");
                teamGrid.Children.Add(leagueNameLabel);

                // The negative top margin pulls the team name 2 units up toward the league name
                // above it.
                var teamNameGrid = new Grid
                {
                    ColumnSpacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, -2, 0, 0)
                };
                Grid.SetRow(teamNameGrid, 1);
                teamNameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The fixed 24-unit column keeps the same width for the tag whether or not it is
                // shown.
                teamNameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24) });

                var teamNameLabel = new Label
                {
                    FontSize = 15,
                    TextColor = (Color)Application.Current.Resources["Blue2"],
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(teamNameLabel, 0);
                Grid.SetColumn(teamNameLabel, 0);
                teamNameLabel.SetBinding(Label.TextProperty, "TeamName");

                var teamNameTap = new TapGestureRecognizer();
                // The cell's binding context is the row item, so the command is looked up by
                // walking up the visual tree to the LeaderboardPage and binding to its
                // BindingContext.ShowTeamRosterCommand.
                teamNameTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.ShowTeamRosterCommand",
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(LeaderboardPage))));
                // The "." path binds the command parameter to the row item itself, so the command
                // receives the tapped entry.
                teamNameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                teamNameLabel.GestureRecognizers.Add(teamNameTap);
                teamNameGrid.Children.Add(teamNameLabel);

                var experiencedImage = new Image
                {
                    Source = "experiencedTag.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End,
                    HeightRequest = 15,
                    Margin = new Thickness(3, -1, 0, 0)
                };
                Grid.SetRow(experiencedImage, 0);
                Grid.SetColumn(experiencedImage, 1);
                // The tag image is shown only while the item's ExperiencedUser value is true.
                experiencedImage.SetBinding(VisualElement.IsVisibleProperty, "ExperiencedUser");
                teamNameGrid.Children.Add(experiencedImage);

                teamGrid.Children.Add(teamNameGrid);
                rowGrid.Children.Add(teamGrid);

                var weekPointsLabel = new Label
                {
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(weekPointsLabel, 2);
                weekPointsLabel.SetBinding(Label.TextProperty, "CurrentWeekPoints");
                rowGrid.Children.Add(weekPointsLabel);

                var minutesRemainingLabel = new Label
                {
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(minutesRemainingLabel, 3);
                minutesRemainingLabel.SetBinding(Label.TextProperty, "PlayerMinutesRemaining");
                rowGrid.Children.Add(minutesRemainingLabel);

                // The total is the only value drawn in bold, which sets it apart from the other
                // numbers in the row.
                var totalPointsLabel = new Label
                {
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(totalPointsLabel, 4);
                totalPointsLabel.SetBinding(Label.TextProperty, "TotalPoints");
                rowGrid.Children.Add(totalPointsLabel);

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    Style = (Style)Application.Current.Resources["LightDarkGray6BoxView"]
                };
                Grid.SetRow(separator, 1);
                rowGrid.Children.Add(separator);

                // The grid is returned as the cell's view and typed as object so the caller can
                // use it as template content.
                return new ViewCell { View = rowGrid };
            }
        }
    }
}
