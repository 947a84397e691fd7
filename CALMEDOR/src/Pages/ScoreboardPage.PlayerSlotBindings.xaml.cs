/*
 * Wires one scoreboard row's controls to view-model data in code rather than in markup. Each
 * player slot binds its indicator, headshot and labels to paths under a player property of the
 * row's own binding context. The tap and swipe commands instead reach up to the page's view model
 * through one shared relative source. The two team wrappers differ only in which player property
 * they pass.
 */
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    /// <summary>
    /// Resolves to the nearest ancestor whose BindingContext is a ScoreboardPageViewModel, so row
    /// elements, whose own context is the row item, can still reach page-level commands.
    /// </summary>
    private static readonly RelativeBindingSource PageViewModelSource =
        new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ScoreboardPageViewModel));

    private static void BindSwipeCommand(BindableObject swipeItem)
    {
        swipeItem.SetBinding(SwipeItem.CommandProperty,
            new Binding(nameof(ScoreboardPageViewModel.SwipeCommand), source: PageViewModelSource));
    }

    /// <summary>
    /// playerPath is put in front of every data path; for example "Team1Player" gives
    /// "Team1Player.FantasyPoints".
    /// </summary>
    private static void BindPlayerSlot(
        string playerPath,
        VisualElement statusIndicator,
        Image headshot,
        Label name,
        Label gameStatus,
        Label points,
        TapGestureRecognizer playerTap)
    {
        statusIndicator.SetBinding(VisualElement.BackgroundColorProperty,
            $"{playerPath}.{nameof(ScoreboardPlayerViewModel.GameStatusColor)}");

        headshot.SetBinding(Image.SourceProperty,
            $"{playerPath}.{nameof(ScoreboardPlayerViewModel.HeadshotImageUrl)}");

        name.SetBinding(Label.TextProperty,
            new Binding($"{playerPath}.{nameof(ScoreboardPlayerViewModel.FirstInitialAndLastName)}", BindingMode.TwoWay));
        name.SetBinding(Label.TextColorProperty,
            $"{playerPath}.{nameof(ScoreboardPlayerViewModel.GameStatusTextColor)}");

        playerTap.SetBinding(TapGestureRecognizer.CommandProperty,
            new Binding(nameof(ScoreboardPageViewModel.ShowPlayerCardCommand), source: PageViewModelSource));
        // The path has no member after it, so the command parameter is the player view model
        // itself.
        playerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty,
            new Binding(playerPath, BindingMode.TwoWay));

        gameStatus.SetBinding(Label.TextProperty,
            $"{playerPath}.{nameof(ScoreboardPlayerViewModel.GameStatusLabel)}");
        gameStatus.SetBinding(Label.TextColorProperty,
            $"{playerPath}.{nameof(ScoreboardPlayerViewModel.GameStatusTextColor)}");

        points.SetBinding(Label.TextProperty,
            new Binding($"{playerPath}.{nameof(ScoreboardPlayerViewModel.FantasyPoints)}", BindingMode.TwoWay));
        points.SetBinding(Label.TextColorProperty,
            $"{playerPath}.{nameof(ScoreboardPlayerViewModel.GameStatusTextColor)}");
    }

    /// <summary>
    /// Passes the slot view model's Team1Player property name; the Team2 variant below mirrors it.
    /// </summary>
    private static void BindTeam1PlayerSlot(VisualElement statusIndicator, Image headshot, Label name, Label gameStatus, Label points, TapGestureRecognizer playerTap)
    {
        BindPlayerSlot(nameof(ScoreboardStartingSlotViewModel.Team1Player), statusIndicator, headshot, name, gameStatus, points, playerTap);
    }

    private static void BindTeam2PlayerSlot(VisualElement statusIndicator, Image headshot, Label name, Label gameStatus, Label points, TapGestureRecognizer playerTap)
    {
        BindPlayerSlot(nameof(ScoreboardStartingSlotViewModel.Team2Player), statusIndicator, headshot, name, gameStatus, points, playerTap);
    }
}
