/*
 * Builds the weekly challenge lineup page in code and binds its buttons, labels and list to
 * commands and properties resolved through the page's binding context. The constructor relies on
 * InitializeComponent to fill both fields before using them.
 */
using CommunityToolkit.Maui.Behaviors;
using FFImageLoading.Maui;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages
{
    public partial class WeeklyChallengeSetLineupPage : ContentPage
    {
        WeeklyChallengeSetLineupPage CALMEDORWeeklyChallengeSetLineupPage;
        ActivityIndicator ActivityIndicator;

        public WeeklyChallengeSetLineupPage()
        {
            // Must run first, because it assigns the two fields used below.
            InitializeComponent();
            this.Title = nameof(WeeklyChallengeSetLineupPage);
            CALMEDORWeeklyChallengeSetLineupPage.BindingContext = this;
            ActivityIndicator.IsVisible = false;
        }

        private static object FindStaticResource(string key)
        {
            // Yields null when no application resource has the key.
            return Application.Current.Resources.TryGetValue(key, out var value) ? value : null;
        }

        private void InitializeComponent()
        {
            Shell.SetTabBarIsVisible(this, true);
            Shell.SetNavBarIsVisible(this, false);
            Title = "WeeklyChallengeSetLineupPage";

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("AppearingCommand"));
            appearingBehavior.SetBinding(BindingContextProperty, new Binding("BindingContext", source: this));
            Behaviors.Add(appearingBehavior);

            var rootGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0),
                Style = (Style)FindStaticResource("PageBackground")
            };
            rootGrid.RowDefinitions.Add(new RowDefinition(new GridLength(56)));
            rootGrid.RowDefinitions.Add(new RowDefinition(new GridLength(40)));
            rootGrid.RowDefinitions.Add(new RowDefinition(new GridLength(1)));
            rootGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));

            // Header gradient
            var headerBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            headerBrush.GradientStops.Add(new GradientStop { Color = (Color)FindStaticResource("Blue3"), Offset = 0.1f });
            headerBrush.GradientStops.Add(new GradientStop { Color = (Color)FindStaticResource("Blue4"), Offset = 1f });
            var headerBackground = new Border
            {
                Margin = new Thickness(-5, 0, -10, 6),
                Background = headerBrush
            };
            Grid.SetRow(headerBackground, 0);
            Grid.SetRowSpan(headerBackground, 2);
            rootGrid.Children.Add(headerBackground);

            // League selector
            var leagueSelectorOuter = new Border
            {
                BackgroundColor = (Color)FindStaticResource("Blue6"),
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(5) },
                Padding = new Thickness(1),
                Margin = new Thickness(15, 10, 15, 10)
            };
            Grid.SetRow(leagueSelectorOuter, 0);

            var leagueSelectorInner = new Border
            {
                BackgroundColor = (Color)FindStaticResource("Blue4"),
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(5) },
                Padding = new Thickness(0)
            };

            var leagueSelectorGrid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0)
            };
            leagueSelectorGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));
            leagueSelectorGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(30)));
            leagueSelectorGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(1)));
            leagueSelectorGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            leagueSelectorGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(1)));
            leagueSelectorGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(30)));

            var previousLeagueButton = new ImageButton
            {
                Source = ImageSource.FromFile("arrow_left_white.png"),
                WidthRequest = 22,
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(previousLeagueButton, 0);
            Grid.SetColumn(previousLeagueButton, 0);
            previousLeagueButton.SetBinding(ImageButton.CommandProperty, new Binding("ShowPreviousLeagueCommand"));
            leagueSelectorGrid.Children.Add(previousLeagueButton);

            var leftDivider = new Border { BackgroundColor = (Color)FindStaticResource("Blue6") };
            Grid.SetRow(leftDivider, 0);
            Grid.SetColumn(leftDivider, 1);
            var leftDividerTap = new TapGestureRecognizer();
            leftDividerTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowLeaguesModalCommand"));
            leftDivider.GestureRecognizers.Add(leftDividerTap);
            leagueSelectorGrid.Children.Add(leftDivider);

            var leagueDescriptionLabel = new Label
            {
                TextColor = Colors.White,
                FontSize = 13,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 20, 0)
            };
            Grid.SetRow(leagueDescriptionLabel, 0);
            Grid.SetColumn(leagueDescriptionLabel, 2);
            leagueDescriptionLabel.SetBinding(Label.TextProperty, new Binding("ViewingLeague.NavLeagueTeamDescription"));
            var leagueDescriptionTap = new TapGestureRecognizer();
            leagueDescriptionTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowLeaguesModalCommand"));
            leagueDescriptionLabel.GestureRecognizers.Add(leagueDescriptionTap);
            leagueSelectorGrid.Children.Add(leagueDescriptionLabel);

            var leaguesModalButton = new ImageButton
            {
                Source = ImageSource.FromFile("arrow_down_white.png"),
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 7, 4, 7)
            };
            Grid.SetRow(leaguesModalButton, 0);
            Grid.SetColumn(leaguesModalButton, 2);
            leaguesModalButton.SetBinding(ImageButton.CommandProperty, new Binding("ShowLeaguesModalCommand"));
            leagueSelectorGrid.Children.Add(leaguesModalButton);

            var rightDivider = new Border { BackgroundColor = (Color)FindStaticResource("Blue6") };
            Grid.SetRow(rightDivider, 0);
            Grid.SetColumn(rightDivider, 3);
            leagueSelectorGrid.Children.Add(rightDivider);

            var nextLeagueButton = new ImageButton
            {
                Source = ImageSource.FromFile("arrow_right_white.png"),
                WidthRequest = 22,
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(nextLeagueButton, 0);
            Grid.SetColumn(nextLeagueButton, 4);
            nextLeagueButton.SetBinding(ImageButton.CommandProperty, new Binding("ShowNextLeagueCommand"));
            leagueSelectorGrid.Children.Add(nextLeagueButton);

            leagueSelectorInner.Content = leagueSelectorGrid;
            leagueSelectorOuter.Content = leagueSelectorInner;
            rootGrid.Children.Add(leagueSelectorOuter);

            // League menu
            var leagueMenuGrid = new Grid();
            Grid.SetRow(leagueMenuGrid, 1);
            Grid.SetColumn(leagueMenuGrid, 0);
            leagueMenuGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            leagueMenuGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            leagueMenuGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            leagueMenuGrid.RowDefinitions.Add(new RowDefinition(new GridLength(24)));
            leagueMenuGrid.RowDefinitions.Add(new RowDefinition(new GridLength(3)));

            var rosterMenuLabel = new Label
            {
                Text = "Roster",
                Style = (Style)FindStaticResource("LeagueMenuActive")
            };
            Grid.SetColumn(rosterMenuLabel, 0);
            Grid.SetRow(rosterMenuLabel, 0);
            leagueMenuGrid.Children.Add(rosterMenuLabel);

            var scoresMenuLabel = new Label
            {
                Text = "Scores",
                Style = (Style)FindStaticResource("LeagueMenuInactive")
            };
            Grid.SetColumn(scoresMenuLabel, 1);
            Grid.SetRow(scoresMenuLabel, 0);
            var scoresMenuTap = new TapGestureRecognizer();
            scoresMenuTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowLiveScoringCommand"));
            scoresMenuLabel.GestureRecognizers.Add(scoresMenuTap);
            leagueMenuGrid.Children.Add(scoresMenuLabel);

            var leagueMenuLabel = new Label
            {
                Text = "League",
                Style = (Style)FindStaticResource("LeagueMenuInactive")
            };
            Grid.SetColumn(leagueMenuLabel, 2);
            Grid.SetRow(leagueMenuLabel, 0);
            var leagueMenuTap = new TapGestureRecognizer();
            leagueMenuTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowLeagueCommand"));
            leagueMenuLabel.GestureRecognizers.Add(leagueMenuTap);
            leagueMenuGrid.Children.Add(leagueMenuLabel);

            var rosterUnderline = new Border { Style = (Style)FindStaticResource("LeagueMenuUnderlineActive") };
            Grid.SetColumn(rosterUnderline, 0);
            Grid.SetRow(rosterUnderline, 1);
            leagueMenuGrid.Children.Add(rosterUnderline);

            var scoresUnderline = new Border { Style = (Style)FindStaticResource("DraftRoomMenuButtonsUnderlineInactive") };
            Grid.SetColumn(scoresUnderline, 1);
            Grid.SetRow(scoresUnderline, 1);
            leagueMenuGrid.Children.Add(scoresUnderline);

            var leagueUnderline = new Border { Style = (Style)FindStaticResource("DraftRoomMenuButtonsUnderlineInactive") };
            Grid.SetColumn(leagueUnderline, 2);
            Grid.SetRow(leagueUnderline, 1);
            leagueMenuGrid.Children.Add(leagueUnderline);

            rootGrid.Children.Add(leagueMenuGrid);

            var separator = new Border
            {
                BackgroundColor = (Color)FindStaticResource("Blue1"),
                Margin = new Thickness(-8, -6, -8, 6)
            };
            Grid.SetRow(separator, 2);
            Grid.SetColumn(separator, 0);
            rootGrid.Children.Add(separator);

            // Content
            var contentScrollView = new ScrollView
            {
                Padding = new Thickness(0),
                Margin = new Thickness(-5, -7, -5, 0)
            };
            Grid.SetRow(contentScrollView, 3);
            Grid.SetColumn(contentScrollView, 0);

            var contentGrid = new Grid { Padding = new Thickness(0) };
            contentGrid.RowDefinitions.Add(new RowDefinition(new GridLength(60)));
            contentGrid.RowDefinitions.Add(new RowDefinition(new GridLength(1)));
            contentGrid.RowDefinitions.Add(new RowDefinition(new GridLength(75)));
            contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));

            // Team header
            var teamBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            teamBrush.GradientStops.Add(new GradientStop { Color = Color.FromArgb("#032A7C"), Offset = 0.1f });
            teamBrush.GradientStops.Add(new GradientStop { Color = Color.FromArgb("#011936"), Offset = 1f });
            var teamGrid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(0, 3, 0, 0),
                Background = teamBrush
            };
            Grid.SetRow(teamGrid, 0);
            Grid.SetColumn(teamGrid, 0);
            teamGrid.RowDefinitions.Add(new RowDefinition(new GridLength(41)));
            teamGrid.RowDefinitions.Add(new RowDefinition(new GridLength(19)));
            teamGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(48)));
            teamGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

            var teamImageFrame = new Border
            {
                Style = (Style)FindStaticResource("RosterTeamImageFrame"),
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(19) },
                Margin = new Thickness(10, 11, 0, 11)
            };
            Grid.SetColumn(teamImageFrame, 0);
            Grid.SetRowSpan(teamImageFrame, 2);

            var teamImage = new CachedImage
            {
                Style = (Style)FindStaticResource("RosterTeamImage"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
            };
            teamImage.SetBinding(CachedImage.SourceProperty, new Binding("ViewingLeagueTeamDetails.TeamLogoImageUrl"));
            teamImageFrame.Content = teamImage;
            teamGrid.Children.Add(teamImageFrame);

            var teamNameLabel = new Label { Style = (Style)FindStaticResource("RosterTeamName") };
            Grid.SetRow(teamNameLabel, 0);
            Grid.SetColumn(teamNameLabel, 1);
            teamNameLabel.SetBinding(Label.TextProperty, new Binding("ViewingLeagueTeamDetails.TeamName"));
            teamGrid.Children.Add(teamNameLabel);

            var ownerNameLabel = new Label
            {
                Margin = new Thickness(5, -10, 0, 0),
                TextColor = (Color)FindStaticResource("Gray6")
            };
            Grid.SetRow(ownerNameLabel, 1);
            Grid.SetColumn(ownerNameLabel, 1);
            ownerNameLabel.SetBinding(Label.TextProperty, new Binding("ViewingLeagueTeamDetails.OwnerDisplayName"));
            teamGrid.Children.Add(ownerNameLabel);

            contentGrid.Children.Add(teamGrid);

            var teamSeparator = new BoxView
            {
                BackgroundColor = Color.FromArgb("#5D88DC"),
                Margin = new Thickness(-20, 0, -10, 0)
            };
            Grid.SetRow(teamSeparator, 1);
            contentGrid.Children.Add(teamSeparator);

            // Import / export
            var lineupActionsCard = new Border
            {
                Style = (Style)FindStaticResource("CardRounded"),
                Margin = new Thickness(0, 15, 0, 0)
            };
            Grid.SetRow(lineupActionsCard, 2);
            Grid.SetColumn(lineupActionsCard, 0);

            var lineupActionsGrid = new Grid
            {
                Padding = new Thickness(0, 3, 0, 3),
                RowSpacing = 8,
                ColumnSpacing = 8
            };
            lineupActionsGrid.RowDefinitions.Add(new RowDefinition(new GridLength(38)));
            lineupActionsGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            lineupActionsGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

            var importFrame = new Border
            {
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(4) },
                Style = (Style)FindStaticResource("LightDarkGrayFrame"),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(importFrame, 0);
            Grid.SetColumn(importFrame, 0);
            var importLabel = new Label
            {
                BackgroundColor = (Color)FindStaticResource("Blue2"),
                Text = "IMPORT LINEUP",
                TextColor = Colors.White,
                FontSize = 15,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Padding = new Thickness(0, 5, 0, 5)
            };
            var importTap = new TapGestureRecognizer();
            importTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ImportLineupCommand"));
            importLabel.GestureRecognizers.Add(importTap);
            importFrame.Content = importLabel;
            lineupActionsGrid.Children.Add(importFrame);

            var exportFrame = new Border
            {
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(4) },
                Style = (Style)FindStaticResource("LightDarkGrayFrame"),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(exportFrame, 0);
            Grid.SetColumn(exportFrame, 1);
            var exportLabel = new Label
            {
                BackgroundColor = (Color)FindStaticResource("Green3"),
                Text = "EXPORT LINEUP",
                TextColor = Colors.White,
                FontSize = 15,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Padding = new Thickness(0, 5, 0, 5)
            };
            var exportTap = new TapGestureRecognizer();
            exportTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExportLineupCommand"));
            exportLabel.GestureRecognizers.Add(exportTap);
            exportFrame.Content = exportLabel;
            lineupActionsGrid.Children.Add(exportFrame);

            lineupActionsCard.Content = lineupActionsGrid;
            contentGrid.Children.Add(lineupActionsCard);

            // Lineup
            var lineupFrame = new Border
            {
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(10) },
                Style = (Style)FindStaticResource("LightDarkFrame"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(5),
                Padding = new Thickness(5, 6, 5, 0)
            };
            Grid.SetRow(lineupFrame, 3);
            Grid.SetColumn(lineupFrame, 0);

            var lineupStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };

            var activityIndicator = new ActivityIndicator
            {
                Color = (Color)FindStaticResource("Gray10"),
                Margin = new Thickness(0, 20, 0, 0)
            };
            Grid.SetRow(activityIndicator, 2);
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy", BindingMode.TwoWay));
            activityIndicator.SetBinding(IsVisibleProperty, new Binding("IsBusy", BindingMode.TwoWay));
            lineupStack.Children.Add(activityIndicator);

            var lineupCollectionView = new CollectionView
            {
                SelectionMode = SelectionMode.None
            };
            lineupCollectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Lineup", BindingMode.TwoWay));

            var lineupHeader = new StackLayout();
            var lineupHeaderGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                RowSpacing = 1,
                Margin = new Thickness(0)
            };
            lineupHeaderGrid.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
            lineupHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(51)));
            lineupHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(47)));
            lineupHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            lineupHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(46)));
            lineupHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(36)));

            var rosterHeaderLabel = new Label
            {
                Text = "ROSTER",
                Style = (Style)FindStaticResource("TableHeader"),
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(rosterHeaderLabel, 0);
            Grid.SetColumnSpan(rosterHeaderLabel, 3);
            lineupHeaderGrid.Children.Add(rosterHeaderLabel);

            var projectionHeaderLabel = new Label
            {
                Text = "PROJ",
                Style = (Style)FindStaticResource("TableHeader")
            };
            Grid.SetRow(projectionHeaderLabel, 0);
            Grid.SetColumn(projectionHeaderLabel, 3);
            lineupHeaderGrid.Children.Add(projectionHeaderLabel);

            lineupHeader.Children.Add(lineupHeaderGrid);
            lineupHeader.Children.Add(new Border { Style = (Style)FindStaticResource("TableRowSeparatorDark") });
            lineupCollectionView.Header = lineupHeader;

            lineupCollectionView.ItemTemplate = CreateLineupSlotTemplate();

            lineupStack.Children.Add(lineupCollectionView);
            lineupFrame.Content = lineupStack;
            contentGrid.Children.Add(lineupFrame);

            contentScrollView.Content = contentGrid;
            rootGrid.Children.Add(contentScrollView);

            CALMEDORWeeklyChallengeSetLineupPage = this;
            ActivityIndicator = activityIndicator;

            Content = rootGrid;
        }
    }
}
