/*
 * Builds the scoreboard layout in code, with league and week navigation, action buttons, a busy
 * spinner and a matchup header, each bound to view-model paths.
 */
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    public partial class ScoreboardPage : ContentPage
    {
        private ContentPage CALMEDORScoreboardPage;
        private ActivityIndicator ActivityIndicator;

        private void InitializeComponent()
        {
            CALMEDORScoreboardPage = this;

            // League navigation
            var previousLeagueButton = new Button { Text = "<" };
            previousLeagueButton.SetBinding(Button.CommandProperty, nameof(ScoreboardViewModel.ShowPreviousLeagueCommand));

            var leagueSelector = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.CenterAndExpand };
            leagueSelector.GestureRecognizers.Add(CreateTap(nameof(ScoreboardViewModel.ShowLeaguesModalCommand)));

            var leagueLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
            leagueLabel.SetBinding(Label.TextProperty, "ViewingLeague.NavLeagueTeamDescription");
            leagueLabel.GestureRecognizers.Add(CreateTap(nameof(ScoreboardViewModel.ShowLeaguesModalCommand)));

            var leagueDropDown = new Label { Text = "▼", VerticalTextAlignment = TextAlignment.Center };
            leagueDropDown.GestureRecognizers.Add(CreateTap(nameof(ScoreboardViewModel.ShowLeaguesModalCommand)));

            leagueSelector.Children.Add(leagueLabel);
            leagueSelector.Children.Add(leagueDropDown);

            var nextLeagueButton = new Button { Text = ">" };
            nextLeagueButton.SetBinding(Button.CommandProperty, nameof(ScoreboardViewModel.ShowNextLeagueCommand));

            var leagueBar = new StackLayout { Orientation = StackOrientation.Horizontal };
            leagueBar.Children.Add(previousLeagueButton);
            leagueBar.Children.Add(leagueSelector);
            leagueBar.Children.Add(nextLeagueButton);

            // League actions
            var rosterButton = new Button { Text = "Roster" };
            rosterButton.SetBinding(Button.CommandProperty, nameof(ScoreboardViewModel.ShowRosterCommand));

            var chatButton = new Button { Text = "Chat" };
            chatButton.SetBinding(Button.CommandProperty, nameof(ScoreboardViewModel.ShowLeagueChatCommand));

            var unreadChatAlert = new Frame
            {
                BackgroundColor = Color.Red,
                CornerRadius = 6,
                Padding = 0,
                HeightRequest = 12,
                WidthRequest = 12,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                HasShadow = false
            };
            unreadChatAlert.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardViewModel.ShowUnreadChatMessagesAlert));
            unreadChatAlert.GestureRecognizers.Add(CreateTap(nameof(ScoreboardViewModel.ShowLeagueChatCommand)));

            var chatGrid = new Grid();
            chatGrid.Children.Add(chatButton);
            chatGrid.Children.Add(unreadChatAlert);

            var leagueButton = new Button { Text = "League" };
            leagueButton.SetBinding(Button.CommandProperty, nameof(ScoreboardViewModel.ShowLeagueCommand));

            var actionBar = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center };
            actionBar.Children.Add(rosterButton);
            actionBar.Children.Add(chatGrid);
            actionBar.Children.Add(leagueButton);

            // Busy indicator
            ActivityIndicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center };
            ActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(ScoreboardViewModel.IsBusy));
            ActivityIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardViewModel.IsBusy));

            // Week selector
            var previousWeekButton = new Button { Text = "<" };
            previousWeekButton.SetBinding(Button.CommandProperty, nameof(ScoreboardViewModel.ShowPreviousWeekCommand));

            var weekLabel = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalTextAlignment = TextAlignment.Center };
            weekLabel.SetBinding(Label.TextProperty, nameof(ScoreboardViewModel.ViewingWeek));

            var nextWeekButton = new Button { Text = ">" };
            nextWeekButton.SetBinding(Button.CommandProperty, nameof(ScoreboardViewModel.ShowNextWeekCommand));

            var weekSelector = new StackLayout { Orientation = StackOrientation.Horizontal };
            weekSelector.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardViewModel.ShowWeekSelector));
            weekSelector.Children.Add(previousWeekButton);
            weekSelector.Children.Add(weekLabel);
            weekSelector.Children.Add(nextWeekButton);

            var weekSeparator = new BoxView { HeightRequest = 1, Color = Color.LightGray };
            weekSeparator.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardViewModel.ShowWeekSelector));

            // Matchup header
            var matchupHeader = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            matchupHeader.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardViewModel.ShowMatchupHeader));

            var homeLogo = new Image { HeightRequest = 40, WidthRequest = 40 };
            homeLogo.SetBinding(Image.SourceProperty, "MatchupScoreboardVMInstance.HomeTeamLogoImageUrl");

            var homeChamp = new Label { Text = "♛" };
            homeChamp.SetBinding(VisualElement.IsVisibleProperty, "MatchupScoreboardVMInstance.HomeTeamIsEmpireReigningChamp");

            var homeName = new Label();
            homeName.SetBinding(Label.TextProperty, "MatchupScoreboardVMInstance.HomeTeamName");

            var homeProjected = new Label();
            homeProjected.SetBinding(Label.TextProperty, "MatchupScoreboardVMInstance.HomeTeamProjectedFantasyPoints");

            var homePoints = new Label();
            homePoints.SetBinding(Label.TextProperty, "MatchupScoreboardVMInstance.HomeTeamFantasyPoints");

            var homeTeam = new StackLayout();
            homeTeam.Children.Add(homeChamp);
            homeTeam.Children.Add(homeName);
            homeTeam.Children.Add(homeProjected);
            homeTeam.Children.Add(homePoints);

            var awayChamp = new Label { Text = "♛", HorizontalOptions = LayoutOptions.End };
            awayChamp.SetBinding(VisualElement.IsVisibleProperty, "MatchupScoreboardVMInstance.AwayTeamIsEmpireReigningChamp");

            var awayName = new Label { HorizontalOptions = LayoutOptions.End };
            awayName.SetBinding(Label.TextProperty, "MatchupScoreboardVMInstance.AwayTeamName");

            var awayProjected = new Label { HorizontalOptions = LayoutOptions.End };
            awayProjected.SetBinding(Label.TextProperty, "MatchupScoreboardVMInstance.AwayTeamProjectedFantasyPoints");

            var awayPoints = new Label { HorizontalOptions = LayoutOptions.End };
            awayPoints.SetBinding(Label.TextProperty, "MatchupScoreboardVMInstance.AwayTeamFantasyPoints");

            var awayTeam = new StackLayout();
            awayTeam.Children.Add(awayChamp);
            awayTeam.Children.Add(awayName);
            awayTeam.Children.Add(awayProjected);
            awayTeam.Children.Add(awayPoints);

            var awayLogo = new Image { HeightRequest = 40, WidthRequest = 40 };
            awayLogo.SetBinding(Image.SourceProperty, "MatchupScoreboardVMInstance.AwayTeamLogoImageUrl");

            matchupHeader.Children.Add(homeLogo, 0, 0);
            matchupHeader.Children.Add(homeTeam, 1, 0);
            matchupHeader.Children.Add(awayTeam, 2, 0);
            matchupHeader.Children.Add(awayLogo, 3, 0);

            var matchupSeparator = new BoxView { HeightRequest = 1, Color = Color.LightGray };
            matchupSeparator.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardViewModel.ShowMatchupHeader));

            // Team header
            var teamHeader = new StackLayout();
            teamHeader.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardViewModel.ShowTeamHeader));

            var root = new StackLayout();
            root.Children.Add(leagueBar);
            root.Children.Add(actionBar);
            root.Children.Add(ActivityIndicator);
            root.Children.Add(weekSelector);
            root.Children.Add(weekSeparator);
            root.Children.Add(matchupHeader);
            root.Children.Add(matchupSeparator);
            root.Children.Add(teamHeader);

            Content = root;
        }

        private static TapGestureRecognizer CreateTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            // No source is given, so the command path resolves against whatever binding context
            // the recognizer inherits from its view.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }
    }
}
