/*
 * Builds the view shown for the home team of each matchup item: a vertical stack of a logo, a
 * champion badge and labels, bound by property names taken from MatchupScoreSummaryForMobile.
 * Those plain bindings resolve against each item's own binding context. The name style and the tap
 * command come from the enclosing ScoreboardPlayerOnePageViewModel instead.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;


namespace CALMEDOR.Pages
{
    public partial class ScoreboardPlayerOnePage : ContentPage
    {
        private DataTemplate CreateHomeTeamTemplate()
        {
            // The factory lambda runs once for each view the template creates, so every item gets
            // its own controls and gesture recognizer.
            return new DataTemplate(() =>
            {
                // Looks up the nearest ancestor whose BindingContext is a
                // ScoreboardPlayerOnePageViewModel, because the item context does not carry the
                // style or command.
                var pageViewModelSource = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ScoreboardPlayerOnePageViewModel));

                var logoImage = new Image();
                logoImage.SetBinding(Image.SourceProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamLogoImageUrl));

                var championBadge = new Label { Text = "Champion" };
                // The badge is visible only while the bound value is true.
                championBadge.SetBinding(IsVisibleProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamIsEmpireReigningChamp));

                var teamNameLabel = new Label();
                teamNameLabel.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamName));
                teamNameLabel.SetBinding(StyleProperty, new Binding(nameof(ScoreboardPlayerOnePageViewModel.ThemedTeamNameLabelStyle), source: pageViewModelSource));

                var recordLabel = new Label();
                recordLabel.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamRecord));

                var projectedPointsLabel = new Label();
                projectedPointsLabel.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamProjectedFantasyPoints));

                var pmrLabel = new Label();
                pmrLabel.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamPMR));

                var fantasyPointsLabel = new Label();
                fantasyPointsLabel.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamFantasyPoints));

                var layout = new VerticalStackLayout
                {
                    Children =
                    {
                        logoImage,
                        championBadge,
                        teamNameLabel,
                        recordLabel,
                        projectedPointsLabel,
                        pmrLabel,
                        fantasyPointsLabel
                    }
                };

                var tapGesture = new TapGestureRecognizer();
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(ScoreboardPlayerOnePageViewModel.ShowTeamDetailsCommand), source: pageViewModelSource));
                // The path "." binds the whole item, so the command receives the tapped item
                // itself.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                // Attached to the stack, so a tap anywhere on the team's area fires the command.
                layout.GestureRecognizers.Add(tapGesture);

                return layout;
            });
        }
    }
}
