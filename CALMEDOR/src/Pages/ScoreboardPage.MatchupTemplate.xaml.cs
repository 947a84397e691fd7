/*
 * Defines the scoreboard page, which takes its view model as binding context, and a factory for
 * the DataTemplate that draws one matchup row. Each row is a two-column grid with the home team on
 * the left and the away team on the right, and each column is a vertical stack of bound labels and
 * a logo. Tapping a row sends that row's item to the page view model's details command.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Views;
using CALMEDOR.Constants;
using CALMEDOR.Models;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Layouts;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    public ScoreboardPage(ScoreboardPageViewModel vm)
    {
        // The view model is assigned before InitializeComponent, so the elements built from XAML
        // get it as their inherited context when they are added.
        BindingContext = vm;
        InitializeComponent();
    }

    private static DataTemplate CreateMatchupTemplate()
    {
        // The factory lambda runs each time a row is realized, so every row gets its own controls
        // and none are shared.
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)
                }
            };

            var tap = new TapGestureRecognizer();
            // The row's own binding context is the matchup item, so this searches up the visual
            // tree for the first ancestor whose context is a ScoreboardPageViewModel and binds to
            // that view model's command.
            tap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding(nameof(ScoreboardPageViewModel.ShowMatchupDetailsCommand),
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ScoreboardPageViewModel))));
            // The "." path binds the whole matchup item, so the command receives the tapped row's
            // data.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            grid.GestureRecognizers.Add(tap);

            var homeLogo = new Image { HeightRequest = 40, WidthRequest = 40 };
            // nameof ties each binding path to a property name, so renaming the property breaks
            // the build and cannot leave a silent bad path.
            homeLogo.SetBinding(Image.SourceProperty, nameof(Communications.MatchupScoreSummaryForMobile.HomeTeamLogoImageUrl));

            var homeName = new Label();
            homeName.SetBinding(Label.TextProperty, nameof(Communications.MatchupScoreSummaryForMobile.HomeTeamName));

            var homeRecord = new Label();
            homeRecord.SetBinding(Label.TextProperty, nameof(Communications.MatchupScoreSummaryForMobile.HomeTeamRecord));

            var homePoints = new Label();
            homePoints.SetBinding(Label.TextProperty, nameof(Communications.MatchupScoreSummaryForMobile.HomeTeamFantasyPoints));

            var homeProjected = new Label();
            homeProjected.SetBinding(Label.TextProperty, nameof(Communications.MatchupScoreSummaryForMobile.HomeTeamProjectedFantasyPoints));

            var homePMR = new Label();
            homePMR.SetBinding(Label.TextProperty, nameof(Communications.MatchupScoreSummaryForMobile.HomeTeamPMR));

            var awayName = new Label();
            awayName.SetBinding(Label.TextProperty, nameof(Communications.MatchupScoreSummaryForMobile.AwayTeamName));

            var awayRecord = new Label();
            awayRecord.SetBinding(Label.TextProperty, nameof(Communications.MatchupScoreSummaryForMobile.AwayTeamRecord));

            var awayPoints = new Label();
            awayPoints.SetBinding(Label.TextProperty, nameof(Communications.MatchupScoreSummaryForMobile.AwayTeamFantasyPoints));

            var awayProjected = new Label();
            awayProjected.SetBinding(Label.TextProperty, nameof(Communications.MatchupScoreSummaryForMobile.AwayTeamProjectedFantasyPoints));

            var awayPMR = new Label();
            awayPMR.SetBinding(Label.TextProperty, nameof(Communications.MatchupScoreSummaryForMobile.AwayTeamPMR));

            var awayLogo = new Image { HeightRequest = 40, WidthRequest = 40 };
            awayLogo.SetBinding(Image.SourceProperty, nameof(Communications.MatchupScoreSummaryForMobile.AwayTeamLogoImageUrl));

            var home = new VerticalStackLayout
            {
                Children = { homeLogo, homeName, homeRecord, homePoints, homeProjected, homePMR }
            };

            // The away stack puts its logo last where the home stack puts it first, so the two
            // logos sit at opposite ends of the row.
            var away = new VerticalStackLayout
            {
                Children = { awayName, awayRecord, awayPoints, awayProjected, awayPMR, awayLogo }
            };

            // Both columns are Star-sized, so home and away each take half the row width.
            grid.Add(home, 0, 0);
            grid.Add(away, 1, 0);

            return grid;
        });
    }
}
