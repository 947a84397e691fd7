/*
 * Builds playoff match views in code, with every value taken from bindings on the page's binding
 * context. Each match view stacks a button above two team rows, and each row places a seed, a team
 * name and a points cell side by side. Binding paths are composed from the match and team names,
 * so each property must exist on the bound object for its label to show data.
 */
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class PlayoffsDYNCONPage : ContentPage
    {
        private View CreateMatch1Team2Points()
        {
            return CreatePointsCell("Match1", "Team2");
        }

        private View CreateMatch2View()
        {
            return CreateMatchView("Match2", "Match2Label");
        }

        private View CreateMatch3View()
        {
            var match3 = CreateMatchView("Match3", "Match3Label");
            // Match3 is hidden or shown by ShowMatchup3, on top of its ordinary bindings.
            match3.SetBinding(VisualElement.IsVisibleProperty, "ShowMatchup3");
            return match3;
        }

        private View CreateMatchView(string match, string labelPath)
        {
            var details = new Button();
            details.SetBinding(Button.TextProperty, labelPath);
            details.SetBinding(Button.CommandProperty, "ShowMatchupCommand");
            // The path is the match name itself, so the command receives the bound match object
            // (for example Match2), not the string.
            details.SetBinding(Button.CommandParameterProperty, match);

            return new StackLayout
            {
                Children =
                {
                    details,
                    CreateTeamRow(match, "Team1"),
                    CreateTeamRow(match, "Team2")
                }
            };
        }

        private View CreateTeamRow(string match, string team)
        {
            var seed = new Label();
            // For example, match "Match2" and team "Team1" give the path "Match2.Team1Seeding".
            seed.SetBinding(Label.TextProperty, $"{match}.{team}Seeding");

            var name = new Label();
            name.SetBinding(Label.TextProperty, $"{match}.{team}TeamName");
            name.SetBinding(VisualElement.StyleProperty, $"{match}.{team}Style");

            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    seed,
                    name,
                    CreatePointsCell(match, team)
                }
            };
        }

        private View CreatePointsCell(string match, string team)
        {
            var points = new Label();
            points.SetBinding(Label.TextProperty, $"{match}.{team}Points");
            // Uses the same Style path as the team name, so the name and the points share one
            // style.
            points.SetBinding(VisualElement.StyleProperty, $"{match}.{team}Style");

            var cell = new Frame { Content = points };
            // DisplayPoints hides the whole frame, not just the label text.
            cell.SetBinding(VisualElement.IsVisibleProperty, $"{match}.DisplayPoints");
            return cell;
        }
    }
}
