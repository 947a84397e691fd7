using CALMEDOR.Constants;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Mopups.Services;

namespace CALMEDOR.Pages;

public partial class Playoffs6T3WPage : ContentPage
{
    private void ApplyMatch2Team1Style(View team1View)
    {
        team1View.SetBinding(StyleProperty, "Match2.Team1Style");
    }

    private View CreateMatch2Team2Row()
    {
        var seedingLabel = new Label();
        // String paths resolve against the BindingContext at runtime, so a misspelled path does
        // not throw and the label stays empty.
        seedingLabel.SetBinding(Label.TextProperty, "Match2.Team2Seeding");

        var teamNameLabel = new Label();
        teamNameLabel.SetBinding(Label.TextProperty, "Match2.Team2TeamName");
        teamNameLabel.SetBinding(StyleProperty, "Match2.Team2Style");

        var pointsLabel = new Label();
        pointsLabel.SetBinding(IsVisibleProperty, "Match2.DisplayPoints");
        pointsLabel.SetBinding(Label.TextProperty, "Match2.Team2Points");
        // Shares Team2Style so points match the team name.
        pointsLabel.SetBinding(StyleProperty, "Match2.Team2Style");

        return new HorizontalStackLayout
        {
            Children = { seedingLabel, teamNameLabel, pointsLabel }
        };
    }

    private View CreateByeWeekSection()
    {
        var byeWeeksList = new CollectionView();
        // nameof keeps this path tied to the view model, so renaming the property breaks the
        // build, not the binding.
        byeWeeksList.SetBinding(ItemsView.ItemsSourceProperty, nameof(Playoffs6T3WPageViewModel.ByeWeeksMatchups));

        var section = new VerticalStackLayout
        {
            Children = { byeWeeksList }
        };
        // Hiding the container hides the list with it.
        section.SetBinding(IsVisibleProperty, nameof(Playoffs6T3WPageViewModel.ShowByeWeekSection));

        return section;
    }
}
