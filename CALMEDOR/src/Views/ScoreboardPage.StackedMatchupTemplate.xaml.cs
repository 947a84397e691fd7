/*
 * Builds in code the list item template for a scoreboard matchup: a two-row grid with six columns,
 * where the home team fills row 0 and the away team fills row 1. CreateMatchupTemplate sets up the
 * grid shape and calls AddTeamRow once per team, passing the property names to bind, so both rows
 * share one layout. Each view binds by path to the cell's binding context. Using nameof keeps
 * those paths in step with the property names of MatchupScoreSummaryForMobile.
 */
using CALMEDOR.Shared.Models;
using Syncfusion.ListView.XForms;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        private DataTemplate CreateMatchupTemplate()
        {
            // The factory lambda runs each time the template creates a cell, so every item gets
            // its own grid and child views rather than sharing one instance.
            return new DataTemplate(() =>
            {
                // Column 1 is the only Star column, so it takes whatever width is left after the
                // Auto columns for the logo, marker, points, projected points and PMR.
                var grid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };

                AddTeamRow(grid, 0,
                    nameof(MatchupScoreSummaryForMobile.HomeTeamLogoImageUrl),
                    nameof(MatchupScoreSummaryForMobile.HomeTeamName),
                    nameof(MatchupScoreSummaryForMobile.HomeTeamRecord),
                    nameof(MatchupScoreSummaryForMobile.HomeTeamIsEmpireReigningChamp),
                    nameof(MatchupScoreSummaryForMobile.HomeTeamFantasyPoints),
                    nameof(MatchupScoreSummaryForMobile.HomeTeamProjectedFantasyPoints),
                    nameof(MatchupScoreSummaryForMobile.HomeTeamPMR));

                AddTeamRow(grid, 1,
                    nameof(MatchupScoreSummaryForMobile.AwayTeamLogoImageUrl),
                    nameof(MatchupScoreSummaryForMobile.AwayTeamName),
                    nameof(MatchupScoreSummaryForMobile.AwayTeamRecord),
                    nameof(MatchupScoreSummaryForMobile.AwayTeamIsEmpireReigningChamp),
                    nameof(MatchupScoreSummaryForMobile.AwayTeamFantasyPoints),
                    nameof(MatchupScoreSummaryForMobile.AwayTeamProjectedFantasyPoints),
                    nameof(MatchupScoreSummaryForMobile.AwayTeamPMR));

                return new ViewCell { View = grid };
            });
        }

        /// <summary>
        /// Row is the grid row index. Each path is a binding path relative to the cell's binding
        /// context. The column indexes 0 to 5 used here must match the six columns defined in
        /// CreateMatchupTemplate.
        /// </summary>
        private static void AddTeamRow(Grid grid, int row, string logoPath, string namePath, string recordPath,
            string reigningChampPath, string pointsPath, string projectedPointsPath, string pmrPath)
        {
            var logo = new Image { WidthRequest = 40, HeightRequest = 40 };
            logo.SetBinding(Image.SourceProperty, logoPath);
            grid.Children.Add(logo, 0, row);

            var name = new Label();
            name.SetBinding(Label.TextProperty, namePath);
            var record = new Label();
            record.SetBinding(Label.TextProperty, recordPath);
            // The name and record stack vertically with no gap between them in the stretching
            // column.
            grid.Children.Add(new StackLayout { Spacing = 0, Children = { name, record } }, 1, row);

            var reigningChamp = new BoxView { WidthRequest = 12, HeightRequest = 12, VerticalOptions = LayoutOptions.Center };
            // Visibility comes straight from the bound property, so the marker shows or hides with
            // that value.
            reigningChamp.SetBinding(VisualElement.IsVisibleProperty, reigningChampPath);
            grid.Children.Add(reigningChamp, 2, row);

            // Vertical centering keeps the one-line score level with the two-line name and record
            // block in the same row.
            var points = new Label { VerticalOptions = LayoutOptions.Center };
            points.SetBinding(Label.TextProperty, pointsPath);
            grid.Children.Add(points, 3, row);

            var projectedPoints = new Label { VerticalOptions = LayoutOptions.Center };
            projectedPoints.SetBinding(Label.TextProperty, projectedPointsPath);
            grid.Children.Add(projectedPoints, 4, row);

            var pmr = new Label { VerticalOptions = LayoutOptions.Center };
            pmr.SetBinding(Label.TextProperty, pmrPath);
            grid.Children.Add(pmr, 5, row);
        }
    }
}
