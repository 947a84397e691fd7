/*
 * Builds the scoreboard area of the page in code as one vertical stack of labels, a header grid, a
 * three-tab stats menu, a stats detail panel and a matchups list. Text, visibility, colors,
 * styles, commands and item sources are all set through bindings, so the view model behind the
 * binding context drives every change. The view model's mode commands change the bound flags and
 * styles, which show or hide the underlines and sections. Paths starting with
 * MatchupScoreboardVMInstance reach into a nested object of that context.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Services;
using CALMEDOR.Communications;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;

namespace CALMEDOR.Pages;
public partial class ScoreboardPlayerOnePage : ContentPage
{

    /// <summary>
    /// Returns a new, unattached view tree on each call. The page's Resources must hold a
    /// DataTemplate under "StartingSlotTemplate", because the indexer and cast below throw if the
    /// key is missing or holds another type.
    /// </summary>
    View BuildScoreboardSections()
    {
        var projectedPointsLabel = new Label();
        // String paths are only resolved at runtime, so a misspelt segment leaves the label empty
        // instead of raising an error.
        projectedPointsLabel.SetBinding(Label.TextProperty, "MatchupScoreboardVMInstance.HomeTeamProjectedFantasyPoints");

        var pointsLabel = new Label();
        pointsLabel.SetBinding(Label.TextProperty, "MatchupScoreboardVMInstance.HomeTeamFantasyPoints");

        var teamHeader = new Grid();
        // nameof only produces the member name; the binding still resolves against whatever object
        // is the binding context when it applies.
        teamHeader.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardPlayerOnePageViewModel.ShowTeamHeader));
        teamHeader.SetBinding(VisualElement.BackgroundColorProperty, nameof(ScoreboardPlayerOnePageViewModel.ThemeColor2));

        // ColumnDefinition() defaults to star width, so the three tabs split the width evenly,
        // while the Auto rows size to the buttons and underlines.
        var statsMenu = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition(), new ColumnDefinition() },
            RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto) }
        };
        // Shares its visibility flag with statsDetailSection, so the menu and the panel it
        // controls appear and disappear together.
        statsMenu.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardPlayerOnePageViewModel.ShowStatsDetailLevelMenuSection));

        var lessStatsButton = new Button();
        lessStatsButton.SetBinding(Button.CommandProperty, nameof(ScoreboardPlayerOnePageViewModel.ShowLessStatsModeCommand));
        lessStatsButton.SetBinding(VisualElement.StyleProperty, nameof(ScoreboardPlayerOnePageViewModel.LessStatsButtonStyle));

        var moreStatsButton = new Button();
        moreStatsButton.SetBinding(Button.CommandProperty, nameof(ScoreboardPlayerOnePageViewModel.ShowMoreStatsModeCommand));
        moreStatsButton.SetBinding(VisualElement.StyleProperty, nameof(ScoreboardPlayerOnePageViewModel.MoreStatsButtonStyle));

        var teamScoresButton = new Button();
        teamScoresButton.SetBinding(Button.CommandProperty, nameof(ScoreboardPlayerOnePageViewModel.ShowTeamScoresModeCommand));
        teamScoresButton.SetBinding(VisualElement.StyleProperty, nameof(ScoreboardPlayerOnePageViewModel.TeamScoresButtonStyle));

        var lessStatsUnderline = new BoxView();
        lessStatsUnderline.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardPlayerOnePageViewModel.LessStatsUnderlineVisible));

        var moreStatsUnderline = new BoxView();
        moreStatsUnderline.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardPlayerOnePageViewModel.MoreStatsUnderlineVisible));

        var teamScoresUnderline = new BoxView();
        teamScoresUnderline.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardPlayerOnePageViewModel.TeamScoresUnderlineVisible));

        // Grid.Add takes column before row, so each button sits in row 0 of column 0, 1 or 2 with
        // its underline directly below it in row 1.
        statsMenu.Add(lessStatsButton, 0, 0);
        statsMenu.Add(moreStatsButton, 1, 0);
        statsMenu.Add(teamScoresButton, 2, 0);
        statsMenu.Add(lessStatsUnderline, 0, 1);
        statsMenu.Add(moreStatsUnderline, 1, 1);
        statsMenu.Add(teamScoresUnderline, 2, 1);

        var statsDetailSection = new VerticalStackLayout();
        statsDetailSection.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardPlayerOnePageViewModel.ShowStatsDetailLevelMenuSection));
        statsDetailSection.SetBinding(VisualElement.BackgroundColorProperty, nameof(ScoreboardPlayerOnePageViewModel.ThemeColor2));

        var showMyTeamSection = new VerticalStackLayout();
        // Placed first in the detail panel, so its button shows above both stats sections whenever
        // DisplayShowMyTeamSection is true.
        showMyTeamSection.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardPlayerOnePageViewModel.DisplayShowMyTeamSection));

        var showMyTeamButton = new Button();
        showMyTeamButton.SetBinding(Button.CommandProperty, nameof(ScoreboardPlayerOnePageViewModel.ShowMyTeamCommand));
        showMyTeamSection.Add(showMyTeamButton);

        var lessStatsSection = new VerticalStackLayout();
        lessStatsSection.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardPlayerOnePageViewModel.ShowTeamDetailsLessStats));
        lessStatsSection.SetBinding(VisualElement.BackgroundColorProperty, nameof(ScoreboardPlayerOnePageViewModel.ThemeColor1));

        // Starting and bench lists use the same item template, and the more-stats section below
        // repeats the same sources; the two sections differ only in their visibility flag and
        // background binding.
        var lessStatsStartingSlots = new CollectionView { ItemTemplate = (DataTemplate)Resources["StartingSlotTemplate"] };
        lessStatsStartingSlots.SetBinding(ItemsView.ItemsSourceProperty, "MatchupScoreboardVMInstance.StartingSlots");
        var lessStatsBenchSlots = new CollectionView { ItemTemplate = (DataTemplate)Resources["StartingSlotTemplate"] };
        lessStatsBenchSlots.SetBinding(ItemsView.ItemsSourceProperty, "MatchupScoreboardVMInstance.BenchSlots");
        lessStatsSection.Add(lessStatsStartingSlots);
        lessStatsSection.Add(lessStatsBenchSlots);

        var moreStatsSection = new VerticalStackLayout();
        moreStatsSection.SetBinding(VisualElement.IsVisibleProperty, nameof(ScoreboardPlayerOnePageViewModel.ShowTeamDetailsMoreStats));

        var moreStatsStartingSlots = new CollectionView { ItemTemplate = (DataTemplate)Resources["StartingSlotTemplate"] };
        moreStatsStartingSlots.SetBinding(ItemsView.ItemsSourceProperty, "MatchupScoreboardVMInstance.StartingSlots");
        var moreStatsBenchSlots = new CollectionView { ItemTemplate = (DataTemplate)Resources["StartingSlotTemplate"] };
        moreStatsBenchSlots.SetBinding(ItemsView.ItemsSourceProperty, "MatchupScoreboardVMInstance.BenchSlots");
        moreStatsSection.Add(moreStatsStartingSlots);
        moreStatsSection.Add(moreStatsBenchSlots);

        // Kept outside statsDetailSection, so the matchups stay visible even when the detail panel
        // is hidden.
        var matchupsList = new CollectionView { ItemTemplate = CreateHomeTeamTemplate() };
        matchupsList.SetBinding(ItemsView.ItemsSourceProperty, nameof(ScoreboardPlayerOnePageViewModel.Matchups));

        // Insertion order sets the vertical order within the detail panel.
        statsDetailSection.Add(showMyTeamSection);
        statsDetailSection.Add(lessStatsSection);
        statsDetailSection.Add(moreStatsSection);

        // The collection initializer adds the children top to bottom in the listed order.
        return new VerticalStackLayout
        {
            projectedPointsLabel,
            pointsLabel,
            teamHeader,
            statsMenu,
            statsDetailSection,
            matchupsList
        };
    }
}
