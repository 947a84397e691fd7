/*
 * Builds a data template that shows one matchup's home team as a vertical stack: its logo, then
 * labels for name, record, projected points, PMR and fantasy points, each bound to the item's
 * binding context.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static CALMEDOR.Views.MyLeaguesPage;
using CALMEDOR.Views.MLModals;
using CALMEDOR.Shared.Enums;
using Humanizer;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.ViewModels.ScoreboardViewModels;
using CALMEDOR.Services.CurrentSeason;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        private DataTemplate CreateHomeTeamScoreTemplate()
        {
            // The factory runs each time the template is applied, so every item gets its own fresh
            // set of views.
            return new DataTemplate(() =>
            {
                var logo = new Image();
                // Binding paths are plain property-name strings resolved against the item's
                // binding context, so nameof keeps them in step with renames of
                // MatchupScoreSummaryForMobile properties.
                logo.SetBinding(Image.SourceProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamLogoImageUrl));

                var teamName = new Label();
                teamName.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamName));

                var record = new Label();
                record.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamRecord));

                var projectedPoints = new Label();
                projectedPoints.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamProjectedFantasyPoints));

                var pmr = new Label();
                pmr.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamPMR));

                var fantasyPoints = new Label();
                fantasyPoints.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamFantasyPoints));

                // StackLayout stacks vertically by default, so the order of Children is the
                // top-to-bottom display order.
                var layout = new StackLayout
                {
                    Children = { logo, teamName, record, projectedPoints, pmr, fantasyPoints }
                };
                // The "." path binds the layout's context to the source object itself, the current
                // item, which the child views then inherit for their own bindings.
                layout.SetBinding(BindableObject.BindingContextProperty, ".");
                return layout;
            });
        }
    }
}
