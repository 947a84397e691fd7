/*
 * Builds the home team's column for the scoreboard page: an image, a badge and labels stacked
 * together, each bound by property name to a MatchupScoreSummaryForMobile member.
 */
using CALMEDOR.Shared.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class ScoreboardPage : ContentPage
    {
        public ScoreboardPage()
        {
            // Loads the page's XAML layout; members defined there are only usable after this call.
            InitializeComponent();
        }

        /// <summary>
        /// No binding source is set here, so the bindings resolve against whatever BindingContext
        /// the returned view inherits.
        /// </summary>
        private View CreateHomeTeamView()
        {
            var logo = new Image();
            // nameof keeps each binding path in step if the model property is renamed.
            logo.SetBinding(Image.SourceProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamLogoImageUrl));

            var championBadge = new Image();
            // The badge is shown only while the bound value is true.
            championBadge.SetBinding(VisualElement.IsVisibleProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamIsEmpireReigningChamp));

            var name = new Label();
            name.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamName));

            var record = new Label();
            record.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamRecord));

            var projectedPoints = new Label();
            projectedPoints.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamProjectedFantasyPoints));

            var playerMinutesRemaining = new Label();
            playerMinutesRemaining.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamPMR));

            var points = new Label();
            points.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamFantasyPoints));

            // StackLayout stacks vertically by default, so the children appear top to bottom in
            // this order.
            return new StackLayout
            {
                Children =
                {
                    logo,
                    championBadge,
                    name,
                    record,
                    projectedPoints,
                    playerMinutesRemaining,
                    points
                }
            };
        }
    }
}
