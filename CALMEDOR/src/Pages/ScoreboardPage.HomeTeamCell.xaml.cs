/*
 * Builds in code the home team column of a scoreboard matchup cell. It is a vertical stack of
 * logo, name, record, projected points, PMR and points, each bound by name to a
 * MatchupScoreSummaryForMobile item. Tapping the column shows that team's details.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.ApplicationModel;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using CALMEDOR.ApiClient;
using CALMEDOR.Communications;
using CALMEDOR.Database;
using CALMEDOR.Database.Models;
using CALMEDOR.Services.ObservableList;
using CALMEDOR.Util;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    private static View CreateHomeTeamView()
    {
        var tapGesture = new TapGestureRecognizer();
        // The cell's own context is the matchup, so the command is looked up on the nearest
        // ancestor whose binding context is a ScoreboardPageViewModel.
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
            new Binding(nameof(ScoreboardPageViewModel.ShowTeamDetailsCommand),
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ScoreboardPageViewModel))));
        // The path "." passes the whole matchup item as the parameter, not one of its properties.
        tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

        var logo = new Image();
        logo.SetBinding(Image.SourceProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamLogoImageUrl));

        var name = new Label();
        name.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamName));

        var record = new Label();
        record.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamRecord));

        var projectedPoints = new Label();
        projectedPoints.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamProjectedFantasyPoints));

        var pmr = new Label();
        pmr.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamPMR));

        var points = new Label();
        points.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamFantasyPoints));

        var layout = new VerticalStackLayout
        {
            Children = { logo, name, record, projectedPoints, pmr, points }
        };
        // The gesture sits on the stack, so a tap anywhere in the column fires it.
        layout.GestureRecognizers.Add(tapGesture);
        return layout;
    }
}
