/*
 * Builds the league menu page's view tree in code. A header holds the lineup, live scoring and
 * chat buttons plus an unread-chat dot, and below it is a scrollable list of menu rows split by
 * separators. Visibility, colours and commands are all bound by property-name path to the page's
 * BindingContext, and the Appearing and Disappearing events are forwarded to view model commands.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace CALMEDOR.Pages;

public partial class LeagueMenuPage : ContentPage
{
    //----------------------------------------------------------------
    private void InitializeComponent()
    {
        this.Behaviors.Add(CreatePageEventBehavior(nameof(Appearing), nameof(LeagueMenuPageViewModel.AppearingCommand)));
        this.Behaviors.Add(CreatePageEventBehavior(nameof(Disappearing), nameof(LeagueMenuPageViewModel.DisappearingCommand)));

        this.SetBinding(BackgroundColorProperty, nameof(LeagueMenuPageViewModel.ThemeColor4));

        // Header with the quick action buttons
        var header = new Grid { Padding = 10, ColumnSpacing = 10 };
        header.SetBinding(Grid.BackgroundProperty, nameof(LeagueMenuPageViewModel.DynamicGradientBrush));

        var chatColumn = new ColumnDefinition();
        chatColumn.SetBinding(ColumnDefinition.WidthProperty, nameof(LeagueMenuPageViewModel.ChatColumnWidth));
        header.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        header.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        header.ColumnDefinitions.Add(chatColumn);

        var setLineupButton = new Button { Text = "Set Lineup" };
        setLineupButton.SetBinding(Button.CommandProperty, nameof(LeagueMenuPageViewModel.ShowSetLineupCommand));
        header.Add(setLineupButton, 0, 0);

        var liveScoringButton = new Button { Text = "Live Scoring" };
        liveScoringButton.SetBinding(Button.CommandProperty, nameof(LeagueMenuPageViewModel.ShowLiveScoringSummaryCommand));
        header.Add(liveScoringButton, 1, 0);

        var chatGrid = new Grid();
        chatGrid.SetBinding(IsVisibleProperty, nameof(LeagueMenuPageViewModel.ShowChatMenu));

        var chatButton = new Button { Text = "Chat" };
        chatButton.SetBinding(Button.CommandProperty, nameof(LeagueMenuPageViewModel.ShowLeagueChatCommand));
        chatGrid.Add(chatButton);

        var unreadAlert = new BoxView
        {
            WidthRequest = 10,
            HeightRequest = 10,
            CornerRadius = 5,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Start
        };
        unreadAlert.SetBinding(IsVisibleProperty, nameof(LeagueMenuPageViewModel.ShowUnreadChatMessagesAlert));
        unreadAlert.SetBinding(BoxView.ColorProperty, nameof(LeagueMenuPageViewModel.ThemeColor2));
        unreadAlert.GestureRecognizers.Add(CreateTap(nameof(LeagueMenuPageViewModel.ShowLeagueChatCommand)));
        chatGrid.Add(unreadAlert);

        header.Add(chatGrid, 2, 0);

        // Menu rows
        var menu = new VerticalStackLayout { Spacing = 0 };
        menu.Add(CreateMenuRow("Draft Room", nameof(LeagueMenuPageViewModel.ShowDraftRoomMenu), nameof(LeagueMenuPageViewModel.ShowDraftRoomCommand)));
        menu.Add(CreateSeparator(nameof(LeagueMenuPageViewModel.ShowStandingsMenu)));
        menu.Add(CreateMenuRow("Standings", nameof(LeagueMenuPageViewModel.ShowStandingsMenu), nameof(LeagueMenuPageViewModel.ShowStandingsCommand)));
        menu.Add(CreateSeparator(nameof(LeagueMenuPageViewModel.ShowLeaderboardMenu)));
        menu.Add(CreateMenuRow("Leaderboard", nameof(LeagueMenuPageViewModel.ShowLeaderboardMenu), nameof(LeagueMenuPageViewModel.ShowLeaderboardCommand)));
        menu.Add(CreateSeparator(nameof(LeagueMenuPageViewModel.ShowTransactionsMenu)));
        menu.Add(CreateMenuRow("Transactions", nameof(LeagueMenuPageViewModel.ShowTransactionsMenu), nameof(LeagueMenuPageViewModel.ShowTransactionsCommand)));
        menu.Add(CreateSeparator(nameof(LeagueMenuPageViewModel.ShowFAABReportMenu)));
        menu.Add(CreateMenuRow("FAAB Report", nameof(LeagueMenuPageViewModel.ShowFAABReportMenu), nameof(LeagueMenuPageViewModel.ShowFAABReportCommand)));

        var root = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star)
            }
        };
        root.Add(header, 0, 0);
        root.Add(new ScrollView { Content = menu }, 0, 1);

        this.Content = root;
    }

    //----------------------------------------------------------------
    private EventToCommandBehavior CreatePageEventBehavior(string eventName, string commandPath)
    {
        var behavior = new EventToCommandBehavior { EventName = eventName };
        // Behaviors do not inherit the page's BindingContext, so it is bound to the page's
        // explicitly; otherwise the command path would have no source.
        behavior.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: this));
        behavior.SetBinding(EventToCommandBehavior.CommandProperty, commandPath);
        return behavior;
    }

    //----------------------------------------------------------------
    private static TapGestureRecognizer CreateTap(string commandPath)
    {
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
        return tap;
    }

    //----------------------------------------------------------------
    private static View CreateSeparator(string visiblePath)
    {
        var separator = new BoxView { HeightRequest = 1, Color = Colors.LightGray };
        // Callers pass the visibility path of the row that follows, so hiding a row also hides the
        // line above it.
        separator.SetBinding(IsVisibleProperty, visiblePath);
        return separator;
    }

    //----------------------------------------------------------------
    private static View CreateMenuRow(string title, string visiblePath, string commandPath)
    {
        var row = new Grid
        {
            Padding = new Thickness(15, 12),
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            }
        };
        row.SetBinding(IsVisibleProperty, visiblePath);
        // The row and both labels each get a tap bound to the same command path.
        row.GestureRecognizers.Add(CreateTap(commandPath));

        var titleLabel = new Label { Text = title, FontSize = 16, VerticalOptions = LayoutOptions.Center };
        titleLabel.GestureRecognizers.Add(CreateTap(commandPath));
        row.Add(titleLabel, 0, 0);

        var arrowLabel = new Label { Text = ">", FontSize = 16, VerticalOptions = LayoutOptions.Center };
        arrowLabel.GestureRecognizers.Add(CreateTap(commandPath));
        row.Add(arrowLabel, 1, 0);

        return row;
    }
}
