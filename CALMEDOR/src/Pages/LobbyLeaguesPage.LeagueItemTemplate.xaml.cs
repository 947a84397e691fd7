/*
 * Builds the view for one lobby league row in code, not XAML. The factory returned by
 * CreateLeagueItemTemplate stacks the league name, draft start label, a row of status icons and a
 * row of buttons. Row views bind to the item's DraftLobbyLeague. Tap gestures and buttons go
 * through shared helpers that bind their commands to the page's LobbyLeaguesPageViewModel and pass
 * the league as the parameter.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class LobbyLeaguesPage : ContentPage
{
    public LobbyLeaguesPage()
	{
		InitializeComponent();
	}

    // Item layout for a lobby league row. Commands live on the page view model and
    // receive the league as their parameter.
    public static DataTemplate CreateLeagueItemTemplate()
    {
        // The lambda runs each time the template creates a row, so every row gets its own views,
        // and their bindings resolve against that row's DraftLobbyLeague context.
        return new DataTemplate(() =>
        {
            var leagueNameLabel = new Label();
            leagueNameLabel.SetBinding(Label.TextProperty, nameof(DraftLobbyLeague.LeagueName));

            var draftStartLabel = new Label();
            draftStartLabel.SetBinding(Label.TextProperty, nameof(DraftLobbyLeague.DraftStartLabel));
            draftStartLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftLobbyLeague.ShowDraftStartLabel));

            var commishIcon = new Image();
            AddTapCommand(commishIcon, nameof(LobbyLeaguesPageViewModel.ShowCommishInfoModalCommand));
            commishIcon.SetBinding(Image.SourceProperty, nameof(DraftLobbyLeague.CommishStatusIconSource));

            var draftRoundsIcon = new Image();
            AddTapCommand(draftRoundsIcon, nameof(LobbyLeaguesPageViewModel.ShowDraftRoundsInfoModalCommand));
            draftRoundsIcon.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftLobbyLeague.ShowDraftRoundsIcon));
            draftRoundsIcon.SetBinding(Image.SourceProperty, nameof(DraftLobbyLeague.DraftRoundsIconSource));

            var rosterSizeIcon = new Image();
            AddTapCommand(rosterSizeIcon, nameof(LobbyLeaguesPageViewModel.ShowRosterSizeInfoModalCommand));
            rosterSizeIcon.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftLobbyLeague.ShowRosterSizeIcon));
            rosterSizeIcon.SetBinding(Image.SourceProperty, nameof(DraftLobbyLeague.RosterSizeIconSource));

            // Unlike the three icons above, this icon gets no tap command, so tapping it does
            // nothing.
            var remainingTeamsIcon = new Image();
            remainingTeamsIcon.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftLobbyLeague.ShowRemainingTeamsIcon));
            remainingTeamsIcon.SetBinding(Image.SourceProperty, nameof(DraftLobbyLeague.RemainingTeamsIconSource));

            var remainingChopTeamsIcon = new Image();
            remainingChopTeamsIcon.SetBinding(Image.SourceProperty, nameof(DraftLobbyLeague.RemainingChopTeamsIconSource));

            // The chop icon's visibility is controlled only through this wrapping grid's
            // ShowRemainingTeamsGrid binding; the icon itself binds just its source.
            var remainingTeamsGrid = new Grid { Children = { remainingChopTeamsIcon } };
            remainingTeamsGrid.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftLobbyLeague.ShowRemainingTeamsGrid));

            var joinButton = CreateCommandButton("Join", nameof(LobbyLeaguesPageViewModel.JoinLeagueCommand));
            var prizeButton = CreateCommandButton("Prizes", nameof(LobbyLeaguesPageViewModel.ShowLeaguePrizeInfoCommand));
            var rulesButton = CreateCommandButton("Rules", nameof(LobbyLeaguesPageViewModel.ShowLeagueRulesCommand));

            return new VerticalStackLayout
            {
                Children =
                {
                    leagueNameLabel,
                    draftStartLabel,
                    new HorizontalStackLayout
                    {
                        Children =
                        {
                            commishIcon,
                            draftRoundsIcon,
                            rosterSizeIcon,
                            remainingTeamsIcon,
                            remainingTeamsGrid
                        }
                    },
                    new HorizontalStackLayout
                    {
                        Children = { joinButton, prizeButton, rulesButton }
                    }
                }
            };
        });
    }

    private static Binding CreateViewModelCommandBinding(string commandPath)
    {
        // FindAncestorBindingContext walks up from the row to the first ancestor whose
        // BindingContext is a LobbyLeaguesPageViewModel, so the command comes from the page view
        // model rather than the row's own league context. Until the row sits under such an
        // ancestor, the command stays unresolved.
        return new Binding(commandPath,
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(LobbyLeaguesPageViewModel)));
    }

    private static void AddTapCommand(View view, string commandPath)
    {
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, CreateViewModelCommandBinding(commandPath));
        // The "." path binds to the row's own binding context, so the tapped DraftLobbyLeague is
        // handed to the command.
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        view.GestureRecognizers.Add(tap);
    }

    private static Button CreateCommandButton(string text, string commandPath)
    {
        var button = new Button { Text = text };
        // The command and parameter are wired the same way as AddTapCommand: the page view model's
        // command, called with the row's league.
        button.SetBinding(Button.CommandProperty, CreateViewModelCommandBinding(commandPath));
        button.SetBinding(Button.CommandParameterProperty, new Binding("."));
        return button;
    }
}
