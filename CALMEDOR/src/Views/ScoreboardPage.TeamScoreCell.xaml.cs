/*
 * Runs a scoreboard page whose view model is created once in the constructor and then reached
 * through the page's BindingContext by the lifecycle and back-button overrides. On each appearance
 * the page records its name in the view model's settings and reloads data only once the global
 * leaderboard has been initialized. LoadTeamScoreCell builds one scoreboard row in code, binding
 * its labels to a TeamContestScoreForMobile item and routing taps on the team name to the page's
 * view model.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        public ScoreboardPage()
        {
            InitializeComponent();
			try
			{
                // The view model is set on the element named CALMEDORScoreboardPage, and the
                // handlers below read it back by casting the page's BindingContext to
                // ScoreboardViewModel.
                CALMEDORScoreboardPage.BindingContext = new ScoreboardViewModel();
			}
            catch (System.Exception ex)
			{

			}
        }

        protected override void OnAppearing()
        {
            ((ScoreboardViewModel)BindingContext).Settings.PageName = "ScoreboardPage";
            // PageName is assigned before the base call, so it is already set by the time anything
            // reached through base.OnAppearing runs.
            base.OnAppearing();
            // Init runs only when GlobalLeaderboardInitialized is exactly true, so the first
            // appearance before the leaderboard is ready skips the reload.
            if (((ScoreboardViewModel)BindingContext).GlobalLeaderboardInitialized == true)
                ((ScoreboardViewModel)BindingContext).Init();
        }


        protected override bool OnBackButtonPressed()
        {
            ((ScoreboardViewModel)BindingContext).GotPageCommand.Execute("FantasyMenuPage");
            // Returning true tells Xamarin.Forms the press is handled, so the default back
            // navigation is suppressed and only the command's navigation to FantasyMenuPage
            // happens.
            return true;
        }

        /// <summary>
        /// Each call builds a fresh grid and controls, so no views are shared between rows. The
        /// cell takes its BindingContext from the row item, and every label binds to a property of
        /// that item by name.
        /// </summary>
        private ViewCell LoadTeamScoreCell()
        {
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0)
            };
            // The star column gets whatever width the fixed columns leave, e.g. a 360-wide row
            // minus padding 10 and 43+45+45+75 leaves 142 for the team name.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 43 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 45 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 45 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 75 });
            // The Auto row sizes to the labels, and the 1-unit row holds the separator line.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = 1 });

            var rankLabel = new Label
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(rankLabel, 0);
            rankLabel.SetBinding(Label.TextProperty, nameof(TeamContestScoreForMobile.Rank));
            grid.Children.Add(rankLabel);

            var teamNameLabel = new Label
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(teamNameLabel, 1);
            teamNameLabel.SetBinding(Label.TextProperty, nameof(TeamContestScoreForMobile.TeamName));
            var teamTap = new TapGestureRecognizer();
            // The binding source is the page rather than the cell's own context, because the
            // cell's context is the row item, which has no such command.
            teamTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowLeaderboardTeamDetailsCommand", source: CALMEDORScoreboardPage));
            // The path "." passes the whole row item as the command parameter.
            teamTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            teamNameLabel.GestureRecognizers.Add(teamTap);
            grid.Children.Add(teamNameLabel);

            var weekPointsLabel = new Label
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(weekPointsLabel, 2);
            weekPointsLabel.SetBinding(Label.TextProperty, nameof(TeamContestScoreForMobile.WeekPoints));
            grid.Children.Add(weekPointsLabel);

            var minutesRemainingLabel = new Label
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(minutesRemainingLabel, 3);
            minutesRemainingLabel.SetBinding(Label.TextProperty, nameof(TeamContestScoreForMobile.TeamMinutesRemaining));
            grid.Children.Add(minutesRemainingLabel);

            var contestScoreLabel = new Label
            {
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(contestScoreLabel, 4);
            contestScoreLabel.SetBinding(Label.TextProperty, nameof(TeamContestScoreForMobile.ContestScore));
            grid.Children.Add(contestScoreLabel);

            object separatorStyle;
            // The style is looked up in the page's resources first and then in the application's;
            // if neither has it, separatorStyle stays null and the "as Style" cast leaves Style
            // null.
            if (!Resources.TryGetValue("LightDarkGray6BoxView", out separatorStyle))
                Application.Current.Resources.TryGetValue("LightDarkGray6BoxView", out separatorStyle);
            var separator = new BoxView
            {
                HeightRequest = 1,
                Style = separatorStyle as Style
            };
            // Only the row is set, so the separator stays in the default column 0.
            Grid.SetRow(separator, 1);
            grid.Children.Add(separator);

            return new ViewCell { View = grid };
        }
    }
}
