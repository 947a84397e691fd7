/*
 * Builds the playoff page's interface in code. It has a header with a back button and the
 * playoffs-type label, a row of navigation buttons, a previous/next week stepper around the
 * viewing-week label, and two match views. Every control binds by property name to the page's
 * BindingContext, which is expected to be a Playoffs4T2WPageViewModel. The page's Appearing event
 * is forwarded to AppearingCommand through a behavior.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class Playoffs4T2WPage : ContentPage
    {
        private void InitializeComponent()
        {
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(Playoffs4T2WPageViewModel.AppearingCommand));
            appearingBehavior.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: this));
            Behaviors.Add(appearingBehavior);

            var backButton = new Button { Text = "Back" };
            backButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WPageViewModel.BackCommand));

            var playoffsTypeLabel = new Label();
            playoffsTypeLabel.SetBinding(Label.TextProperty, nameof(Playoffs4T2WPageViewModel.PlayoffsTypeLabel));

            var rosterButton = new Button { Text = "Roster" };
            rosterButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WPageViewModel.ShowRosterCommand));

            var liveScoringButton = new Button { Text = "Live Scoring" };
            liveScoringButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WPageViewModel.ShowLiveScoringCommand));

            var leagueButton = new Button { Text = "League" };
            leagueButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WPageViewModel.ShowLeagueCommand));

            var previousWeekButton = new Button { Text = "<" };
            previousWeekButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WPageViewModel.ShowPreviousWeekCommand));

            var viewingWeekLabel = new Label();
            viewingWeekLabel.SetBinding(Label.TextProperty, nameof(Playoffs4T2WPageViewModel.ViewingWeek));

            var nextWeekButton = new Button { Text = ">" };
            nextWeekButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WPageViewModel.ShowNextWeekCommand));

            Content = new ScrollView
            {
                Content = new VerticalStackLayout
                {
                    Children =
                    {
                        new HorizontalStackLayout { Children = { backButton, playoffsTypeLabel } },
                        new HorizontalStackLayout { Children = { rosterButton, liveScoringButton, leagueButton } },
                        new HorizontalStackLayout { Children = { previousWeekButton, viewingWeekLabel, nextWeekButton } },
                        CreateMatchView(nameof(Playoffs4T2WPageViewModel.Match1Label), nameof(Playoffs4T2WPageViewModel.Match1)),
                        CreateMatchView(nameof(Playoffs4T2WPageViewModel.Match2Label), nameof(Playoffs4T2WPageViewModel.Match2))
                    }
                }
            };
        }

        /// <summary>
        /// Both arguments are binding paths relative to the page's context. For example, matchPath
        /// "Match1" yields paths such as "Match1.Team1TeamName".
        /// </summary>
        internal static View CreateMatchView(string labelPath, string matchPath)
        {
            var matchLabel = new Label();
            matchLabel.SetBinding(Label.TextProperty, labelPath);

            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(Playoffs4T2WPageViewModel.ShowMatchupCommand));
            // The bound match object itself becomes the parameter of ShowMatchupCommand, so one
            // command serves both matches.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, matchPath);

            var team1Name = new Label();
            team1Name.SetBinding(Label.TextProperty, $"{matchPath}.{nameof(PlayoffMatch.Team1TeamName)}");
            team1Name.SetBinding(Label.StyleProperty, $"{matchPath}.{nameof(PlayoffMatch.Team1Style)}");

            var team1Points = new Label();
            // Points stay hidden until the match's DisplayPoints is true.
            team1Points.SetBinding(Label.IsVisibleProperty, $"{matchPath}.{nameof(PlayoffMatch.DisplayPoints)}");
            team1Points.SetBinding(Label.TextProperty, $"{matchPath}.{nameof(PlayoffMatch.Team1Points)}");
            team1Points.SetBinding(Label.StyleProperty, $"{matchPath}.{nameof(PlayoffMatch.Team1Style)}");

            var team2Name = new Label();
            team2Name.SetBinding(Label.TextProperty, $"{matchPath}.{nameof(PlayoffMatch.Team2TeamName)}");
            team2Name.SetBinding(Label.StyleProperty, $"{matchPath}.{nameof(PlayoffMatch.Team2Style)}");

            var team2Points = new Label();
            team2Points.SetBinding(Label.IsVisibleProperty, $"{matchPath}.{nameof(PlayoffMatch.DisplayPoints)}");
            team2Points.SetBinding(Label.TextProperty, $"{matchPath}.{nameof(PlayoffMatch.Team2Points)}");
            team2Points.SetBinding(Label.StyleProperty, $"{matchPath}.{nameof(PlayoffMatch.Team2Style)}");

            // The star column gives names the remaining width, and the auto column fits the
            // points. Row 0 holds team 1 and row 1 holds team 2.
            var matchGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            // Only the grid is tappable, so tapping the match label above it does nothing.
            matchGrid.GestureRecognizers.Add(tapGesture);
            matchGrid.Add(team1Name, 0, 0);
            matchGrid.Add(team1Points, 1, 0);
            matchGrid.Add(team2Name, 0, 1);
            matchGrid.Add(team2Points, 1, 1);

            return new VerticalStackLayout { Children = { matchLabel, matchGrid } };
        }
    }
}
