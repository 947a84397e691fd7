/*
 * Builds the row template the scoreboard list uses to show one matchup, with the home team's logo
 * and stats on the left and the away team's on the right. Every control's text or image is bound
 * by property name to the row's own item, which is a MatchupScoreSummaryForMobile. A tap on the
 * row runs a command taken from the enclosing ScoreboardPage's binding context. That command
 * receives the tapped item, so the page's view model decides what details to show.
 */
using FFImageLoading.Forms;
using CALMEDOR.Shared.Constants;
using CALMEDOR.Shared.Enums;
using CALMEDOR.Shared.Helpers;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Requests;
using CALMEDOR.Shared.Responses;
using CALMEDOR.ViewModels;
using Humanizer;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        /// <summary>
        /// Static because it reads no page state. Each call returns a new DataTemplate whose
        /// factory builds the row on demand.
        /// </summary>
        private static DataTemplate CreateMatchupTemplate()
        {
            // The list runs this lambda for each cell it creates. Each run builds a fresh control
            // tree, so no views are shared between rows.
            return new DataTemplate(() =>
            {
                // The two star columns split the width left over after the Auto columns equally
                // between the home and away info stacks.
                var grid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };

                var tap = new TapGestureRecognizer();
                // The cell's own BindingContext is the matchup item, so the command is found by
                // walking up to the enclosing ScoreboardPage and reading its BindingContext. This
                // resolves only once the cell sits inside such a page.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowMatchupDetailsCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ScoreboardPage))));
                // The "." path binds to the item itself, so the command receives the whole matchup
                // summary as its parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                grid.GestureRecognizers.Add(tap);

                // The fixed 40 by 40 size request keeps the Auto logo column at a steady width
                // whatever the image's own size.
                var homeLogo = new CachedImage { WidthRequest = 40, HeightRequest = 40 };
                // nameof keeps the path in step with the property name if it is renamed; the path
                // itself is still looked up on the item at runtime.
                homeLogo.SetBinding(CachedImage.SourceProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamLogoImageUrl));
                grid.Children.Add(homeLogo, 0, 0);

                // Five labels stack top to bottom in this order: name, record, fantasy points,
                // projected points, PMR. Each shows its bound value with no formatting.
                var homeInfo = new StackLayout();
                var homeName = new Label();
                homeName.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamName));
                homeInfo.Children.Add(homeName);
                var homeRecord = new Label();
                homeRecord.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamRecord));
                homeInfo.Children.Add(homeRecord);
                var homePoints = new Label();
                homePoints.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamFantasyPoints));
                homeInfo.Children.Add(homePoints);
                var homeProjected = new Label();
                homeProjected.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamProjectedFantasyPoints));
                homeInfo.Children.Add(homeProjected);
                var homePmr = new Label();
                homePmr.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamPMR));
                homeInfo.Children.Add(homePmr);
                grid.Children.Add(homeInfo, 1, 0);

                // The away stack keeps the same label order as the home stack so that matching
                // stats line up across the row.
                var awayInfo = new StackLayout();
                var awayName = new Label();
                awayName.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamName));
                awayInfo.Children.Add(awayName);
                var awayRecord = new Label();
                awayRecord.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamRecord));
                awayInfo.Children.Add(awayRecord);
                var awayPoints = new Label();
                awayPoints.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamFantasyPoints));
                awayInfo.Children.Add(awayPoints);
                var awayProjected = new Label();
                awayProjected.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamProjectedFantasyPoints));
                awayInfo.Children.Add(awayProjected);
                var awayPmr = new Label();
                awayPmr.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamPMR));
                awayInfo.Children.Add(awayPmr);
                grid.Children.Add(awayInfo, 3, 0);

                // The away logo goes in column 4, the far right, mirroring the home logo in column
                // 0.
                var awayLogo = new CachedImage { WidthRequest = 40, HeightRequest = 40 };
                awayLogo.SetBinding(CachedImage.SourceProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamLogoImageUrl));
                grid.Children.Add(awayLogo, 4, 0);

                // The grid is wrapped in a ViewCell because a list's item template must produce a
                // Cell, not a bare view.
                return new ViewCell { View = grid };
            });
        }
    }
}
