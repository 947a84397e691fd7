/*
 * Builds the playoffs page in code: a header, a tab row, a week switcher and two bound team lists
 * inside a scroll view.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PlayoffsVP6T3WPage : ContentPage
{
    /// <summary>
    /// Reads only application-level resources, so styles and colors must be defined there.
    /// </summary>
    private static object StaticResource(string key) => Application.Current!.Resources[key];

    private PlayoffsVP6T3WPage CALMEDORPlayoffsVP6T3WPage;

    private void InitializeComponent()
    {
        CALMEDORPlayoffsVP6T3WPage = this;

        Shell.SetTabBarIsVisible(this, true);
        Shell.SetNavBarIsVisible(this, false);
        Title = "PlayoffsVP6T3WPage";

        var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("AppearingCommand"));
        appearingBehavior.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: this));
        Behaviors.Add(appearingBehavior);

        var rootGrid = new Grid
        {
            RowSpacing = 0,
            ColumnSpacing = 0,
            Padding = new Thickness(5, 0, 5, 0),
            Style = (Style)StaticResource("PageBackground"),
            RowDefinitions =
            {
                new RowDefinition { Height = new GridLength(46) },
                new RowDefinition { Height = new GridLength(40) },
                new RowDefinition { Height = GridLength.Star },
            },
        };

        var headerBackground = new Border { Margin = new Thickness(-5, 0, -10, 0) };
        Grid.SetRow(headerBackground, 0);
        var headerBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
        headerBrush.GradientStops.Add(new GradientStop { Color = (Color)StaticResource("Blue3"), Offset = 0.1f });
        headerBrush.GradientStops.Add(new GradientStop { Color = (Color)StaticResource("Blue4"), Offset = 1f });
        headerBackground.Background = headerBrush;
        rootGrid.Children.Add(headerBackground);

        var headerGrid = new Grid
        {
            RowSpacing = 0,
            Padding = new Thickness(0, 8, 0, 8),
            RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(40) },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = new GridLength(40) },
            },
        };
        Grid.SetRow(headerGrid, 0);

        var backButton = new ImageButton
        {
            Source = ImageSource.FromFile("arrow_left_white.png"),
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
        };
        Grid.SetColumn(backButton, 0);
        backButton.SetBinding(ImageButton.CommandProperty, new Binding("BackCommand"));
        headerGrid.Children.Add(backButton);

        var titleLabel = new Label
        {
            Text = "Playoffs",
            Style = (Style)StaticResource("PageTitle"),
        };
        Grid.SetColumn(titleLabel, 1);
        headerGrid.Children.Add(titleLabel);
        rootGrid.Children.Add(headerGrid);

        var menuGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Star },
            },
            RowDefinitions =
            {
                new RowDefinition { Height = new GridLength(24) },
                new RowDefinition { Height = new GridLength(3) },
            },
        };
        Grid.SetRow(menuGrid, 1);
        Grid.SetColumn(menuGrid, 0);

        var rosterLabel = new Label
        {
            Text = "Roster",
            Style = (Style)StaticResource("LeagueMenuInactive"),
        };
        Grid.SetColumn(rosterLabel, 0);
        Grid.SetRow(rosterLabel, 0);
        var rosterTap = new TapGestureRecognizer();
        rosterTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowRosterCommand"));
        rosterLabel.GestureRecognizers.Add(rosterTap);
        menuGrid.Children.Add(rosterLabel);

        var scoresLabel = new Label
        {
            Text = "Scores",
            Style = (Style)StaticResource("LeagueMenuInactive"),
        };
        Grid.SetColumn(scoresLabel, 1);
        Grid.SetRow(scoresLabel, 0);
        var scoresTap = new TapGestureRecognizer();
        scoresTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowLiveScoringCommand"));
        scoresLabel.GestureRecognizers.Add(scoresTap);
        menuGrid.Children.Add(scoresLabel);

        var leagueLabel = new Label
        {
            Text = "League",
            Style = (Style)StaticResource("LeagueMenuActive"),
        };
        Grid.SetColumn(leagueLabel, 2);
        Grid.SetRow(leagueLabel, 0);
        var leagueTap = new TapGestureRecognizer();
        leagueTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowLeagueCommand"));
        leagueLabel.GestureRecognizers.Add(leagueTap);
        menuGrid.Children.Add(leagueLabel);

        var rosterUnderline = new Border { Style = (Style)StaticResource("DraftRoomMenuButtonsUnderlineInactive") };
        Grid.SetColumn(rosterUnderline, 0);
        Grid.SetRow(rosterUnderline, 1);
        menuGrid.Children.Add(rosterUnderline);

        var scoresUnderline = new Border { Style = (Style)StaticResource("DraftRoomMenuButtonsUnderlineInactive") };
        Grid.SetColumn(scoresUnderline, 1);
        Grid.SetRow(scoresUnderline, 1);
        menuGrid.Children.Add(scoresUnderline);

        var leagueUnderline = new Border { Style = (Style)StaticResource("LeagueMenuUnderlineActive") };
        Grid.SetColumn(leagueUnderline, 2);
        Grid.SetRow(leagueUnderline, 1);
        menuGrid.Children.Add(leagueUnderline);
        rootGrid.Children.Add(menuGrid);

        var scrollView = new ScrollView
        {
            Margin = new Thickness(-5, 0, -5, 0),
            VerticalOptions = LayoutOptions.Start,
            BackgroundColor = Color.FromArgb("#011A3F"),
        };
        Grid.SetRow(scrollView, 2);
        Grid.SetColumn(scrollView, 0);

        var contentBorder = new Border
        {
            HorizontalOptions = LayoutOptions.Fill,
            Margin = new Thickness(0),
            Padding = new Thickness(0),
        };
        var contentBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
        contentBrush.GradientStops.Add(new GradientStop { Color = Color.FromArgb("#032A7C"), Offset = 0.1f });
        contentBrush.GradientStops.Add(new GradientStop { Color = Color.FromArgb("#011936"), Offset = 1f });
        contentBorder.Background = contentBrush;

        var contentStack = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Start,
            Spacing = 0,
            Padding = new Thickness(0),
        };

        var weekGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(0, 8, 0, 0),
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(30) },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = new GridLength(30) },
            },
            RowDefinitions =
            {
                new RowDefinition { Height = new GridLength(30) },
                new RowDefinition { Height = new GridLength(4) },
            },
        };

        var previousWeekButton = new ImageButton
        {
            Source = ImageSource.FromFile("arrow_left_white.png"),
            HorizontalOptions = LayoutOptions.Start,
            BackgroundColor = Colors.Transparent,
            VerticalOptions = LayoutOptions.Center,
        };
        Grid.SetColumn(previousWeekButton, 0);
        previousWeekButton.SetBinding(ImageButton.CommandProperty, new Binding("ShowPreviousWeekCommand"));
        weekGrid.Children.Add(previousWeekButton);

        var weekLabel = new Label
        {
            VerticalOptions = LayoutOptions.Center,
            FontSize = 16,
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Center,
        };
        Grid.SetColumn(weekLabel, 1);
        var weekText = new FormattedString();
        weekText.Spans.Add(new Span { Text = "Week ", TextColor = Colors.White });
        var weekNumberSpan = new Span { TextColor = Colors.White };
        weekNumberSpan.SetBinding(Span.TextProperty, new Binding("ViewingWeek"));
        weekText.Spans.Add(weekNumberSpan);
        weekLabel.FormattedText = weekText;
        weekGrid.Children.Add(weekLabel);

        var nextWeekButton = new ImageButton
        {
            Source = ImageSource.FromFile("arrow_right_white.png"),
            HorizontalOptions = LayoutOptions.End,
            BackgroundColor = Colors.Transparent,
            VerticalOptions = LayoutOptions.Center,
        };
        Grid.SetColumn(nextWeekButton, 2);
        nextWeekButton.SetBinding(ImageButton.CommandProperty, new Binding("ShowNextWeekCommand"));
        weekGrid.Children.Add(nextWeekButton);

        var weekUnderline = new Border
        {
            BackgroundColor = Color.FromArgb("#5D88DC"),
            Margin = new Thickness(-10, 3, -10, 0),
        };
        Grid.SetRow(weekUnderline, 1);
        Grid.SetColumnSpan(weekUnderline, 3);
        weekGrid.Children.Add(weekUnderline);
        contentStack.Children.Add(weekGrid);

        var sectionStack = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Start,
            Spacing = 0,
            Padding = new Thickness(10, 0, 10, 50),
            Margin = new Thickness(0, 10, 0, 0),
        };

        var leaderboardCard = new Border
        {
            Style = (Style)StaticResource("CardRounded"),
            Margin = new Thickness(0, 0, 0, 20),
        };

        var leaderboardStack = new StackLayout
        {
            Spacing = 0,
            HorizontalOptions = LayoutOptions.Fill,
        };

        var leaderboardHeaderGrid = new Grid
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Fill,
            RowSpacing = 0,
            ColumnSpacing = 0,
            Style = (Style)StaticResource("LightDarkGray6Grid"),
            Padding = new Thickness(0),
            Margin = new Thickness(-10, 0, -10, 0),
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = new GridLength(80) },
                new ColumnDefinition { Width = new GridLength(80) },
            },
            RowDefinitions =
            {
                new RowDefinition { Height = new GridLength(38) },
                new RowDefinition { Height = new GridLength(1) },
            },
        };

        var weekPointsHeader = new Label
        {
            Text = "Wk",
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalOptions = LayoutOptions.Center,
            FontSize = 14,
            Style = (Style)StaticResource("GrayLabel"),
            FontAttributes = FontAttributes.Bold,
        };
        Grid.SetRow(weekPointsHeader, 0);
        Grid.SetColumn(weekPointsHeader, 1);
        weekPointsHeader.SetBinding(VisualElement.IsVisibleProperty, new Binding(
            "ShowChampionshipLeaderboardWeekPointsColumn",
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(PlayoffsVP6T3WPageViewModel))));
        leaderboardHeaderGrid.Children.Add(weekPointsHeader);

        var totalHeader = new Label
        {
            Text = "Total",
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalOptions = LayoutOptions.Center,
            FontSize = 14,
            TextColor = (Color)StaticResource("Gray2"),
            FontAttributes = FontAttributes.Bold,
            Padding = new Thickness(0, 0, 20, 0),
        };
        Grid.SetRow(totalHeader, 0);
        Grid.SetColumn(totalHeader, 2);
        leaderboardHeaderGrid.Children.Add(totalHeader);

        var headerSeparator = new BoxView { Style = (Style)StaticResource("LightDarkGray6BoxView") };
        Grid.SetRow(headerSeparator, 1);
        Grid.SetColumnSpan(headerSeparator, 3);
        leaderboardHeaderGrid.Children.Add(headerSeparator);
        leaderboardStack.Children.Add(leaderboardHeaderGrid);

        var leaderboardLayout = new StackLayout
        {
            Spacing = 1,
            HorizontalOptions = LayoutOptions.Fill,
        };
        leaderboardLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ChampionshipLeaderboardTeams"));
        var leaderboardTemplate = new DataTemplate();
        leaderboardTemplate.LoadTemplate = new ChampionshipLeaderboardItemTemplate
        {
            parentValues = new object[] { leaderboardTemplate, leaderboardLayout, leaderboardStack, leaderboardCard, sectionStack, contentStack, contentBorder, scrollView, rootGrid, this },
            root = this,
        }.LoadDataTemplate;
        BindableLayout.SetItemTemplate(leaderboardLayout, leaderboardTemplate);
        leaderboardStack.Children.Add(leaderboardLayout);
        leaderboardCard.Content = leaderboardStack;
        sectionStack.Children.Add(leaderboardCard);

        var sectionSeparator = new BoxView
        {
            HeightRequest = 1,
            Style = (Style)StaticResource("LightDarkGray6BoxView"),
            Margin = new Thickness(-20, 20, -20, 30),
        };
        sectionStack.Children.Add(sectionSeparator);

        var autoQualifiedStack = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            Spacing = 1,
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(20, 0, 20, 0),
        };

        var autoQualifiedHeading = new Label
        {
            TextColor = Colors.White,
            FontSize = 16,
            TextDecorations = TextDecorations.Underline,
        };
        autoQualifiedHeading.SetBinding(Label.TextProperty, new Binding("AutoQualifiedOrEliminatedTeamsHeadingLabel"));
        autoQualifiedStack.Children.Add(autoQualifiedHeading);

        var autoQualifiedLayout = new StackLayout { HorizontalOptions = LayoutOptions.Fill };
        autoQualifiedLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("AutoQualifyingEliminatedTeams"));
        var autoQualifiedTemplate = new DataTemplate();
        autoQualifiedTemplate.LoadTemplate = new AutoQualifyingTeamItemTemplate
        {
            parentValues = new object[] { autoQualifiedTemplate, autoQualifiedLayout, autoQualifiedStack, sectionStack, contentStack, contentBorder, scrollView, rootGrid, this },
            root = this,
        }.LoadDataTemplate;
        BindableLayout.SetItemTemplate(autoQualifiedLayout, autoQualifiedTemplate);
        autoQualifiedStack.Children.Add(autoQualifiedLayout);
        sectionStack.Children.Add(autoQualifiedStack);

        contentStack.Children.Add(sectionStack);
        contentBorder.Content = contentStack;
        scrollView.Content = contentBorder;
        rootGrid.Children.Add(scrollView);

        Content = rootGrid;
    }
}
