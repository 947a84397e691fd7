/*
 * Builds the scoreboard page, keeps its view model told of the page height, and turns three quick
 * taps on the page into a colour menu for the first starting slot. The constructor wires
 * everything: the view model becomes the binding context, SizeChanged passes the height on, and
 * the page's tap recognizer counts taps against a 400 ms window that is reset by a delayed task. A
 * third tap within the window calls OnTripleTap, which shows an action sheet and writes the same
 * eighteen colour properties on both players of ViewModel.TeamStartingSlotOneViewModel.
 * CreateStartingSlotView builds one slot row in code, and its labels bind by path to whatever
 * binding context the row inherits. On Android, the page's native background is forced to
 * transparent whenever its BackgroundColor or Content changes.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Services;
using Microsoft.Extensions.DependencyInjection;
using WEBM = CALMEDOR.Communications.WeeklyEventMatchup;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    // Tap details
    private ScoreboardPageViewModel _viewModel;
    /// <summary>
    /// Taps counted since the last reset; it returns to 0 when a triple tap fires or when the
    /// timeout ends without another tap.
    /// </summary>
    private int _tapCount = 0;
    /// <summary>
    /// The longest gap allowed between two taps. Each new tap restarts this window, so three taps
    /// count only if each comes within 400 ms of the one before.
    /// </summary>
    private readonly TimeSpan _tapTimeout = TimeSpan.FromMilliseconds(400);
    /// <summary>
    /// Number of taps that opens the action sheet; a count of 3 or more triggers it and resets the
    /// count.
    /// </summary>
    private const int RequiredTaps = 3;
    /// <summary>
    /// Token source for the pending reset delay; it is replaced on every tap, so at most one reset
    /// can still end uncancelled.
    /// </summary>
    private CancellationTokenSource? _tapTimeoutCts;

    /// <summary>
    /// Setup order matters: the view model must exist before it becomes the binding context and
    /// before the handlers below use it.
    /// </summary>
    public ScoreboardPage()
	{
		InitializeComponent();

		// The page has not been laid out yet, so Height is not its final size here; the
		// SizeChanged handler and the assignment at the end of the constructor supply later
		// values.
		_viewModel = new ScoreboardPageViewModel(this.Height);

        this.BindingContext = _viewModel;

        // Each layout pass that changes the page size pushes the new height to the view model, so
        // anything bound to PageHeightRequest follows rotation and resizing.
        this.SizeChanged += (sender, e) =>
        {
            _viewModel.PageHeightRequest = this.Height;
        };

        //Tap details
        this.TapGestureRecognizer.Tapped += (s, e) =>
        {
            // Example: taps at 0, 300 and 650 ms each cancel the previous delay before it ends, so
            // the count reaches 3. With taps at 0 and 500 ms, the first delay ends at 400 ms and
            // resets the count, so the second tap counts as 1.
            _tapCount++;

            // Cancel any existing timeout
            _tapTimeoutCts?.Cancel();
            // A fresh source per tap lets this tap's delay be cancelled by the next tap without
            // affecting the delay it replaced.
            _tapTimeoutCts = new CancellationTokenSource();

            // Start timeout — if user doesn't tap again, reset count
            Task.Delay(_tapTimeout, _tapTimeoutCts.Token).ContinueWith(t =>
            {
                // A cancelled delay means a later tap or a triple tap has taken over, so only a
                // delay that ran its full 400 ms resets the count.
                if (!t.IsCanceled)
                {
                    // The continuation runs off the UI thread, while the Tapped handler changes
                    // _tapCount on the main thread; posting the reset to the main thread keeps
                    // every write to the counter on one thread.
                    MainThread.BeginInvokeOnMainThread(() => _tapCount = 0);
                }
            });

            // This check runs after the reset delay has been scheduled, so the delay for the
            // triggering tap still exists and is cancelled on the next lines.
            if (_tapCount >= RequiredTaps)
            {
                _tapCount = 0; // reset
                // Stops the delay started by this same tap, so it cannot later set the count to 0
                // after new taps have begun.
                _tapTimeoutCts?.Cancel(); // cancel pending reset
                OnTripleTap();
            }
        };

        // Watch for changes to BackgroundColor

        this.PropertyChanged += (s, e) =>
        {
            // Only these two property changes re-apply the native override; other property changes
            // leave the platform view alone.
            if (e.PropertyName == nameof(ContentPage.BackgroundColor) ||
                e.PropertyName == nameof(ContentPage.Content))
            {
                // After XAML binding applies, override MAUI/Android toolbar colors
                if (this.Handler?.PlatformView is Android.Views.View platformView)
                {
                    // Clearing the tint list as well as the background colour keeps a native tint
                    // from colouring the view after the background is made transparent. Before a
                    // handler is attached, PlatformView is unavailable and the block is skipped.
                    platformView.BackgroundTintList =
                        Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.Transparent);

                    // Runs after the binding has set BackgroundColor, so the native view stays
                    // transparent even though the page property holds another colour.
                    platformView.SetBackgroundColor(Android.Graphics.Color.Transparent);
                }
            }
        };

        // Passes whatever height the page reports at the end of construction; later changes come
        // through SizeChanged.
        _viewModel.PageHeightRequest = this.Height;
    }

    // Starting slot row: team one player, slot label, team two player
    private View CreateStartingSlotView()
    {
        // Builds a three-column row. The outer columns share the leftover width equally and the
        // middle column is as wide as the slot label. Unless a binding names its own source, each
        // binding path resolves against the binding context the row inherits, which must expose
        // Team1Player, Team2Player and SlotLabelShortened.
        var team1Name = new Label();
        team1Name.SetBinding(Label.TextProperty, "Team1Player.FirstInitialAndLastName");
        team1Name.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

        var team1Tap = new TapGestureRecognizer();
        // The command comes from the page's view model by explicit source, because the row's
        // inherited context is the slot object, not the page view model.
        team1Tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(ScoreboardPageViewModel.ShowPlayerCardCommand), source: _viewModel));
        // The parameter binds relative to the row's context, so the command receives this side's
        // player object itself.
        team1Tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "Team1Player");

        var team1Points = new Label();
        team1Points.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints");
        team1Points.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

        var team1Stats = new Label();
        team1Stats.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
        team1Stats.SetBinding(Label.TextProperty, "Team1Player.StatsText");

        var team1MatchScore = new Label();
        team1MatchScore.SetBinding(Label.TextProperty, "Team1Player.MatchScoreFormattedString");
        team1MatchScore.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

        var team1Status = new Label();
        team1Status.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");
        team1Status.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

        // On the team one side the game status label is wrapped in a Border whose stroke follows
        // the text colour. The team two side wraps its match score label instead.
        var team1StatusBorder = new Border { Content = team1Status };
        team1StatusBorder.SetBinding(Border.StrokeProperty, "Team1Player.GameStatusTextColor");

        var team1Border = new Border
        {
            Content = new VerticalStackLayout
            {
                Children = { team1Name, team1Points, team1Stats, team1MatchScore, team1StatusBorder }
            }
        };
        // The card background follows GameStatusColor. This is one of the properties OnTripleTap
        // writes, so the action sheet recolours this card when these bindings point at starting
        // slot one.
        team1Border.SetBinding(Border.BackgroundColorProperty, "Team1Player.GameStatusColor");
        team1Border.GestureRecognizers.Add(team1Tap);

        // The middle Auto column sizes to this label.
        var slotLabel = new Label();
        slotLabel.SetBinding(Label.TextProperty, "SlotLabelShortened");

        var team2Points = new Label();
        team2Points.SetBinding(Label.TextProperty, "Team2Player.FantasyPoints");
        team2Points.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");

        var team2Name = new Label();
        team2Name.SetBinding(Label.TextProperty, "Team2Player.FirstInitialAndLastName");
        team2Name.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");

        var team2Tap = new TapGestureRecognizer();
        team2Tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(ScoreboardPageViewModel.ShowPlayerCardCommand), source: _viewModel));
        team2Tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "Team2Player");

        var team2Stats = new Label();
        team2Stats.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");
        team2Stats.SetBinding(Label.TextProperty, "Team2Player.StatsText");

        var team2Status = new Label();
        team2Status.SetBinding(Label.TextProperty, "Team2Player.GameStatusLabel");
        team2Status.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");

        var team2MatchScore = new Label();
        team2MatchScore.SetBinding(Label.TextProperty, "Team2Player.MatchScoreFormattedString");
        team2MatchScore.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");

        // The team two card stacks points above the name, the mirror of team one, so the two sides
        // read outward from the centre label.
        var team2MatchScoreBorder = new Border { Content = team2MatchScore };
        team2MatchScoreBorder.SetBinding(Border.StrokeProperty, "Team2Player.GameStatusTextColor");

        var team2Border = new Border
        {
            Content = new VerticalStackLayout
            {
                Children = { team2Points, team2Name, team2Stats, team2Status, team2MatchScoreBorder }
            }
        };
        team2Border.SetBinding(Border.BackgroundColorProperty, "Team2Player.GameStatusColor");
        team2Border.GestureRecognizers.Add(team2Tap);

        // Star, Auto, Star keeps both player cards equal in width whatever the length of the slot
        // label.
        var grid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star)
            }
        };
        // Column index only; each child stays in row 0 of the single-row grid.
        grid.Add(team1Border, 0);
        grid.Add(slotLabel, 1);
        grid.Add(team2Border, 2);

        return grid;
    }

    /// <summary>
    /// async void because the menu is awaited from the tap handler, which cannot await it. The
    /// choice is applied after the sheet closes.
    /// </summary>
    private async void OnTripleTap()
    {
        // The sheet lists the entries of ViewModel.TripleTapScoreboardOptions, and the chosen
        // entry's position selects the case below. Reordering or resizing that array changes which
        // scheme each entry applies.
        var choice = await this.DisplayActionSheet(
            "Apply to which team?",
            "Cancel",
            null,
            ViewModel.TripleTapScoreboardOptions);

        // Array.IndexOf gives -1 for any choice that matches no entry, such as Cancel, so that
        // choice falls to default and nothing is changed.
        switch (Array.IndexOf(ViewModel.TripleTapScoreboardOptions, choice))
        {
            // Cases 0 and 1 highlight Team1Player and set Team2Player to a transparent background
            // with white text. Every case, including the reset, assigns the same eighteen
            // properties, so picking one scheme after another fully replaces the earlier one.
            case 0:
                {
                    // CSHS done = red, score yellow, borders red/yellow, stats red, CSHS text gold
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.GameStatusColor = Colors.Red;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.GameStatusTextColor = Colors.Yellow;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.OpponentGameStatusTextColor = Colors.Red;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.GameStatusColor = Colors.Transparent;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.GameStatusTextColor = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.OpponentGameStatusTextColor = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsColorOne = Colors.Red;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsExtrasColorOne = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerStatsExtrasTextColorOne = Colors.Gold;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsExtrasColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerStatsExtrasTextColorTwo = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsColorOne = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsExtrasColorOne= Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerStatsExtrasTextColorOne = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsExtrasColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerStatsExtrasTextColorTwo = Colors.Black;
                    break;
                }
            case 1:
                {
                    // CSHS done = green, score white, borders green/white, stats green, CSHS text green
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.GameStatusColor = Colors.Green;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.GameStatusTextColor = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.OpponentGameStatusTextColor = Colors.Green;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.GameStatusColor = Colors.Transparent;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.GameStatusTextColor = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.OpponentGameStatusTextColor = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsColorOne = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsExtrasColorOne = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerStatsExtrasTextColorOne = Colors.Green;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsColorTwo = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsExtrasColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerStatsExtrasTextColorTwo = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsColorOne = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsExtrasColorOne = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerStatsExtrasTextColorOne = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsExtrasColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerStatsExtrasTextColorTwo = Colors.Black;
                    break;
                }
            // Cases 2 and 3 mirror cases 0 and 1: Team2Player gets the highlight and Team1Player
            // gets the plain transparent, white and black scheme.
            case 2:
                {
                    // CSHS done = red, score yellow, borders red/yellow, stats red, CSHS text yellow
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.GameStatusColor = Colors.Red;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.GameStatusTextColor = Colors.Yellow;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.OpponentGameStatusTextColor = Colors.Red;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.GameStatusColor = Colors.Transparent;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.GameStatusTextColor = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.OpponentGameStatusTextColor = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsColorOne = Colors.Red;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsExtrasColorOne = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerStatsExtrasTextColorOne = Colors.Yellow;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsExtrasColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerStatsExtrasTextColorTwo = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsColorOne = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsExtrasColorOne = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerStatsExtrasTextColorOne = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsExtrasColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerStatsExtrasTextColorTwo = Colors.Black;
                    break;
                }
            case 3:
                {
                    // CSHS done = green, score white, borders green/white, stats green, CSHS text green
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.GameStatusColor = Colors.Green;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.GameStatusTextColor = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.OpponentGameStatusTextColor = Colors.Green;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.GameStatusColor = Colors.Transparent;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.GameStatusTextColor = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.OpponentGameStatusTextColor = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsColorOne = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsExtrasColorOne = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerStatsExtrasTextColorOne = Colors.Green;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsColorTwo = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsExtrasColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerStatsExtrasTextColorTwo = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsColorOne = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsExtrasColorOne = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerStatsExtrasTextColorOne = Colors.Black;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsExtrasColorTwo = Colors.White;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerStatsExtrasTextColorTwo = Colors.Black;
                    break;
                }
            // Case 4 sets all eighteen properties back to default, which is null for the Color
            // reference type, removing any scheme set by cases 0 to 3.
            case 4:
                {
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.GameStatusColor = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.GameStatusTextColor = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.OpponentGameStatusTextColor = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.GameStatusColor = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.GameStatusTextColor = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.OpponentGameStatusTextColor = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsColorOne = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsExtrasColorOne = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerStatsExtrasTextColorOne = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsColorTwo = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerTeamStatsExtrasColorTwo = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team1Player.PlayerStatsExtrasTextColorTwo = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsColorOne = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsExtrasColorOne = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerStatsExtrasTextColorOne = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsColorTwo = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerTeamStatsExtrasColorTwo = default;
                    ViewModel.TeamStartingSlotOneViewModel.Team2Player.PlayerStatsExtrasTextColorTwo = default;
                    break;
                }
            // Covers -1 and any index beyond 4, so extra entries in the options array do nothing.
            default:
                break;
        }
    }
}
