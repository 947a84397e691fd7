/*
 * Builds in code the visual tree for each available-player row in the draft room list. Each row is
 * a two-row grid. The top row is a summary line with the player's details, ADP, rank, projected
 * points and an action button; the bottom row is a stats section that can be shown or hidden, with
 * two tabs over a six-column grid of labels and values. Plain-path bindings resolve against the
 * row's own DraftRankedPlayerViewModel item. Page commands and column toggles resolve through a
 * relative source to the ancestor DraftRoomPlayerOnePageViewModel. CreatePlayerTap connects taps
 * to those page commands and passes the tapped item as the parameter.
 */
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : ContentPage
{
    private static DataTemplate CreateAvailablePlayerItemTemplate()
    {
        // The factory lambda runs once for each realized item, so every row gets its own elements
        // and its own relative source; building any element outside the lambda would make rows
        // share it.
        return new DataTemplate(() =>
        {
            // FindAncestorBindingContext walks up the visual tree to the first ancestor whose
            // BindingContext is a DraftRoomPlayerOnePageViewModel. Bindings that use this source
            // only resolve once the row is attached under the page.
            var pageViewModel = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DraftRoomPlayerOnePageViewModel));

            var root = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };
            // The row height comes from the item, so each player can have its own height, for
            // example a taller row while its stats section is shown.
            root.SetBinding(VisualElement.HeightRequestProperty, nameof(DraftRankedPlayerViewModel.StatsSectionRowHeight));
            // A tap on the row container sends the item to the page's
            // ShowPlayerStatsSectionCommand.
            root.GestureRecognizers.Add(CreatePlayerTap(pageViewModel, nameof(DraftRoomPlayerOnePageViewModel.ShowPlayerStatsSectionCommand)));

            // Of the seven columns, only column 2 is Star, so the name and info block takes the
            // leftover width while the other columns size to their content.
            var playerRow = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                }
            };

            var expandCollapseImage = new Image();
            expandCollapseImage.SetBinding(Image.SourceProperty, nameof(DraftRankedPlayerViewModel.StatsSectionExpandCollapseImageSource));
            // The expand/collapse image and the headshot carry their own recognizers for the same
            // stats command, so tapping them also toggles that player's stats.
            expandCollapseImage.GestureRecognizers.Add(CreatePlayerTap(pageViewModel, nameof(DraftRoomPlayerOnePageViewModel.ShowPlayerStatsSectionCommand)));
            playerRow.Add(expandCollapseImage, 0, 0);

            var headshotImage = new Image();
            headshotImage.SetBinding(Image.SourceProperty, nameof(DraftRankedPlayerViewModel.HeadshotImageUrl));
            headshotImage.GestureRecognizers.Add(CreatePlayerTap(pageViewModel, nameof(DraftRoomPlayerOnePageViewModel.ShowPlayerStatsSectionCommand)));
            playerRow.Add(headshotImage, 1, 0);

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, nameof(DraftRankedPlayerViewModel.FullName));
            // Unlike the images, tapping the name sends the item to ShowPlayerCardCommand instead
            // of the stats command.
            nameLabel.GestureRecognizers.Add(CreatePlayerTap(pageViewModel, nameof(DraftRoomPlayerOnePageViewModel.ShowPlayerCardCommand)));

            var injuryLabel = new Label();
            injuryLabel.SetBinding(Label.TextProperty, nameof(DraftRankedPlayerViewModel.InjuryStatus));

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, nameof(DraftRankedPlayerViewModel.PositionLabel));
            // The binding targets Style, so PositionColor must yield a Style object rather than a
            // colour value.
            positionLabel.SetBinding(NavigableElement.StyleProperty, nameof(DraftRankedPlayerViewModel.PositionColor));

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, nameof(DraftRankedPlayerViewModel.NFLTeam));

            var byeWeekLabel = new Label();
            byeWeekLabel.SetBinding(Label.TextProperty, nameof(DraftRankedPlayerViewModel.ByeWeek));

            var playerInfo = new VerticalStackLayout
            {
                Children =
                {
                    new HorizontalStackLayout { Children = { nameLabel, injuryLabel } },
                    new HorizontalStackLayout { Children = { positionLabel, teamLabel, byeWeekLabel } }
                }
            };
            playerRow.Add(playerInfo, 2, 0);

            var adpLabel = new Label();
            adpLabel.SetBinding(Label.TextProperty, nameof(DraftRankedPlayerViewModel.ADP));
            // Visibility binds to the page view model, not to the item, so one page-level flag
            // shows or hides the ADP column in every row at once. The rank column below works the
            // same way.
            adpLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(DraftRoomPlayerOnePageViewModel.ShowADPColumnForAvailablePlayers), source: pageViewModel));
            playerRow.Add(adpLabel, 3, 0);

            var rankLabel = new Label();
            rankLabel.SetBinding(Label.TextProperty, nameof(DraftRankedPlayerViewModel.Rank));
            rankLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(DraftRoomPlayerOnePageViewModel.ShowRankColumnForAvailablePlayers), source: pageViewModel));
            playerRow.Add(rankLabel, 4, 0);

            var projectedPointsLabel = new Label();
            projectedPointsLabel.SetBinding(Label.TextProperty, nameof(DraftRankedPlayerViewModel.ProjectedFP));
            playerRow.Add(projectedPointsLabel, 5, 0);

            var actionButton = new ImageButton();
            actionButton.SetBinding(ImageButton.SourceProperty, nameof(DraftRankedPlayerViewModel.ActionButtonImageUrl));
            // The command lives on the page view model, and the "." parameter passes this row's
            // item, so one shared command knows which player was acted on.
            actionButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(DraftRoomPlayerOnePageViewModel.AvailablePlayerActionCommand), source: pageViewModel));
            actionButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            playerRow.Add(actionButton, 6, 0);

            root.Add(playerRow, 0, 0);

            var statsSection = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };
            // Shown or hidden per item, so expanding one player's stats leaves the other rows
            // unchanged.
            statsSection.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftRankedPlayerViewModel.ShowPlayerStatsSection));

            var projectedStatsButton = new Button();
            // These tab commands are bound on the item itself rather than through the page source,
            // so each player switches its own tab state.
            projectedStatsButton.SetBinding(Button.CommandProperty, nameof(DraftRankedPlayerViewModel.ShowProjectedStatsCommand));
            projectedStatsButton.SetBinding(NavigableElement.StyleProperty, nameof(DraftRankedPlayerViewModel.ProjectedStatsButtonStyle));

            var previousSeasonStatsButton = new Button();
            previousSeasonStatsButton.SetBinding(Button.CommandProperty, nameof(DraftRankedPlayerViewModel.ShowPreviousSeasonStatsCommand));
            previousSeasonStatsButton.SetBinding(NavigableElement.StyleProperty, nameof(DraftRankedPlayerViewModel.PreviousSeasonStatsButtonStyle));

            // A 2-unit bar under each tab; its visibility follows the item's flag, marking which
            // stats view is active.
            var projectedStatsIndicator = new BoxView { HeightRequest = 2 };
            projectedStatsIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftRankedPlayerViewModel.ShowProjectedStats));

            var previousSeasonStatsIndicator = new BoxView { HeightRequest = 2 };
            previousSeasonStatsIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftRankedPlayerViewModel.ShowPreviousSeasonStats));

            var statsTabs = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)
                },
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };
            // Buttons sit in row 0 and their indicator bars in row 1 of the same column, so each
            // bar lines up under its own tab.
            statsTabs.Add(projectedStatsButton, 0, 0);
            statsTabs.Add(previousSeasonStatsButton, 1, 0);
            statsTabs.Add(projectedStatsIndicator, 0, 1);
            statsTabs.Add(previousSeasonStatsIndicator, 1, 1);
            statsSection.Add(statsTabs, 0, 0);

            // The sixth column's width comes from the item, so it can differ per player, while the
            // first five columns split the remaining width equally.
            var sixthStatsColumn = new ColumnDefinition();
            sixthStatsColumn.SetBinding(ColumnDefinition.WidthProperty, nameof(DraftRankedPlayerViewModel.StatsCol6Width));

            var statsGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    sixthStatsColumn
                },
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };

            // The label and value path arrays are parallel, and each index is a grid column. Both
            // arrays must keep the same length as statsGrid's six column definitions.
            string[] statsLabelPaths =
            {
                nameof(DraftRankedPlayerViewModel.StatsCol1Label),
                nameof(DraftRankedPlayerViewModel.StatsCol2Label),
                nameof(DraftRankedPlayerViewModel.StatsCol3Label),
                nameof(DraftRankedPlayerViewModel.StatsCol4Label),
                nameof(DraftRankedPlayerViewModel.StatsCol5Label),
                nameof(DraftRankedPlayerViewModel.StatsCol6Label)
            };
            string[] statsValuePaths =
            {
                nameof(DraftRankedPlayerViewModel.StatsCol1Value),
                nameof(DraftRankedPlayerViewModel.StatsCol2Value),
                nameof(DraftRankedPlayerViewModel.StatsCol3Value),
                nameof(DraftRankedPlayerViewModel.StatsCol4Value),
                nameof(DraftRankedPlayerViewModel.StatsCol5Value),
                nameof(DraftRankedPlayerViewModel.StatsCol6Value)
            };

            // Headers fill row 0 and values fill row 1. For example, column 2 binds StatsCol3Label
            // at cell (2,0), and the second loop binds StatsCol3Value at cell (2,1).
            for (int column = 0; column < statsLabelPaths.Length; column++)
            {
                var headerLabel = new Label();
                headerLabel.SetBinding(Label.TextProperty, statsLabelPaths[column]);
                statsGrid.Add(headerLabel, column, 0);
            }

            for (int column = 0; column < statsValuePaths.Length; column++)
            {
                var valueLabel = new Label();
                valueLabel.SetBinding(Label.TextProperty, statsValuePaths[column]);
                statsGrid.Add(valueLabel, column, 1);
            }

            // The stats grid goes under the tabs in the section's second row, and the whole
            // section goes in the root's second row below the summary line.
            statsSection.Add(statsGrid, 0, 1);
            root.Add(statsSection, 0, 1);

            return root;
        });
    }

    /// <summary>
    /// Returns a new recognizer on each call, so every element gets its own instance. The command
    /// is looked up by path on the page view model, and the "." parameter resolves to the row's
    /// item through the binding context the recognizer inherits.
    /// </summary>
    private static TapGestureRecognizer CreatePlayerTap(RelativeBindingSource pageViewModel, string commandPath)
    {
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: pageViewModel));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        return tap;
    }
}
