/*
 * Builds the playoff page layout in code: a header, a menu row, week navigation and two match
 * cards. Every text and command on it is bound by property name to a view model. Each match card
 * derives its team rows' binding paths from the match property name.
 */
using CALMEDOR.ViewModels;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Playoffs4T2WPage : ContentPage
    {
        /// <summary>
        /// The behavior turns the page's Appearing event into PageAppearingCommand, so work done
        /// when the page appears lives in the view model.
        /// </summary>
        private void InitializeComponent()
        {
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(Playoffs4T2WViewModel.PageAppearingCommand));
            Behaviors.Add(appearingBehavior);

            var backButton = new Button { Text = "Back" };
            backButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WViewModel.BackCommand));

            var titleLabel = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center };
            titleLabel.SetBinding(Label.TextProperty, nameof(Playoffs4T2WViewModel.PlayoffsTypeLabel));

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { backButton, titleLabel }
            };

            var rosterButton = new Button { Text = "Roster" };
            rosterButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WViewModel.ShowRosterCommand));

            var liveScoringButton = new Button { Text = "Live Scoring" };
            liveScoringButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WViewModel.ShowLiveScoringCommand));

            var leagueButton = new Button { Text = "League" };
            leagueButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WViewModel.ShowLeagueCommand));

            var menu = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Children = { rosterButton, liveScoringButton, leagueButton }
            };

            var previousWeekButton = new Button { Text = "<" };
            previousWeekButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WViewModel.ShowPreviousWeekCommand));

            var weekLabel = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center };
            weekLabel.SetBinding(Label.TextProperty, nameof(Playoffs4T2WViewModel.ViewingWeek));

            var nextWeekButton = new Button { Text = ">" };
            nextWeekButton.SetBinding(Button.CommandProperty, nameof(Playoffs4T2WViewModel.ShowNextWeekCommand));

            var weekNavigation = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { previousWeekButton, weekLabel, nextWeekButton }
            };

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        header,
                        menu,
                        weekNavigation,
                        CreateMatchView(nameof(Playoffs4T2WViewModel.Match1Label), nameof(Playoffs4T2WViewModel.Match1)),
                        CreateMatchView(nameof(Playoffs4T2WViewModel.Match2Label), nameof(Playoffs4T2WViewModel.Match2))
                    }
                }
            };
        }

        private static View CreateMatchView(string labelPath, string matchPath)
        {
            var matchLabel = new Label { FontAttributes = FontAttributes.Bold };
            matchLabel.SetBinding(Label.TextProperty, labelPath);

            var matchFrame = new Frame
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        CreateTeamRow(matchPath, "Team1"),
                        CreateTeamRow(matchPath, "Team2")
                    }
                }
            };

            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(Playoffs4T2WViewModel.ShowMatchupCommand));
            // The parameter is the match object itself, such as Match1, so one command serves both
            // cards.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, matchPath);
            matchFrame.GestureRecognizers.Add(tapGesture);

            return new StackLayout { Children = { matchLabel, matchFrame } };
        }

        private static View CreateTeamRow(string matchPath, string team)
        {
            var nameLabel = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
            // Paths are built from both arguments, so matchPath "Match1" and team "Team2" give
            // "Match1.Team2TeamName".
            nameLabel.SetBinding(Label.TextProperty, $"{matchPath}.{team}TeamName");
            nameLabel.SetBinding(VisualElement.StyleProperty, $"{matchPath}.{team}Style");

            var pointsLabel = new Label { HorizontalOptions = LayoutOptions.End };
            // Points show only when the match's DisplayPoints is true, and the name and points
            // labels share one style binding.
            pointsLabel.SetBinding(VisualElement.IsVisibleProperty, $"{matchPath}.DisplayPoints");
            pointsLabel.SetBinding(Label.TextProperty, $"{matchPath}.{team}Points");
            pointsLabel.SetBinding(VisualElement.StyleProperty, $"{matchPath}.{team}Style");

            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { nameLabel, pointsLabel }
            };
        }
    }
}
