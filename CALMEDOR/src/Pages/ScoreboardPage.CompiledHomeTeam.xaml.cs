/*
 * Builds in code a tappable vertical stack that shows the home team's logo, name, record,
 * projected points, PMR and points, each bound by a path name taken from
 * MatchupScoreSummaryForMobile and resolved against the view's binding context. Tapping the stack
 * runs the team-details command of an ancestor ScoreboardPageViewModel.
 */
namespace CALMEDOR.Pages;

using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ScoreboardPage : ContentPage
{
    private static View CreateHomeTeamView()
    {
        var tap = new TapGestureRecognizer();
        // The command is looked up on the nearest ancestor whose binding context is a
        // ScoreboardPageViewModel, because this view's own context is the matchup item.
        tap.SetBinding(TapGestureRecognizer.CommandProperty,
            new Binding(nameof(ScoreboardPageViewModel.ShowTeamDetailsCommand),
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ScoreboardPageViewModel))));
        // The path "." passes the whole binding context itself as the command parameter.
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

        var logo = new Image();
        logo.SetBinding(Image.SourceProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamLogoImageUrl));

        var name = new Label();
        name.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamName));

        var record = new Label();
        record.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamRecord));

        var projected = new Label();
        projected.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamProjectedFantasyPoints));

        var pmr = new Label();
        pmr.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamPMR));

        var points = new Label();
        points.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamFantasyPoints));

        // The children stack top to bottom in the order listed.
        var layout = new VerticalStackLayout
        {
            Children = { logo, name, record, projected, pmr, points }
        };
        // The recognizer is placed on the stack, not on a single child.
        layout.GestureRecognizers.Add(tap);
        return layout;
    }
}
