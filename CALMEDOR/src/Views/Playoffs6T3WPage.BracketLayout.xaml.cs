/*
 * Builds the playoff bracket page in code, binding every element to the page's binding context by
 * property path strings rather than compiled members. CreatePlayoffLayout assembles a navigation
 * header, a week selector and two match views, each made by CreateMatchView for a match path such
 * as "Match1". CreateMatchView lays out a two-row grid and fills each row through AddTeamRow,
 * which binds seeding, team name and points under that match path. Both page-level commands and
 * per-match data come from the same binding context.
 */
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Playoffs6T3WPage : ContentPage
    {
        private View CreatePlayoffLayout()
        {
            // Turns the page's Appearing event into a call to PageAppearingCommand; the behavior
            // is attached to the page itself, so each call of this method adds another one.
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageAppearingCommand");
            Behaviors.Add(appearingBehavior);

            var backButton = new Button { Text = "Back" };
            backButton.SetBinding(Button.CommandProperty, "BackCommand");

            var rosterButton = new Button { Text = "Roster" };
            rosterButton.SetBinding(Button.CommandProperty, "ShowRosterCommand");

            var liveScoringButton = new Button { Text = "Live Scoring" };
            liveScoringButton.SetBinding(Button.CommandProperty, "ShowLiveScoringCommand");

            var leagueButton = new Button { Text = "League" };
            leagueButton.SetBinding(Button.CommandProperty, "ShowLeagueCommand");

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { backButton, rosterButton, liveScoringButton, leagueButton }
            };

            var previousWeekButton = new Button { Text = "<" };
            previousWeekButton.SetBinding(Button.CommandProperty, "ShowPreviousWeekCommand");

            var weekLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The format string wraps the bound value, so a ViewingWeek of 3 displays as "Week 3".
            weekLabel.SetBinding(Label.TextProperty, "ViewingWeek", stringFormat: "Week {0}");

            var nextWeekButton = new Button { Text = ">" };
            nextWeekButton.SetBinding(Button.CommandProperty, "ShowNextWeekCommand");

            var weekSelector = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { previousWeekButton, weekLabel, nextWeekButton }
            };

            // Children stack top to bottom in this order: header, week selector, first match,
            // second match.
            return new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        header,
                        weekSelector,
                        CreateMatchView("Match1Label", "Match1"),
                        CreateMatchView("Match2Label", "Match2")
                    }
                }
            };
        }

        private View CreateMatchView(string labelPath, string matchPath)
        {
            var matchLabel = new Label();
            matchLabel.SetBinding(Label.TextProperty, labelPath);

            // The two Auto columns shrink to fit seeding and points, while the Star column gives
            // the team name all remaining width.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            AddTeamRow(grid, 0, matchPath, "Team1");
            AddTeamRow(grid, 1, matchPath, "Team2");

            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowMatchupCommand");
            // The parameter binds to the match object itself, for example Match1, so
            // ShowMatchupCommand learns which match was tapped.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, matchPath);

            var frame = new Frame { Content = grid };
            frame.GestureRecognizers.Add(tap);

            return new StackLayout
            {
                Children = { matchLabel, frame }
            };
        }

        /// <summary>
        /// Paths are built by concatenation, so matchPath "Match2" and team "Team1" give
        /// "Match2.Team1TeamName"; property names are not checked until binding time.
        /// </summary>
        private static void AddTeamRow(Grid grid, int row, string matchPath, string team)
        {
            var seedingLabel = new Label();
            seedingLabel.SetBinding(Label.TextProperty, $"{matchPath}.{team}Seeding");

            var teamNameLabel = new Label();
            teamNameLabel.SetBinding(Label.TextProperty, $"{matchPath}.{team}TeamName");
            // The name and points labels bind to the same Style path, so one style value formats
            // the whole team entry.
            teamNameLabel.SetBinding(VisualElement.StyleProperty, $"{matchPath}.{team}Style");

            var pointsLabel = new Label();
            // DisplayPoints sits on the match rather than the team, so both rows' points show or
            // hide together.
            pointsLabel.SetBinding(VisualElement.IsVisibleProperty, $"{matchPath}.DisplayPoints");
            pointsLabel.SetBinding(Label.TextProperty, $"{matchPath}.{team}Points");
            pointsLabel.SetBinding(VisualElement.StyleProperty, $"{matchPath}.{team}Style");

            // Arguments are column then row, so seeding, name and points fill columns 0, 1 and 2
            // of the given row.
            grid.Children.Add(seedingLabel, 0, row);
            grid.Children.Add(teamNameLabel, 1, row);
            grid.Children.Add(pointsLabel, 2, row);
        }
    }
}
