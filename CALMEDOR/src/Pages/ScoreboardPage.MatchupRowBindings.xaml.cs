/*
 * Builds the bindings for one scoreboard matchup row. One binding points at the page view model's
 * details command by a string path. The rest are typed bindings that read one home or away field
 * from a MatchupScoreSummaryForMobile. Each method returns a new binding object on every call, so
 * no two targets share one.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    /// <summary>
    /// The path is looked up by name at runtime against whatever source the binding ends up with.
    /// nameof keeps the spelling in step with ScoreboardPageViewModel but does not check the
    /// source's type.
    /// </summary>
    private static BindingBase ShowMatchupDetailsCommandBinding() =>
        new Binding(nameof(ScoreboardPageViewModel.ShowMatchupDetailsCommand));

    /// <summary>
    /// Binding.Create takes a typed lambda, so a renamed property fails at compile time. The static
    /// keyword stops the lambda from capturing page state.
    /// </summary>
    private static BindingBase HomeTeamLogoImageUrlBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.HomeTeamLogoImageUrl);

    private static BindingBase HomeTeamIsEmpireReigningChampBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.HomeTeamIsEmpireReigningChamp);

    private static BindingBase HomeTeamNameBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.HomeTeamName);

    private static BindingBase HomeTeamRecordBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.HomeTeamRecord);

    private static BindingBase HomeTeamFantasyPointsBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.HomeTeamFantasyPoints);

    private static BindingBase HomeTeamProjectedFantasyPointsBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.HomeTeamProjectedFantasyPoints);

    private static BindingBase HomeTeamPMRBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.HomeTeamPMR);

    /// <summary>
    /// The away bindings mirror the home ones, so a field added to one side needs a twin here.
    /// </summary>
    private static BindingBase AwayTeamIsEmpireReigningChampBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.AwayTeamIsEmpireReigningChamp);

    private static BindingBase AwayTeamNameBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.AwayTeamName);

    private static BindingBase AwayTeamRecordBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.AwayTeamRecord);

    private static BindingBase AwayTeamFantasyPointsBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.AwayTeamFantasyPoints);

    private static BindingBase AwayTeamProjectedFantasyPointsBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.AwayTeamProjectedFantasyPoints);

    private static BindingBase AwayTeamPMRBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.AwayTeamPMR);

    private static BindingBase AwayTeamLogoImageUrlBinding() =>
        Binding.Create(static (MatchupScoreSummaryForMobile matchup) => matchup.AwayTeamLogoImageUrl);
}
