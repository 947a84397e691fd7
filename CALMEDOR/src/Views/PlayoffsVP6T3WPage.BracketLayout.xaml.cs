/*
 * Builds the playoffs page in code, binding its header, menu, week navigation and two team lists
 * to a new view model.
 */
#nullable disable
using System;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
  public partial class PlayoffsVP6T3WPage : ContentPage
  {
    /// <summary>
    /// Each item template's loader gets its enclosing layouts, innermost first, ending with this
    /// page.
    /// </summary>
    private void InitializeComponent()
    {
      PlayoffsVP6T3WViewModel viewModel = new PlayoffsVP6T3WViewModel();

      CALMEDORPlayoffsVP6T3WPage = this;
      Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);
      Shell.SetNavBarIsVisible(this, false);
      BackgroundColor = (Color) Application.Current.Resources["Blue3"];
      Shell.SetTabBarIsVisible(this, true);
      BindingContext = viewModel;

      EventToCommandBehavior appearingBehavior = new EventToCommandBehavior();
      appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("PageAppearingCommand"));
      appearingBehavior.EventName = "Appearing";
      Behaviors.Add(appearingBehavior);
      Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0.0, 40.0, 0.0, 90.0) : new Thickness(0.0, 0.0, 0.0, 0.0);

      RelativeLayout relativeLayout = new RelativeLayout();
      relativeLayout.Style = (Style) Application.Current.Resources["DraftRoomOffClock"];

      Grid rootGrid = new Grid();
      rootGrid.RowSpacing = 0.0;
      rootGrid.ColumnSpacing = 0.0;
      rootGrid.Padding = new Thickness(5.0, 0.0, 5.0, 0.0);
      RelativeLayout.SetWidthConstraint(rootGrid, Constraint.RelativeToParent(parent => parent.Width * 1.0 + 0.0));
      RelativeLayout.SetHeightConstraint(rootGrid, Constraint.RelativeToParent(parent => parent.Height * 1.0 + 0.0));
      rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(46.0) });
      rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40.0) });
      rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

      // Header background
      Frame headerBackground = new Frame();
      Grid.SetRow(headerBackground, 0);
      headerBackground.Margin = new Thickness(-5.0, 0.0, -10.0, 0.0);
      LinearGradientBrush headerBrush = new LinearGradientBrush();
      headerBrush.EndPoint = new Point(0.0, 1.0);
      headerBrush.GradientStops.Add(new GradientStop { Color = (Color) Application.Current.Resources["Blue3"], Offset = 0.1f });
      headerBrush.GradientStops.Add(new GradientStop { Color = (Color) Application.Current.Resources["Blue4"], Offset = 1f });
      headerBackground.Background = headerBrush;
      rootGrid.Children.Add(headerBackground);

      // Title bar
      Grid titleGrid = new Grid();
      titleGrid.RowSpacing = 0.0;
      titleGrid.Padding = new Thickness(0.0, 8.0, 0.0, 8.0);
      Grid.SetRow(titleGrid, 0);
      titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
      titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40.0) });
      titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
      titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40.0) });

      ImageButton backButton = new ImageButton();
      Grid.SetColumn(backButton, 0);
      backButton.SetBinding(ImageButton.CommandProperty, new Binding("BackCommand"));
      backButton.Source = "arrow_left_white.png";
      backButton.BackgroundColor = Color.Transparent;
      backButton.HorizontalOptions = LayoutOptions.Start;
      backButton.VerticalOptions = LayoutOptions.Center;
      titleGrid.Children.Add(backButton);

      Label titleLabel = new Label();
      Grid.SetColumn(titleLabel, 1);
      titleLabel.Text = "Playoffs";
      titleLabel.TextColor = Color.White;
      titleLabel.FontSize = 16.0;
      titleLabel.HorizontalTextAlignment = TextAlignment.Center;
      titleLabel.VerticalOptions = LayoutOptions.Center;
      titleGrid.Children.Add(titleLabel);
      rootGrid.Children.Add(titleGrid);

      // Menu
      Grid menuGrid = new Grid();
      Grid.SetRow(menuGrid, 1);
      Grid.SetColumn(menuGrid, 0);
      menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
      menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
      menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
      menuGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(24.0) });
      menuGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3.0) });

      Label rosterLabel = new Label();
      Grid.SetColumn(rosterLabel, 0);
      Grid.SetRow(rosterLabel, 0);
      rosterLabel.Text = "Roster";
      rosterLabel.Style = (Style) Application.Current.Resources["LeagueMenuInactive"];
      TapGestureRecognizer rosterTap = new TapGestureRecognizer();
      rosterTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowRosterCommand"));
      rosterLabel.GestureRecognizers.Add(rosterTap);
      menuGrid.Children.Add(rosterLabel);

      Label scoresLabel = new Label();
      Grid.SetColumn(scoresLabel, 1);
      Grid.SetRow(scoresLabel, 0);
      scoresLabel.Text = "Scores";
      scoresLabel.Style = (Style) Application.Current.Resources["LeagueMenuInactive"];
      TapGestureRecognizer scoresTap = new TapGestureRecognizer();
      scoresTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowLiveScoringCommand"));
      scoresLabel.GestureRecognizers.Add(scoresTap);
      menuGrid.Children.Add(scoresLabel);

      Label leagueLabel = new Label();
      Grid.SetColumn(leagueLabel, 2);
      Grid.SetRow(leagueLabel, 0);
      leagueLabel.Text = "League";
      leagueLabel.Style = (Style) Application.Current.Resources["LeagueMenuActive"];
      TapGestureRecognizer leagueTap = new TapGestureRecognizer();
      leagueTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowLeagueCommand"));
      leagueLabel.GestureRecognizers.Add(leagueTap);
      menuGrid.Children.Add(leagueLabel);

      Frame rosterUnderline = new Frame();
      Grid.SetColumn(rosterUnderline, 0);
      Grid.SetRow(rosterUnderline, 1);
      rosterUnderline.Style = (Style) Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
      menuGrid.Children.Add(rosterUnderline);

      Frame scoresUnderline = new Frame();
      Grid.SetColumn(scoresUnderline, 1);
      Grid.SetRow(scoresUnderline, 1);
      scoresUnderline.Style = (Style) Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
      menuGrid.Children.Add(scoresUnderline);

      Frame leagueUnderline = new Frame();
      Grid.SetColumn(leagueUnderline, 2);
      Grid.SetRow(leagueUnderline, 1);
      leagueUnderline.Style = (Style) Application.Current.Resources["LeagueMenuUnderlineActive"];
      menuGrid.Children.Add(leagueUnderline);
      rootGrid.Children.Add(menuGrid);

      // Content
      ScrollView scrollView = new ScrollView();
      Grid.SetRow(scrollView, 2);
      Grid.SetColumn(scrollView, 0);
      scrollView.Margin = new Thickness(-5.0, 0.0, -5.0, 0.0);
      scrollView.VerticalOptions = LayoutOptions.Start;
      scrollView.BackgroundColor = new Color(0.003921568859368563, 0.10196078568696976, 0.24705882370471954, 1.0);

      Frame scrollFrame = new Frame();
      scrollFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
      scrollFrame.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
      scrollFrame.Padding = new Thickness(0.0, 0.0, 0.0, 0.0);
      LinearGradientBrush contentBrush = new LinearGradientBrush();
      contentBrush.EndPoint = new Point(0.0, 1.0);
      contentBrush.GradientStops.Add(new GradientStop { Color = new Color(0.0117647061124444, 0.16470588743686676, 0.48627451062202454, 1.0), Offset = 0.1f });
      contentBrush.GradientStops.Add(new GradientStop { Color = new Color(0.003921568859368563, 0.09803921729326248, 0.21176470816135406, 1.0), Offset = 1f });
      scrollFrame.Background = contentBrush;

      StackLayout mainStack = new StackLayout();
      mainStack.Orientation = StackOrientation.Vertical;
      mainStack.HorizontalOptions = LayoutOptions.FillAndExpand;
      mainStack.VerticalOptions = LayoutOptions.Start;
      mainStack.Spacing = 0.0;
      mainStack.Padding = new Thickness(0.0, 0.0, 0.0, 0.0);

      // Week navigation
      Grid weekGrid = new Grid();
      weekGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
      weekGrid.Padding = new Thickness(0.0, 8.0, 0.0, 0.0);
      weekGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30.0) });
      weekGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
      weekGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30.0) });
      weekGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30.0) });
      weekGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4.0) });

      ImageButton previousWeekButton = new ImageButton();
      Grid.SetColumn(previousWeekButton, 0);
      previousWeekButton.SetBinding(ImageButton.CommandProperty, new Binding("ShowPreviousWeekCommand"));
      previousWeekButton.Source = "arrow_left_white.png";
      previousWeekButton.HorizontalOptions = LayoutOptions.Start;
      previousWeekButton.BackgroundColor = Color.Transparent;
      previousWeekButton.VerticalOptions = LayoutOptions.Center;
      weekGrid.Children.Add(previousWeekButton);

      Label weekLabel = new Label();
      Grid.SetColumn(weekLabel, 1);
      weekLabel.VerticalOptions = LayoutOptions.Center;
      weekLabel.FontSize = 16.0;
      weekLabel.TextColor = Color.White;
      weekLabel.HorizontalOptions = LayoutOptions.Center;
      FormattedString formattedText = new FormattedString();
      Span weekPrefixSpan = new Span();
      weekPrefixSpan.Text = "Week ";
      formattedText.Spans.Add(weekPrefixSpan);
      Span weekNumberSpan = new Span();
      weekNumberSpan.SetBinding(Span.TextProperty, new Binding("ViewingWeek"));
      formattedText.Spans.Add(weekNumberSpan);
      weekLabel.FormattedText = formattedText;
      weekGrid.Children.Add(weekLabel);

      ImageButton nextWeekButton = new ImageButton();
      Grid.SetColumn(nextWeekButton, 2);
      nextWeekButton.SetBinding(ImageButton.CommandProperty, new Binding("ShowNextWeekCommand"));
      nextWeekButton.Source = "arrow_right_white.png";
      nextWeekButton.HorizontalOptions = LayoutOptions.End;
      nextWeekButton.BackgroundColor = Color.Transparent;
      nextWeekButton.VerticalOptions = LayoutOptions.Center;
      weekGrid.Children.Add(nextWeekButton);

      Frame weekUnderline = new Frame();
      Grid.SetRow(weekUnderline, 1);
      Grid.SetColumnSpan(weekUnderline, 3);
      weekUnderline.BackgroundColor = new Color(0.364705890417099, 0.5333333611488342, 0.8627451062202454, 1.0);
      weekUnderline.Margin = new Thickness(-10.0, 3.0, -10.0, 0.0);
      weekGrid.Children.Add(weekUnderline);
      mainStack.Children.Add(weekGrid);

      StackLayout contentStack = new StackLayout();
      contentStack.Orientation = StackOrientation.Vertical;
      contentStack.HorizontalOptions = LayoutOptions.FillAndExpand;
      contentStack.VerticalOptions = LayoutOptions.Start;
      contentStack.Spacing = 0.0;
      contentStack.Padding = new Thickness(10.0, 0.0, 10.0, 50.0);
      contentStack.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);

      // Championship leaderboard
      Frame leaderboardCard = new Frame();
      leaderboardCard.Style = (Style) Application.Current.Resources["CardRounded"];
      leaderboardCard.Margin = new Thickness(0.0, 0.0, 0.0, 20.0);

      StackLayout leaderboardStack = new StackLayout();
      leaderboardStack.Spacing = 0.0;
      leaderboardStack.HorizontalOptions = LayoutOptions.FillAndExpand;

      Grid leaderboardHeader = new Grid();
      leaderboardHeader.VerticalOptions = LayoutOptions.Start;
      leaderboardHeader.HorizontalOptions = LayoutOptions.FillAndExpand;
      leaderboardHeader.RowSpacing = 0.0;
      leaderboardHeader.ColumnSpacing = 0.0;
      leaderboardHeader.Style = (Style) Application.Current.Resources["LightDarkGray6Grid"];
      leaderboardHeader.Padding = new Thickness(0.0, 0.0, 0.0, 0.0);
      leaderboardHeader.Margin = new Thickness(-10.0, 0.0, -10.0, 0.0);
      leaderboardHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
      leaderboardHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80.0) });
      leaderboardHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80.0) });
      leaderboardHeader.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38.0) });
      leaderboardHeader.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.0) });

      Label weekPointsHeader = new Label();
      Grid.SetRow(weekPointsHeader, 0);
      Grid.SetColumn(weekPointsHeader, 1);
      weekPointsHeader.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ShowChampionshipLeaderboardWeekPointsColumn", source: this));
      weekPointsHeader.Text = "Wk";
      weekPointsHeader.HorizontalTextAlignment = TextAlignment.Center;
      weekPointsHeader.VerticalOptions = LayoutOptions.Center;
      weekPointsHeader.FontSize = 14.0;
      weekPointsHeader.Style = (Style) Application.Current.Resources["GrayLabel"];
      weekPointsHeader.FontAttributes = FontAttributes.Bold;
      leaderboardHeader.Children.Add(weekPointsHeader);

      Label totalHeader = new Label();
      Grid.SetRow(totalHeader, 0);
      Grid.SetColumn(totalHeader, 2);
      totalHeader.Text = "Total";
      totalHeader.HorizontalTextAlignment = TextAlignment.Center;
      totalHeader.VerticalOptions = LayoutOptions.Center;
      totalHeader.FontSize = 14.0;
      totalHeader.TextColor = (Color) Application.Current.Resources["Gray2"];
      totalHeader.FontAttributes = FontAttributes.Bold;
      totalHeader.Padding = new Thickness(0.0, 0.0, 20.0, 0.0);
      leaderboardHeader.Children.Add(totalHeader);

      BoxView headerSeparator = new BoxView();
      Grid.SetRow(headerSeparator, 1);
      Grid.SetColumnSpan(headerSeparator, 3);
      headerSeparator.Style = (Style) Application.Current.Resources["LightDarkGray6BoxView"];
      leaderboardHeader.Children.Add(headerSeparator);
      leaderboardStack.Children.Add(leaderboardHeader);

      StackLayout leaderboardList = new StackLayout();
      leaderboardList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ChampionshipLeaderboardTeams"));
      leaderboardList.Spacing = 1.0;
      leaderboardList.HorizontalOptions = LayoutOptions.FillAndExpand;
      DataTemplate leaderboardTemplate = new DataTemplate();
      PlayoffsVP6T3WPage.LeaderboardRowTemplate leaderboardTemplateLoader = new PlayoffsVP6T3WPage.LeaderboardRowTemplate();
      leaderboardTemplateLoader.parentValues = new object[11]
      {
        leaderboardTemplate,
        leaderboardList,
        leaderboardStack,
        leaderboardCard,
        contentStack,
        mainStack,
        scrollFrame,
        scrollView,
        rootGrid,
        relativeLayout,
        this
      };
      leaderboardTemplateLoader.root = this;
      ((IDataTemplate) leaderboardTemplate).LoadTemplate = new Func<object>(leaderboardTemplateLoader.LoadDataTemplate);
      BindableLayout.SetItemTemplate(leaderboardList, leaderboardTemplate);
      leaderboardStack.Children.Add(leaderboardList);
      leaderboardCard.Content = leaderboardStack;
      contentStack.Children.Add(leaderboardCard);

      BoxView sectionSeparator = new BoxView();
      sectionSeparator.HeightRequest = 1.0;
      sectionSeparator.Style = (Style) Application.Current.Resources["LightDarkGray6BoxView"];
      sectionSeparator.Margin = new Thickness(-20.0, 20.0, -20.0, 30.0);
      contentStack.Children.Add(sectionSeparator);

      // Auto-qualified or eliminated teams
      StackLayout autoQualifyingStack = new StackLayout();
      autoQualifyingStack.Orientation = StackOrientation.Vertical;
      autoQualifyingStack.Spacing = 1.0;
      autoQualifyingStack.HorizontalOptions = LayoutOptions.FillAndExpand;
      autoQualifyingStack.Padding = new Thickness(20.0, 0.0, 20.0, 0.0);

      Label autoQualifyingHeading = new Label();
      autoQualifyingHeading.SetBinding(Label.TextProperty, new Binding("AutoQualifiedOrEliminatedTeamsHeadingLabel"));
      autoQualifyingHeading.TextColor = Color.White;
      autoQualifyingHeading.FontSize = 16.0;
      autoQualifyingHeading.TextDecorations = TextDecorations.Underline;
      autoQualifyingStack.Children.Add(autoQualifyingHeading);

      StackLayout autoQualifyingList = new StackLayout();
      autoQualifyingList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("AutoQualifyingEliminatedTeams"));
      autoQualifyingList.HorizontalOptions = LayoutOptions.FillAndExpand;
      DataTemplate autoQualifyingTemplate = new DataTemplate();
      PlayoffsVP6T3WPage.dr autoQualifyingTemplateLoader = new PlayoffsVP6T3WPage.dr();
      autoQualifyingTemplateLoader.parentValues = new object[10]
      {
        autoQualifyingTemplate,
        autoQualifyingList,
        autoQualifyingStack,
        contentStack,
        mainStack,
        scrollFrame,
        scrollView,
        rootGrid,
        relativeLayout,
        this
      };
      autoQualifyingTemplateLoader.root = this;
      ((IDataTemplate) autoQualifyingTemplate).LoadTemplate = new Func<object>(autoQualifyingTemplateLoader.LoadDataTemplate);
      BindableLayout.SetItemTemplate(autoQualifyingList, autoQualifyingTemplate);
      autoQualifyingStack.Children.Add(autoQualifyingList);
      contentStack.Children.Add(autoQualifyingStack);
      mainStack.Children.Add(contentStack);

      scrollFrame.Content = mainStack;
      scrollView.Content = scrollFrame;
      rootGrid.Children.Add(scrollView);
      relativeLayout.Children.Add(rootGrid);
      Content = relativeLayout;
    }
  }
}
