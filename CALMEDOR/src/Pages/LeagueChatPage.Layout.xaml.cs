/*
 * Builds the league chat page's view tree in code: a gradient header with a league selector, a tab
 * menu with Chat marked active, and a scrolling pair of swipeable channel lists, all bound by name
 * to commands and properties on the page's BindingContext.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Shapes;
using Mopups.Services;
using Syncfusion.Maui.ListView;
using Point = Microsoft.Maui.Graphics.Point;

namespace CALMEDOR.Pages;

public partial class LeagueChatPage : ContentPage
{
    LeagueChatPage CALMEDORLeagueChatPage;
    SfListView sflvLeagueChannel;
    DataTemplate LeagueChatChannelRightSwipeTemplate;
    SfListView sflvDMChannels;
    DataTemplate StartSwipeTemplate;

    public LeagueChatPage()
	{
       this.InitializeComponent();

        Shell.SetTabBarIsVisible(this, true);
        Shell.SetNavBarIsVisible(this, false);
        this.Title = nameof(LeagueChatPage);
    }

    /// <summary>
    /// Returns null when there is no current application or the key is missing from its resources;
    /// callers cast the result directly.
    /// </summary>
    private static object FindResource(string key)
    {
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
            return value;
        return null;
    }

    private void InitializeComponent()
    {
        CALMEDORLeagueChatPage = this;

        Shell.SetTabBarIsVisible(this, true);
        Shell.SetNavBarIsVisible(this, false);
        Title = "LeagueChatPage";

        var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
        appearingBehavior.SetBinding(BindingContextProperty, new Binding("BindingContext", source: this));
        Behaviors.Add(appearingBehavior);

        var disappearingBehavior = new EventToCommandBehavior { EventName = "Disappearing" };
        disappearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "DisappearingCommand");
        disappearingBehavior.SetBinding(BindingContextProperty, new Binding("BindingContext", source: this));
        Behaviors.Add(disappearingBehavior);

        var rootGrid = new Grid
        {
            Style = (Style)FindResource("PageBackground"),
            RowSpacing = 0,
            ColumnSpacing = 0,
            Padding = new Thickness(5, 0, 5, 0),
            HorizontalOptions = LayoutOptions.Fill,
            RowDefinitions =
            {
                new RowDefinition(new GridLength(56)),
                new RowDefinition(new GridLength(34)),
                new RowDefinition(GridLength.Star)
            }
        };

        var headerBackground = new Border
        {
            Margin = new Thickness(-5, 0, -10, 6),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(0) },
            Background = new LinearGradientBrush
            {
                EndPoint = new Point(0, 1),
                GradientStops =
                {
                    new GradientStop((Color)FindResource("Blue3"), 0.1f),
                    new GradientStop((Color)FindResource("Blue4"), 1f)
                }
            }
        };
        Grid.SetRow(headerBackground, 0);
        Grid.SetRowSpan(headerBackground, 2);
        rootGrid.Children.Add(headerBackground);

        var leagueSelectorGrid = new Grid
        {
            RowSpacing = 0,
            Padding = new Thickness(5, 0, 5, 0),
            RowDefinitions = { new RowDefinition(GridLength.Star) },
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(30)),
                new ColumnDefinition(new GridLength(1)),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(28)),
                new ColumnDefinition(new GridLength(1)),
                new ColumnDefinition(new GridLength(30))
            }
        };

        var previousLeagueButton = new ImageButton
        {
            Source = ImageSource.FromFile("arrow_left_white.png"),
            Margin = new Thickness(0, 2, 5, 2),
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Fill
        };
        previousLeagueButton.SetBinding(ImageButton.CommandProperty, "ShowPreviousLeagueCommand");
        Grid.SetRow(previousLeagueButton, 0);
        Grid.SetColumn(previousLeagueButton, 0);
        leagueSelectorGrid.Children.Add(previousLeagueButton);

        var leftDivider = new Border { BackgroundColor = (Color)FindResource("Blue6") };
        var leftDividerTap = new TapGestureRecognizer();
        leftDividerTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowLeaguesModalCommand");
        leftDivider.GestureRecognizers.Add(leftDividerTap);
        Grid.SetRow(leftDivider, 0);
        Grid.SetColumn(leftDivider, 1);
        leagueSelectorGrid.Children.Add(leftDivider);

        var leagueDescriptionLabel = new Label
        {
            TextColor = Colors.White,
            FontSize = 13,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(4, 0, 4, 0)
        };
        leagueDescriptionLabel.SetBinding(Label.TextProperty, "ViewingLeague.NavLeagueTeamDescription");
        var leagueDescriptionTap = new TapGestureRecognizer();
        leagueDescriptionTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowLeaguesModalCommand");
        leagueDescriptionLabel.GestureRecognizers.Add(leagueDescriptionTap);
        Grid.SetRow(leagueDescriptionLabel, 0);
        Grid.SetColumn(leagueDescriptionLabel, 2);
        leagueSelectorGrid.Children.Add(leagueDescriptionLabel);

        var leaguesModalButton = new ImageButton
        {
            Source = ImageSource.FromFile("arrow_down_white.png"),
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            Margin = new Thickness(0, 5, 3, 5)
        };
        leaguesModalButton.SetBinding(ImageButton.CommandProperty, "ShowLeaguesModalCommand");
        Grid.SetRow(leaguesModalButton, 0);
        Grid.SetColumn(leaguesModalButton, 3);
        leagueSelectorGrid.Children.Add(leaguesModalButton);

        var rightDivider = new Border { BackgroundColor = (Color)FindResource("Blue6") };
        Grid.SetRow(rightDivider, 0);
        Grid.SetColumn(rightDivider, 4);
        leagueSelectorGrid.Children.Add(rightDivider);

        var nextLeagueButton = new ImageButton
        {
            Source = ImageSource.FromFile("arrow_right_white.png"),
            Margin = new Thickness(5, 2, 0, 2),
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Fill
        };
        nextLeagueButton.SetBinding(ImageButton.CommandProperty, "ShowNextLeagueCommand");
        Grid.SetRow(nextLeagueButton, 0);
        Grid.SetColumn(nextLeagueButton, 5);
        leagueSelectorGrid.Children.Add(nextLeagueButton);

        var leagueSelectorInner = new Border
        {
            BackgroundColor = (Color)FindResource("Blue4"),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(5) },
            Padding = new Thickness(0),
            Content = leagueSelectorGrid
        };

        var leagueSelectorOuter = new Border
        {
            BackgroundColor = (Color)FindResource("Blue6"),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(5) },
            Padding = new Thickness(1),
            Margin = new Thickness(15, 10, 15, 10),
            Content = leagueSelectorInner
        };
        Grid.SetRow(leagueSelectorOuter, 0);
        rootGrid.Children.Add(leagueSelectorOuter);

        var leagueMenuGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            },
            RowDefinitions =
            {
                new RowDefinition(new GridLength(24)),
                new RowDefinition(new GridLength(3))
            }
        };
        Grid.SetRow(leagueMenuGrid, 1);

        var rosterLabel = new Label { Text = "Roster", Style = (Style)FindResource("LeagueMenuInactive") };
        var rosterTap = new TapGestureRecognizer();
        rosterTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowRosterCommand");
        rosterLabel.GestureRecognizers.Add(rosterTap);
        Grid.SetColumn(rosterLabel, 0);
        Grid.SetRow(rosterLabel, 0);
        leagueMenuGrid.Children.Add(rosterLabel);

        var scoresLabel = new Label { Text = "Scores", Style = (Style)FindResource("LeagueMenuInactive") };
        var scoresTap = new TapGestureRecognizer();
        scoresTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowLiveScoringCommand");
        scoresLabel.GestureRecognizers.Add(scoresTap);
        Grid.SetColumn(scoresLabel, 1);
        Grid.SetRow(scoresLabel, 0);
        leagueMenuGrid.Children.Add(scoresLabel);

        var chatLabel = new Label { Text = "Chat", Style = (Style)FindResource("LeagueMenuActive") };
        Grid.SetColumn(chatLabel, 2);
        Grid.SetRow(chatLabel, 0);
        leagueMenuGrid.Children.Add(chatLabel);

        var unreadChatImage = new Image
        {
            Source = ImageSource.FromFile("icon_notification2.png"),
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            Margin = new Thickness(50, 0, 0, 2),
            WidthRequest = 10,
            HeightRequest = 10
        };
        unreadChatImage.SetBinding(IsVisibleProperty, "ShowUnreadChatMessagesAlert");
        Grid.SetColumn(unreadChatImage, 2);
        leagueMenuGrid.Children.Add(unreadChatImage);

        var leagueLabel = new Label { Text = "League", Style = (Style)FindResource("LeagueMenuInactive") };
        var leagueTap = new TapGestureRecognizer();
        leagueTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowLeagueCommand");
        leagueLabel.GestureRecognizers.Add(leagueTap);
        Grid.SetColumn(leagueLabel, 3);
        Grid.SetRow(leagueLabel, 0);
        leagueMenuGrid.Children.Add(leagueLabel);

        var rosterUnderline = new Border { Style = (Style)FindResource("DraftRoomMenuButtonsUnderlineInactive") };
        Grid.SetColumn(rosterUnderline, 0);
        Grid.SetRow(rosterUnderline, 1);
        leagueMenuGrid.Children.Add(rosterUnderline);

        var scoresUnderline = new Border { Style = (Style)FindResource("DraftRoomMenuButtonsUnderlineInactive") };
        Grid.SetColumn(scoresUnderline, 1);
        Grid.SetRow(scoresUnderline, 1);
        leagueMenuGrid.Children.Add(scoresUnderline);

        var chatUnderline = new Border { Style = (Style)FindResource("LeagueMenuUnderlineActive") };
        Grid.SetColumn(chatUnderline, 2);
        Grid.SetRow(chatUnderline, 1);
        leagueMenuGrid.Children.Add(chatUnderline);

        var leagueUnderline = new Border { Style = (Style)FindResource("DraftRoomMenuButtonsUnderlineInactive") };
        Grid.SetColumn(leagueUnderline, 3);
        Grid.SetRow(leagueUnderline, 1);
        leagueMenuGrid.Children.Add(leagueUnderline);

        rootGrid.Children.Add(leagueMenuGrid);

        var channelsScrollView = new ScrollView
        {
            Padding = new Thickness(0),
            Margin = new Thickness(-5, 0, -5, 0),
            VerticalOptions = LayoutOptions.Fill
        };
        channelsScrollView.SetAppTheme(BackgroundColorProperty, FindResource("SystemGray6Light"), FindResource("SystemGray6Dark"));
        Grid.SetRow(channelsScrollView, 2);

        var channelsStack = new VerticalStackLayout
        {
            Padding = new Thickness(0),
            Spacing = 0,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };
        channelsStack.SetAppTheme(BackgroundColorProperty, FindResource("SystemGray6Light"), FindResource("SystemGray6Dark"));

        var leagueChannelHeader = new Label
        {
            Text = "LEAGUE CHANNEL",
            Margin = new Thickness(10, 15, 0, 5),
            Style = (Style)FindResource("Gray0Label"),
            FontAttributes = FontAttributes.Bold,
            FontSize = 12,
            VerticalTextAlignment = TextAlignment.Center
        };
        channelsStack.Children.Add(leagueChannelHeader);

        sflvLeagueChannel = new SfListView
        {
            AllowSwiping = true,
            SwipeOffset = 50,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Start,
            Margin = new Thickness(-5, 0, -5, 0),
            Padding = new Thickness(5, 0, 5, 0),
            HeightRequest = 60,
            ItemSpacing = new Thickness(0),
            AutoFitMode = AutoFitMode.Height
        };
        sflvLeagueChannel.SwipeStarting += lvLeagueChannel_SwipeStarted;
        sflvLeagueChannel.SwipeEnded += lvLeagueChannel_SwipeEnded;
        sflvLeagueChannel.SetBinding(SfListView.ItemsSourceProperty, "LeagueChatChannel");
        sflvLeagueChannel.SelectionMode = Syncfusion.Maui.ListView.SelectionMode.Multiple;
        sflvLeagueChannel.CachingStrategy = CachingStrategy.CreateNewTemplate;
        LeagueChatChannelRightSwipeTemplate = CreateLeagueChannelNotificationTemplate();
        sflvLeagueChannel.StartSwipeTemplate = LeagueChatChannelRightSwipeTemplate;
        sflvLeagueChannel.ItemTemplate = new DataTemplate(new LeagueChannelItemTemplateContent { root = this }.LoadDataTemplate);
        channelsStack.Children.Add(sflvLeagueChannel);

        var directMessagesHeaderGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(10, 15, 5, 5),
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(45)),
                new ColumnDefinition(new GridLength(27))
            },
            RowDefinitions = { new RowDefinition(new GridLength(30)) }
        };
        directMessagesHeaderGrid.SetBinding(IsVisibleProperty, "DirectMessagesAllowed");

        var directMessagesLabel = new Label
        {
            Text = "DIRECT MESSAGES",
            Style = (Style)FindResource("Gray0Label"),
            FontSize = 12,
            FontAttributes = FontAttributes.Bold,
            VerticalTextAlignment = TextAlignment.Center
        };
        Grid.SetColumn(directMessagesLabel, 0);
        directMessagesHeaderGrid.Children.Add(directMessagesLabel);

        var newDirectMessageLabel = new Label
        {
            Text = "NEW",
            TextColor = Color.FromArgb("#428CFF"),
            FontSize = 12,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.End,
            HorizontalTextAlignment = TextAlignment.End,
            Margin = new Thickness(0, 3, 9, 0)
        };
        var newDirectMessageTap = new TapGestureRecognizer();
        newDirectMessageTap.SetBinding(TapGestureRecognizer.CommandProperty, "NewDirectMessageCommand");
        newDirectMessageLabel.GestureRecognizers.Add(newDirectMessageTap);
        Grid.SetColumn(newDirectMessageLabel, 1);
        directMessagesHeaderGrid.Children.Add(newDirectMessageLabel);

        var newDirectMessageButton = new ImageButton
        {
            Source = ImageSource.FromFile("icon_edit_blue.png"),
            Margin = new Thickness(5, 4, 0, 4),
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Fill
        };
        newDirectMessageButton.SetBinding(ImageButton.CommandProperty, "NewDirectMessageCommand");
        Grid.SetColumn(newDirectMessageButton, 2);
        directMessagesHeaderGrid.Children.Add(newDirectMessageButton);

        channelsStack.Children.Add(directMessagesHeaderGrid);

        sflvDMChannels = new SfListView { AllowSwiping = true };
        sflvDMChannels.SwipeStarting += lvDMChannel_SwipeStarted;
        sflvDMChannels.SwipeEnded += lvDMChannel_SwipeEnded;
        sflvDMChannels.SetBinding(SfListView.ItemsSourceProperty, "DirectMessageChannels");
        StartSwipeTemplate = new DataTemplate(new DirectMessageSwipeTemplateContent { root = this }.LoadDataTemplate);
        sflvDMChannels.StartSwipeTemplate = StartSwipeTemplate;
        sflvDMChannels.ItemTemplate = new DataTemplate(new DirectMessageItemTemplateContent { root = this }.LoadDataTemplate);
        channelsStack.Children.Add(sflvDMChannels);

        channelsScrollView.Content = channelsStack;
        rootGrid.Children.Add(channelsScrollView);

        Content = rootGrid;
    }
}
