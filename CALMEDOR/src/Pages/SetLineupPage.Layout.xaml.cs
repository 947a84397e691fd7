/*
 * Builds the Set Lineup page entirely in code and binds every control to a SetLineupPageViewModel
 * by property path. The constructor builds the view tree, picks a visual state from the lineup's
 * lock flag, and then sets the view model as the binding context so the path bindings resolve
 * against it. Inside the item templates, each item's binding context is a row view model, so
 * page-level commands are reached by walking up to the ancestor whose binding context is the page
 * view model. The row (or its player) is passed as the command parameter.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using CALMEDOR.Views;

namespace CALMEDOR.Pages;

public partial class SetLineupPage : ContentPage
{
    public SetLineupPage(SetLineupPageViewModel vm)
    {
        InitializeComponent();

        // The lock flag is read only here, during construction, so a later change to
        // AreGamesLocked does not switch the state again.
        if (vm.Lineup.AreGamesLocked)
            VisualStateManager.GoToState(this, "GamesAreLocked");
        else
            VisualStateManager.GoToState(this, "Normal");

        // This comes last: the path bindings declared while building the tree resolve against vm
        // only once it is the binding context.
        this.BindingContext = vm;
    }

    /// <summary>
    /// The page has no XAML: the layout is built here, in the plainest form, from the view
    /// model's sections (league navigation, team summary and dynasty actions as the older copy
    /// Views/SetLineupPage.xaml.cs lays them out, roster warning, starters, bench, IR and the
    /// lineup actions). Appearing and Disappearing run the view model's page commands.
    /// </summary>
    private void InitializeComponent()
    {
        Title = "Set Lineup";
        Behaviors.Add(new EventToCommandBehavior { EventName = nameof(Appearing) });
        ((EventToCommandBehavior)Behaviors[0]).SetBinding(EventToCommandBehavior.CommandProperty, nameof(SetLineupPageViewModel.PageAppearingCommand));
        Behaviors.Add(new EventToCommandBehavior { EventName = nameof(Disappearing) });
        ((EventToCommandBehavior)Behaviors[1]).SetBinding(EventToCommandBehavior.CommandProperty, nameof(SetLineupPageViewModel.PageDisappearingCommand));

        static Label BoundLabel(string path, string commandPath = null)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            if (commandPath != null)
            {
                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
                label.GestureRecognizers.Add(tap);
            }
            return label;
        }

        static Button CommandButton(string text, string commandPath)
        {
            var button = new Button { Text = text };
            button.SetBinding(Button.CommandProperty, commandPath);
            return button;
        }

        static TapGestureRecognizer CommandTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        static View CountedAction(string text, string commandPath, string countPath)
        {
            var actionLayout = new HorizontalStackLayout { BoundLabel(countPath), CommandButton(text, commandPath) };
            actionLayout.GestureRecognizers.Add(CommandTap(commandPath));
            return actionLayout;
        }

        // The dynasty action rows of the user's own team: the non-best-ball and the best-ball row
        // bind to separate flags.
        static View DynastyActions(string visiblePath)
        {
            var actionsLayout = new HorizontalStackLayout
            {
                CountedAction("Trades", nameof(SetLineupPageViewModel.ManageTradesCommand), "ViewingLeagueDetails.UsersTeamTradeOffersSentAndReceived"),
                CountedAction("Bid Groups", nameof(SetLineupPageViewModel.ManageBidGroupsCommand), "ViewingLeagueDetails.UsersTeamBidGroupsCreated"),
            };
            actionsLayout.SetBinding(IsVisibleProperty, visiblePath);
            return actionsLayout;
        }

        // Bench and IR rows: the position button moves the player, the name opens the card.
        static DataTemplate RosteredPlayerTemplate() => new(() =>
        {
            static Binding PageBinding(string path) =>
                new(path, source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(SetLineupPageViewModel)));

            var moveButton = new Button();
            moveButton.SetBinding(Button.TextProperty, nameof(RosteredPlayerViewModel.BenchPositionLabel));
            moveButton.SetBinding(Button.CommandProperty, PageBinding(nameof(SetLineupPageViewModel.MovePlayerCommand)));
            moveButton.SetBinding(Button.CommandParameterProperty, ".");

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.FirstInitialAndLastName));
            var cardTap = new TapGestureRecognizer();
            cardTap.SetBinding(TapGestureRecognizer.CommandProperty, PageBinding(nameof(SetLineupPageViewModel.ShowPlayerCardCommand)));
            cardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            nameLabel.GestureRecognizers.Add(cardTap);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.NFLTeamAndPositionLabel));

            return new HorizontalStackLayout { moveButton, nameLabel, positionLabel };
        });

        var starters = new VerticalStackLayout();
        BindableLayout.SetItemTemplate(starters, CreateStartingSlotTemplate());
        starters.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SetLineupPageViewModel.StartingLineup));
        starters.SetBinding(IsVisibleProperty, nameof(SetLineupPageViewModel.ShowStarters));

        var bench = new VerticalStackLayout();
        BindableLayout.SetItemTemplate(bench, RosteredPlayerTemplate());
        bench.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SetLineupPageViewModel.Bench));

        var injuredReserves = new VerticalStackLayout();
        BindableLayout.SetItemTemplate(injuredReserves, RosteredPlayerTemplate());
        injuredReserves.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SetLineupPageViewModel.InjuredReserves));
        injuredReserves.SetBinding(IsVisibleProperty, nameof(SetLineupPageViewModel.ShowIRSection));

        var rosterViolation = BoundLabel(nameof(SetLineupPageViewModel.IRRosterViolationMessage));
        rosterViolation.SetBinding(IsVisibleProperty, nameof(SetLineupPageViewModel.ShowRosterViolationMessage));

        var lineup = new VerticalStackLayout
        {
            rosterViolation,
            starters,
            BoundLabel(nameof(SetLineupPageViewModel.BenchHeading)),
            bench,
            injuredReserves,
            new HorizontalStackLayout
            {
                CommandButton("Edit Lineup", nameof(SetLineupPageViewModel.EditLineupCommand)),
                CommandButton("Drop", nameof(SetLineupPageViewModel.DropPlayerCommand)),
                CommandButton("Manage IR", nameof(SetLineupPageViewModel.ManageIRCommand)),
            },
        };
        lineup.SetBinding(IsVisibleProperty, nameof(SetLineupPageViewModel.ShowLineup));

        // League navigation: previous and next league on either side of the selector, then live
        // scoring and chat, whose unread alert draws on top of the chat button.
        var unreadChatAlert = new Frame();
        unreadChatAlert.SetBinding(IsVisibleProperty, nameof(SetLineupPageViewModel.ShowUnreadChatMessagesAlert));
        var chatLayout = new Grid { CommandButton("Chat", nameof(SetLineupPageViewModel.ShowLeagueChatCommand)), unreadChatAlert };
        chatLayout.GestureRecognizers.Add(CommandTap(nameof(SetLineupPageViewModel.ShowLeagueChatCommand)));

        var leagueNavigation = new HorizontalStackLayout
        {
            CommandButton("Previous League", nameof(SetLineupPageViewModel.ShowPreviousLeagueCommand)),
            BoundLabel("ViewingLeague.NavLeagueTeamDescription", nameof(SetLineupPageViewModel.ShowLeaguesModalCommand)),
            CommandButton("Next League", nameof(SetLineupPageViewModel.ShowNextLeagueCommand)),
            CommandButton("Live Scoring", nameof(SetLineupPageViewModel.ShowLiveScoringCommand)),
            chatLayout,
        };

        // Team summary: a tap anywhere in it that no child handles opens the league menu.
        var teamLogoImage = new Image();
        teamLogoImage.SetBinding(Image.SourceProperty, "ViewingLeagueTeamDetails.TeamLogoImageUrl");
        var reigningChampBadge = new Image();
        reigningChampBadge.SetBinding(IsVisibleProperty, "ViewingLeagueTeamDetails.EmpireReigningChamp");
        var earlyRampageBadge = new Image();
        earlyRampageBadge.SetBinding(IsVisibleProperty, "ViewingLeagueDetails.BigGorillaEarlyRampageLeague");

        var teamSummary = new VerticalStackLayout
        {
            teamLogoImage,
            reigningChampBadge,
            earlyRampageBadge,
            BoundLabel("ViewingLeagueTeamDetails.TeamName", nameof(SetLineupPageViewModel.ShowLeagueTeamsModalCommand)),
            BoundLabel("ViewingLeagueTeamDetails.OwnerDisplayName"),
            BoundLabel("ViewingLeagueTeamDetails.SeasonRecord"),
        };
        teamSummary.GestureRecognizers.Add(CommandTap(nameof(SetLineupPageViewModel.ShowLeagueCommand)));

        Content = new ScrollView
        {
            Content = new VerticalStackLayout
            {
                leagueNavigation,
                teamSummary,
                DynastyActions(nameof(SetLineupPageViewModel.ShowDynastyNonBestBallActions)),
                DynastyActions(nameof(SetLineupPageViewModel.ShowDynastyBestBallActions)),
                lineup,
            },
        };
    }

    /// <summary>
    /// Each generated row's binding context is a StartingLineupSlotViewModel. Commands are
    /// therefore bound through PageBinding to the enclosing SetLineupPageViewModel rather than to
    /// the slot.
    /// </summary>
    private static DataTemplate CreateStartingSlotTemplate() => new(() =>
    {
        static Binding PageBinding(string path) =>
            new(path, source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(SetLineupPageViewModel)));

        // A new recognizer is created for each tap target. The slot label and the move, arrow and
        // lock images then each raise the same move command with the slot as parameter.
        static TapGestureRecognizer MoveTap()
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, PageBinding(nameof(SetLineupPageViewModel.StartingSlotMoveActionCommand)));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            return tap;
        }

        static Label PlayerLabel(string path)
        {
            var label = new Label();
            // Prefixes the path with the slot's player, so "Position" becomes "Player.Position".
            label.SetBinding(Label.TextProperty, $"{nameof(StartingLineupSlotViewModel.Player)}.{path}");
            return label;
        }

        var slotButton = new Button();
        slotButton.SetBinding(VisualElement.StyleProperty, nameof(StartingLineupSlotViewModel.StartingSlotButtonStyle));
        slotButton.SetBinding(Button.CommandProperty, PageBinding(nameof(SetLineupPageViewModel.StartingSlotMoveActionCommand)));
        // "." passes the slot view model itself to StartingSlotMoveActionCommand.
        slotButton.SetBinding(Button.CommandParameterProperty, ".");

        var slotLabel = new Label();
        slotLabel.SetBinding(Label.TextProperty, nameof(StartingLineupSlotViewModel.SlotLabelFormatted));
        // Takes its style from the slot, as the slot button does, so both follow the slot's state.
        slotLabel.SetBinding(VisualElement.StyleProperty, nameof(StartingLineupSlotViewModel.LineupMoveButtonTextStyle));
        slotLabel.GestureRecognizers.Add(MoveTap());

        var moveImage = new Image();
        moveImage.SetBinding(VisualElement.IsVisibleProperty, nameof(StartingLineupSlotViewModel.ShowMoveButton));
        moveImage.GestureRecognizers.Add(MoveTap());

        var moveArrowImage = new Image();
        // Shares ShowMoveButton with moveImage, so the two images appear and hide together.
        moveArrowImage.SetBinding(VisualElement.IsVisibleProperty, nameof(StartingLineupSlotViewModel.ShowMoveButton));
        moveArrowImage.GestureRecognizers.Add(MoveTap());

        var lockedImage = new Image();
        // The locked image still carries the move tap, so tapping it also raises the move command
        // for this slot.
        lockedImage.SetBinding(VisualElement.IsVisibleProperty, nameof(StartingLineupSlotViewModel.ShowLockedImage));
        lockedImage.GestureRecognizers.Add(MoveTap());

        var headshotImage = new Image();
        headshotImage.SetBinding(Image.SourceProperty, $"{nameof(StartingLineupSlotViewModel.Player)}.{nameof(RosteredPlayerViewModel.HeadshotImageUrl)}");

        var nameAndInjury = new VerticalStackLayout
        {
            PlayerLabel(nameof(RosteredPlayerViewModel.FirstInitialAndLastName)),
        };
        // The width comes from the player, which keeps the name and injury column at the width the
        // player view model reports.
        nameAndInjury.SetBinding(VisualElement.WidthRequestProperty, $"{nameof(StartingLineupSlotViewModel.Player)}.{nameof(RosteredPlayerViewModel.MaxColumnWidthForNameAndInjury)}");

        var injuryLabel = PlayerLabel(nameof(RosteredPlayerViewModel.InjuryStatus));
        // Added after the initializer so the injury status sits below the name.
        nameAndInjury.Add(injuryLabel);

        var positionLabel = PlayerLabel(nameof(RosteredPlayerViewModel.Position));
        positionLabel.SetBinding(VisualElement.StyleProperty, $"{nameof(StartingLineupSlotViewModel.Player)}.{nameof(RosteredPlayerViewModel.PositionColorStyle)}");

        var playerDetails = new VerticalStackLayout
        {
            new HorizontalStackLayout { nameAndInjury, positionLabel, PlayerLabel(nameof(RosteredPlayerViewModel.NFLTeam)) },
            new HorizontalStackLayout
            {
                PlayerLabel(nameof(RosteredPlayerViewModel.NextGameOpponent)),
                PlayerLabel(nameof(RosteredPlayerViewModel.NextGameKickoff)),
                PlayerLabel(nameof(RosteredPlayerViewModel.ByeWeek)),
            },
            new HorizontalStackLayout
            {
                PlayerLabel(nameof(RosteredPlayerViewModel.ProjectedFantasyPointsLabel)),
                PlayerLabel(nameof(RosteredPlayerViewModel.PositionRank)),
                PlayerLabel(nameof(RosteredPlayerViewModel.OpponentPositionRank)),
                PlayerLabel(nameof(RosteredPlayerViewModel.StartingPercentage)),
                PlayerLabel(nameof(RosteredPlayerViewModel.OwnedPercentage)),
                PlayerLabel(nameof(RosteredPlayerViewModel.AvgFP)),
                PlayerLabel(nameof(RosteredPlayerViewModel.LastWeekFP)),
            },
        };

        var playerRow = new HorizontalStackLayout { headshotImage, playerDetails };
        var playerCardTap = new TapGestureRecognizer();
        playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, PageBinding(nameof(SetLineupPageViewModel.ShowPlayerCardCommand)));
        // Here the parameter is the slot's Player rather than the slot. ShowPlayerCardCommand thus
        // gets a RosteredPlayerViewModel, matching the bench and IR rows, where "." is the player.
        playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(StartingLineupSlotViewModel.Player));
        playerRow.GestureRecognizers.Add(playerCardTap);

        // The Grid stacks slotLabel over slotButton in the same cell.
        return new HorizontalStackLayout
        {
            new Grid { slotButton, slotLabel },
            moveImage,
            moveArrowImage,
            lockedImage,
            playerRow,
        };
    });
}
