/*
 * Builds the item template for a list of matchups: each item becomes a two-row, four-column grid
 * with the home team on row 0 and the away team on row 1. Every cell binds by property name to a
 * MatchupScoreSummaryForMobile item. Tapping anywhere on the grid runs the page view model's
 * details command for that item.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    private static DataTemplate CreateMatchupTemplate()
    {
        // The factory runs each time the template is instantiated, so each item gets its own grid,
        // labels and gesture recognizer.
        return new DataTemplate(() =>
        {
            // The logo, points and PMR columns size to their content, and the name column takes
            // whatever width remains.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                },
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };

            AddTeamRow(grid, 0,
                nameof(MatchupScoreSummaryForMobile.HomeTeamLogoImageUrl),
                nameof(MatchupScoreSummaryForMobile.HomeTeamName),
                nameof(MatchupScoreSummaryForMobile.HomeTeamRecord),
                nameof(MatchupScoreSummaryForMobile.HomeTeamFantasyPoints),
                nameof(MatchupScoreSummaryForMobile.HomeTeamProjectedFantasyPoints),
                nameof(MatchupScoreSummaryForMobile.HomeTeamPMR));

            AddTeamRow(grid, 1,
                nameof(MatchupScoreSummaryForMobile.AwayTeamLogoImageUrl),
                nameof(MatchupScoreSummaryForMobile.AwayTeamName),
                nameof(MatchupScoreSummaryForMobile.AwayTeamRecord),
                nameof(MatchupScoreSummaryForMobile.AwayTeamFantasyPoints),
                nameof(MatchupScoreSummaryForMobile.AwayTeamProjectedFantasyPoints),
                nameof(MatchupScoreSummaryForMobile.AwayTeamPMR));

            var tap = new TapGestureRecognizer();
            // An item's binding context is the matchup, not the view model, so the command is
            // found by walking up to the nearest ancestor whose binding context is a
            // ScoreboardPageViewModel.
            tap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding(nameof(ScoreboardPageViewModel.ShowMatchupDetailsCommand),
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ScoreboardPageViewModel))));
            // The "." path passes the whole matchup item as the command parameter.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            grid.GestureRecognizers.Add(tap);

            return grid;
        });
    }

    /// <summary>
    /// The string arguments are binding paths, not values, so one layout serves both teams and only
    /// the names and row differ.
    /// </summary>
    private static void AddTeamRow(Grid grid, int row, string logoPath, string namePath, string recordPath,
        string pointsPath, string projectedPath, string pmrPath)
    {
        var logo = new Image { WidthRequest = 40, HeightRequest = 40 };
        logo.SetBinding(Image.SourceProperty, new Binding(logoPath));
        grid.Add(logo, 0, row);

        var name = new Label();
        name.SetBinding(Label.TextProperty, new Binding(namePath));
        var record = new Label();
        record.SetBinding(Label.TextProperty, new Binding(recordPath));
        // Name and record stack vertically so both share column 1; points and projected points do
        // the same in column 2.
        grid.Add(new VerticalStackLayout { Children = { name, record } }, 1, row);

        var points = new Label();
        points.SetBinding(Label.TextProperty, new Binding(pointsPath));
        var projected = new Label();
        projected.SetBinding(Label.TextProperty, new Binding(projectedPath));
        grid.Add(new VerticalStackLayout { Children = { points, projected } }, 2, row);

        var pmr = new Label();
        pmr.SetBinding(Label.TextProperty, new Binding(pmrPath));
        grid.Add(pmr, 3, row);
    }
}
