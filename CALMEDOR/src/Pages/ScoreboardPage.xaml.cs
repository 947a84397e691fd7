/*
 * Builds the scoreboard page's controls in code instead of markup: a behavior pair for page
 * lifecycle events, a league navigation bar, a week selector and a two-column matchup header. Each
 * builder returns a view for the caller to place and wires every control by binding path, never by
 * direct reference, to properties and commands of ScoreboardPageViewModel. Paths are composed with
 * nameof, so renaming a view model member breaks the build rather than leaving a binding that
 * silently resolves to nothing. The bindings resolve against whatever BindingContext the controls
 * inherit once placed in the page, and they re-evaluate when that context changes.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using CALMEDOR.Views;
using Syncfusion.Maui.ListView;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.Input;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    /// <summary>
    /// Routes the page's Appearing and Disappearing events to the matching view model commands, so
    /// load and unload work lives in the view model.
    /// </summary>
    private void AddPageLifecycleBehaviors()
    {
        Behaviors.Add(CreatePageEventBehavior(nameof(Appearing), nameof(ScoreboardPageViewModel.AppearingCommand)));
        Behaviors.Add(CreatePageEventBehavior(nameof(Disappearing), nameof(ScoreboardPageViewModel.DisappearingCommand)));
    }

    private EventToCommandBehavior CreatePageEventBehavior(string eventName, string commandPath)
    {
        var behavior = new EventToCommandBehavior { EventName = eventName };
        // Behaviors are not part of the visual tree and do not inherit the page's BindingContext,
        // so it is bound to the page's own BindingContext here; without this the command path
        // below would have nothing to resolve against.
        behavior.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
        behavior.SetBinding(EventToCommandBehavior.CommandProperty, commandPath);
        return behavior;
    }

    private View BuildLeagueNavigation()
    {
        var previousLeagueButton = CreateCommandButton("<", nameof(ScoreboardPageViewModel.ShowPreviousLeagueCommand));

        var leagueSelector = new HorizontalStackLayout();
        // The same modal command is attached to the stack and to each label inside it, so a tap on
        // the name, the "v" marker or the stack itself opens the league list.
        leagueSelector.GestureRecognizers.Add(CreateTap(nameof(ScoreboardPageViewModel.ShowLeaguesModalCommand)));

        var leagueNameLabel = new Label();
        // Nested path through ViewingLeague; while ViewingLeague is null the label shows no text
        // instead of throwing.
        leagueNameLabel.SetBinding(Label.TextProperty, $"{nameof(ScoreboardPageViewModel.ViewingLeague)}.{nameof(TeamSummaryItemForMobile.NavLeagueTeamDescription)}");
        leagueNameLabel.GestureRecognizers.Add(CreateTap(nameof(ScoreboardPageViewModel.ShowLeaguesModalCommand)));
        leagueSelector.Children.Add(leagueNameLabel);

        var leagueDropDownLabel = new Label { Text = "v" };
        leagueDropDownLabel.GestureRecognizers.Add(CreateTap(nameof(ScoreboardPageViewModel.ShowLeaguesModalCommand)));
        leagueSelector.Children.Add(leagueDropDownLabel);

        var nextLeagueButton = CreateCommandButton(">", nameof(ScoreboardPageViewModel.ShowNextLeagueCommand));
        var rosterButton = CreateCommandButton("Roster", nameof(ScoreboardPageViewModel.ShowRosterCommand));

        var chatMenu = new Grid();
        chatMenu.SetBinding(IsVisibleProperty, nameof(ScoreboardPageViewModel.ShowChatMenu));
        chatMenu.Children.Add(CreateCommandButton("Chat", nameof(ScoreboardPageViewModel.ShowLeagueChatCommand)));

        // A 10 by 10 box with corner radius 5 draws a dot; the Grid has no rows or columns, so it
        // shares cell 0,0 with the Chat button and End/Start pins it to the button's top-right
        // corner.
        var unreadChatAlert = new BoxView { WidthRequest = 10, HeightRequest = 10, CornerRadius = 5, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start };
        unreadChatAlert.SetBinding(IsVisibleProperty, nameof(ScoreboardPageViewModel.ShowUnreadChatMessagesAlert));
        // The dot sits over the button and would swallow taps there, so it runs the same chat
        // command.
        unreadChatAlert.GestureRecognizers.Add(CreateTap(nameof(ScoreboardPageViewModel.ShowLeagueChatCommand)));
        chatMenu.Children.Add(unreadChatAlert);

        var leagueButton = CreateCommandButton("League", nameof(ScoreboardPageViewModel.ShowLeagueCommand));

        var busyIndicator = new ActivityIndicator();
        // IsBusy drives both properties, so the spinner stops and also takes no space in the bar
        // when idle.
        busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(ScoreboardPageViewModel.IsBusy));
        busyIndicator.SetBinding(IsVisibleProperty, nameof(ScoreboardPageViewModel.IsBusy));

        // Child order here is the left-to-right order on screen.
        return new HorizontalStackLayout
        {
            Children = { previousLeagueButton, leagueSelector, nextLeagueButton, rosterButton, chatMenu, leagueButton, busyIndicator }
        };
    }

    private View BuildWeekSelector()
    {
        // Auto columns size the arrows to their content; the Star column gives the week label all
        // remaining width so it stays centered between them.
        var weekSelector = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) }
        };
        weekSelector.SetBinding(IsVisibleProperty, nameof(ScoreboardPageViewModel.ShowWeekSelector));

        var previousWeekButton = CreateCommandButton("<", nameof(ScoreboardPageViewModel.ShowPreviousWeekCommand));
        // The week arrows read like the league arrows above them, so they carry their own ids.
        previousWeekButton.AutomationId = "PreviousWeek";
        weekSelector.Add(previousWeekButton, 0, 0);

        var weekLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
        weekLabel.SetBinding(Label.TextProperty, nameof(ScoreboardPageViewModel.ViewingWeek));
        weekSelector.Add(weekLabel, 1, 0);

        var nextWeekButton = CreateCommandButton(">", nameof(ScoreboardPageViewModel.ShowNextWeekCommand));
        nextWeekButton.AutomationId = "NextWeek";
        weekSelector.Add(nextWeekButton, 2, 0);

        var weekSelectorSeparator = new BoxView { HeightRequest = 1 };
        // Bound to the same flag as the selector grid, so the separator line never shows without
        // the selector.
        weekSelectorSeparator.SetBinding(IsVisibleProperty, nameof(ScoreboardPageViewModel.ShowWeekSelector));

        return new VerticalStackLayout { Children = { weekSelector, weekSelectorSeparator } };
    }

    private View BuildMatchupHeader()
    {
        // Shared prefix for the nested paths below, which read e.g.
        // "MatchupScoreboardVMInstance.HomeTeamName"; while that instance is null every header
        // label stays empty.
        const string matchup = nameof(ScoreboardPageViewModel.MatchupScoreboardVMInstance);

        // Two Star columns split the width evenly: column 0 holds the home team, column 1 the away
        // team.
        var matchupHeader = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star) }
        };
        matchupHeader.SetBinding(IsVisibleProperty, nameof(ScoreboardPageViewModel.ShowMatchupHeader));

        var homeTeamLogo = new Image { HeightRequest = 40, WidthRequest = 40 };
        homeTeamLogo.SetBinding(Image.SourceProperty, new Binding($"{matchup}.{nameof(MatchupScoreboardViewModelForMobile.HomeTeamLogoImageUrl)}", BindingMode.OneWay));

        var homeTeamChampBadge = new Label { Text = "Champ" };
        homeTeamChampBadge.SetBinding(IsVisibleProperty, $"{matchup}.{nameof(MatchupScoreboardViewModelForMobile.HomeTeamIsEmpireReigningChamp)}");

        var homeTeamName = new Label();
        homeTeamName.SetBinding(Label.TextProperty, $"{matchup}.{nameof(MatchupScoreboardViewModelForMobile.HomeTeamName)}");

        var homeTeamProjected = new Label();
        homeTeamProjected.SetBinding(Label.TextProperty, $"{matchup}.{nameof(MatchupScoreboardViewModelForMobile.HomeTeamProjectedFantasyPoints)}");

        var homeTeamPoints = new Label();
        homeTeamPoints.SetBinding(Label.TextProperty, $"{matchup}.{nameof(MatchupScoreboardViewModelForMobile.HomeTeamFantasyPoints)}");

        matchupHeader.Add(new VerticalStackLayout
        {
            Children = { homeTeamLogo, homeTeamChampBadge, homeTeamName, homeTeamProjected, homeTeamPoints }
        }, 0, 0);

        var awayTeamChampBadge = new Label { Text = "Champ" };
        awayTeamChampBadge.SetBinding(IsVisibleProperty, $"{matchup}.{nameof(MatchupScoreboardViewModelForMobile.AwayTeamIsEmpireReigningChamp)}");

        var awayTeamName = new Label();
        awayTeamName.SetBinding(Label.TextProperty, $"{matchup}.{nameof(MatchupScoreboardViewModelForMobile.AwayTeamName)}");

        var awayTeamProjected = new Label();
        awayTeamProjected.SetBinding(Label.TextProperty, $"{matchup}.{nameof(MatchupScoreboardViewModelForMobile.AwayTeamProjectedFantasyPoints)}");

        var awayTeamPoints = new Label();
        awayTeamPoints.SetBinding(Label.TextProperty, $"{matchup}.{nameof(MatchupScoreboardViewModelForMobile.AwayTeamFantasyPoints)}");

        matchupHeader.Add(new VerticalStackLayout
        {
            Children = { awayTeamChampBadge, awayTeamName, awayTeamProjected, awayTeamPoints }
        }, 1, 0);

        return matchupHeader;
    }

    /// <summary>
    /// The command path is resolved against the button's inherited BindingContext; no
    /// CommandParameter is set, so the bound command receives null.
    /// </summary>
    private static Button CreateCommandButton(string text, string commandPath)
    {
        var button = new Button { Text = text };
        button.SetBinding(Button.CommandProperty, commandPath);
        return button;
    }

    /// <summary>
    /// Same binding rule as CreateCommandButton, for controls that are not buttons, such as labels
    /// and layouts.
    /// </summary>
    private static TapGestureRecognizer CreateTap(string commandPath)
    {
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
        return tap;
    }
}
