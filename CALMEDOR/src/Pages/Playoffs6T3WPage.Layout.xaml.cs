/*
 * Lays out the playoff page in code, with every control bound by name or dotted path to the page's
 * binding context, so all values and commands come from the view model. The view model's week
 * navigation drives what the two shared match views and the bye section display. Match 2 team rows
 * use dotted paths through Match2 rather than its own context.
 */
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Mopups.Services;

namespace CALMEDOR.Pages;

public partial class Playoffs6T3WPage : ContentPage
{
    /// <summary>
    /// Builds the page in code, as Playoffs4T2WPage does: the two matches of the viewed week, then
    /// the teams on a bye in week 15.
    /// </summary>
    private void InitializeComponent()
    {
        var backButton = new Button { Text = "Back" };
        backButton.SetBinding(Button.CommandProperty, nameof(Playoffs6T3WPageViewModel.BackCommand));

        var rosterButton = new Button { Text = "Roster" };
        rosterButton.SetBinding(Button.CommandProperty, nameof(Playoffs6T3WPageViewModel.ShowRosterCommand));

        var liveScoringButton = new Button { Text = "Live Scoring" };
        liveScoringButton.SetBinding(Button.CommandProperty, nameof(Playoffs6T3WPageViewModel.ShowLiveScoringCommand));

        var leagueButton = new Button { Text = "League" };
        leagueButton.SetBinding(Button.CommandProperty, nameof(Playoffs6T3WPageViewModel.ShowLeagueCommand));

        var previousWeekButton = new Button { Text = "<" };
        previousWeekButton.SetBinding(Button.CommandProperty, nameof(Playoffs6T3WPageViewModel.ShowPreviousWeekCommand));

        var viewingWeekLabel = new Label();
        viewingWeekLabel.SetBinding(Label.TextProperty, nameof(Playoffs6T3WPageViewModel.ViewingWeek));

        var nextWeekButton = new Button { Text = ">" };
        nextWeekButton.SetBinding(Button.CommandProperty, nameof(Playoffs6T3WPageViewModel.ShowNextWeekCommand));

        Content = new ScrollView
        {
            Content = new VerticalStackLayout
            {
                Children =
                {
                    new HorizontalStackLayout { Children = { backButton, rosterButton, liveScoringButton, leagueButton } },
                    new HorizontalStackLayout { Children = { previousWeekButton, viewingWeekLabel, nextWeekButton } },
                    Playoffs4T2WPage.CreateMatchView(nameof(Playoffs6T3WPageViewModel.Match1Label), nameof(Playoffs6T3WPageViewModel.Match1)),
                    Playoffs4T2WPage.CreateMatchView(nameof(Playoffs6T3WPageViewModel.Match2Label), nameof(Playoffs6T3WPageViewModel.Match2)),
                    CreateByeWeekSection()
                }
            }
        };
    }

    private void ApplyMatch2Team1Style(View team1View)
    {
        // The dotted path reads Team1Style from the context's Match2 object.
        team1View.SetBinding(StyleProperty, "Match2.Team1Style");
    }

    private View CreateMatch2Team2Row()
    {
        var seedingLabel = new Label();
        seedingLabel.SetBinding(Label.TextProperty, "Match2.Team2Seeding");

        var teamNameLabel = new Label();
        teamNameLabel.SetBinding(Label.TextProperty, "Match2.Team2TeamName");
        // The name and the points share Team2Style so both render alike.
        teamNameLabel.SetBinding(StyleProperty, "Match2.Team2Style");

        var pointsLabel = new Label();
        // The points stay hidden while DisplayPoints is false, though their text and style are
        // still bound.
        pointsLabel.SetBinding(IsVisibleProperty, "Match2.DisplayPoints");
        pointsLabel.SetBinding(Label.TextProperty, "Match2.Team2Points");
        pointsLabel.SetBinding(StyleProperty, "Match2.Team2Style");

        return new HorizontalStackLayout
        {
            Children = { seedingLabel, teamNameLabel, pointsLabel }
        };
    }

    private View CreateByeWeekSection()
    {
        var byeWeeksList = new CollectionView();
        byeWeeksList.ItemTemplate = new DataTemplate(() =>
        {
            var teamNameLabel = new Label();
            // Each bye item shows only its Team1TeamName.
            teamNameLabel.SetBinding(Label.TextProperty, nameof(PlayoffMatch.Team1TeamName));
            return teamNameLabel;
        });
        byeWeeksList.SetBinding(ItemsView.ItemsSourceProperty, nameof(Playoffs6T3WPageViewModel.ByeWeeksMatchups));

        var section = new VerticalStackLayout
        {
            Children = { byeWeeksList }
        };
        // Hides the whole section, list included, when ShowByeWeekSection is false.
        section.SetBinding(IsVisibleProperty, nameof(Playoffs6T3WPageViewModel.ShowByeWeekSection));

        return section;
    }
}
