/*
 * Builds in code, not XAML, the layout of each row in the draft room's available players list. The
 * template calls CreateAvailablePlayerCell each time it is instantiated. The resulting grid binds
 * its labels, images and stats section to the row item, a DraftRankedPlayerViewModel. Taps, the
 * action button and the visibility of the ADP and Rank columns bind instead to the nearest
 * ancestor whose BindingContext is a DraftRoomPageViewModel. Every command taken from the page
 * view model gets the row item as its parameter through a "." binding, so the page knows which
 * player was touched.
 */
using CommunityToolkit.Mvvm.Input;
using CALMEDOR;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Mopups.Interfaces;
using Mopups.Pages;
using System;
using System.Runtime.CompilerServices;


namespace CALMEDOR.Pages
{
    public partial class DraftRoomPage : ContentPage
    {
        /// <summary>
        /// One static instance serves every cell because it is resolved for each target element
        /// when that element's binding applies. The search walks up the visual tree for the first
        /// BindingContext of the given type, so these bindings yield nothing until the row sits
        /// under such a context.
        /// </summary>
        private static readonly RelativeBindingSource DraftRoomPageViewModelSource =
            new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DraftRoomPageViewModel));

        /// <summary>
        /// Created once per page instance. Each instantiation still runs the factory again, so no
        /// two rows share a view tree.
        /// </summary>
        public DataTemplate AvailablePlayersTemplate { get; } = new DataTemplate(CreateAvailablePlayerCell);

        /// <summary>
        /// Row 0 of the returned grid holds the player summary and row 1 the collapsible stats
        /// section.
        /// </summary>
        private static View CreateAvailablePlayerCell()
        {
            var cell = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };
            // The cell's height comes from the item rather than from its Auto rows. The view model
            // must change StatsSectionRowHeight whenever the stats section opens or closes, or the
            // cell will not resize to match.
            cell.SetBinding(VisualElement.HeightRequestProperty, nameof(DraftRankedPlayerViewModel.StatsSectionRowHeight));
            // Tapping anywhere on the cell toggles the stats section. The expand image and
            // headshot also attach taps bound to this same page command.
            cell.GestureRecognizers.Add(CreateViewModelTap(nameof(DraftRoomPageViewModel.ShowPlayerStatsSectionCommand)));

            // Column 2, the name stack, is the only star column, so it takes all spare width while
            // the other nine size to their content, with 10 units between columns.
            var playerRow = new Grid
            {
                ColumnSpacing = 10,
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                }
            };

            // Expand / collapse indicator for the stats section
            var expandCollapseImage = new Image { WidthRequest = 24, HeightRequest = 24, VerticalOptions = LayoutOptions.Center };
            expandCollapseImage.SetBinding(Image.SourceProperty, nameof(DraftRankedPlayerViewModel.StatsSectionExpandCollapseImageSource));
            expandCollapseImage.GestureRecognizers.Add(CreateViewModelTap(nameof(DraftRoomPageViewModel.ShowPlayerStatsSectionCommand)));
            playerRow.Add(expandCollapseImage, 0, 0);

            // Headshot
            var headshotImage = new Image { WidthRequest = 50, HeightRequest = 50, Aspect = Aspect.AspectFit, VerticalOptions = LayoutOptions.Center };
            headshotImage.SetBinding(Image.SourceProperty, nameof(DraftRankedPlayerViewModel.HeadshotImageUrl));
            headshotImage.GestureRecognizers.Add(CreateViewModelTap(nameof(DraftRoomPageViewModel.ShowPlayerStatsSectionCommand)));
            playerRow.Add(headshotImage, 1, 0);

            // Name and injury status
            var nameLabel = CreateBoundLabel(nameof(DraftRankedPlayerViewModel.FullName));
            // A tap on the name opens the player card rather than the stats section.
            nameLabel.GestureRecognizers.Add(CreateViewModelTap(nameof(DraftRoomPageViewModel.ShowPlayerCardCommand)));
            var injuryStatusLabel = CreateBoundLabel(nameof(DraftRankedPlayerViewModel.InjuryStatus));
            var nameStack = new VerticalStackLayout { VerticalOptions = LayoutOptions.Center };
            nameStack.Add(nameLabel);
            nameStack.Add(injuryStatusLabel);
            playerRow.Add(nameStack, 2, 0);

            // Position
            var positionLabel = CreateBoundLabel(nameof(DraftRankedPlayerViewModel.PositionLabel));
            // Whatever PositionColor holds is applied as the label's Style, so it must be a Style
            // value.
            positionLabel.SetBinding(Label.StyleProperty, nameof(DraftRankedPlayerViewModel.PositionColor));
            playerRow.Add(positionLabel, 3, 0);

            // Team and bye week
            playerRow.Add(CreateBoundLabel(nameof(DraftRankedPlayerViewModel.NFLTeam)), 4, 0);
            playerRow.Add(CreateBoundLabel(nameof(DraftRankedPlayerViewModel.ByeWeek)), 5, 0);

            // ADP
            var adpLabel = CreateBoundLabel(nameof(DraftRankedPlayerViewModel.ADP));
            // Visibility comes from the page view model, not the row, so one page setting shows or
            // hides the ADP column in every row at once.
            adpLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(DraftRoomPageViewModel.ShowADPColumnForAvailablePlayers), source: DraftRoomPageViewModelSource));
            playerRow.Add(adpLabel, 6, 0);

            // Rank
            var rankLabel = CreateBoundLabel(nameof(DraftRankedPlayerViewModel.Rank));
            // Works like the ADP column above, under the page's own Rank setting.
            rankLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(DraftRoomPageViewModel.ShowRankColumnForAvailablePlayers), source: DraftRoomPageViewModelSource));
            playerRow.Add(rankLabel, 7, 0);

            // Projected fantasy points
            playerRow.Add(CreateBoundLabel(nameof(DraftRankedPlayerViewModel.ProjectedFP)), 8, 0);

            // Action button
            var actionButton = new ImageButton { WidthRequest = 40, HeightRequest = 40, VerticalOptions = LayoutOptions.Center };
            actionButton.SetBinding(ImageButton.SourceProperty, nameof(DraftRankedPlayerViewModel.ActionButtonImageUrl));
            // The command is looked up on the page view model, since the row item has no action
            // command of its own.
            actionButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(DraftRoomPageViewModel.AvailablePlayerActionCommand), source: DraftRoomPageViewModelSource));
            // Passes the row item itself, so the shared page command can tell which player the
            // button belongs to.
            actionButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            playerRow.Add(actionButton, 9, 0);

            cell.Add(playerRow, 0, 0);

            // Stats section
            var statsSection = new VerticalStackLayout { Spacing = 5 };
            // Hidden until the row item's ShowPlayerStatsSection becomes true; it fills row 1 of
            // the cell.
            statsSection.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftRankedPlayerViewModel.ShowPlayerStatsSection));

            // Row 0 holds the two stats buttons and row 1 a thin bar under each button, which
            // marks the active view.
            var statsButtons = new Grid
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

            var projectedStatsButton = new Button { Text = "Projected" };
            // Each button calls a command on the row item, and its Style is bound so the view
            // model can highlight the selected button.
            projectedStatsButton.SetBinding(Button.CommandProperty, nameof(DraftRankedPlayerViewModel.ShowProjectedStatsCommand));
            projectedStatsButton.SetBinding(Button.StyleProperty, nameof(DraftRankedPlayerViewModel.ProjectedStatsButtonStyle));
            statsButtons.Add(projectedStatsButton, 0, 0);

            var previousSeasonStatsButton = new Button { Text = "Previous Season" };
            previousSeasonStatsButton.SetBinding(Button.CommandProperty, nameof(DraftRankedPlayerViewModel.ShowPreviousSeasonStatsCommand));
            previousSeasonStatsButton.SetBinding(Button.StyleProperty, nameof(DraftRankedPlayerViewModel.PreviousSeasonStatsButtonStyle));
            statsButtons.Add(previousSeasonStatsButton, 1, 0);

            // A 3-unit-high bar shown only while the row item's ShowProjectedStats is true.
            var projectedStatsIndicator = new BoxView { HeightRequest = 3 };
            projectedStatsIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftRankedPlayerViewModel.ShowProjectedStats));
            statsButtons.Add(projectedStatsIndicator, 0, 1);

            var previousSeasonStatsIndicator = new BoxView { HeightRequest = 3 };
            // Same as the projected bar above, but tied to ShowPreviousSeasonStats under the
            // second button.
            previousSeasonStatsIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftRankedPlayerViewModel.ShowPreviousSeasonStats));
            statsButtons.Add(previousSeasonStatsIndicator, 1, 1);

            statsSection.Add(statsButtons);

            var statsColumn6 = new ColumnDefinition(GridLength.Star);
            // The sixth column starts as Star, and its width is then taken from the item. This
            // lets the view model resize that one column while the first five stay equal star
            // shares.
            statsColumn6.SetBinding(ColumnDefinition.WidthProperty, nameof(DraftRankedPlayerViewModel.StatsCol6Width));

            var statsGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    statsColumn6
                },
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };

            // Entry i is placed in column i, so both path arrays must stay six long and in step
            // with statsGrid's six column definitions.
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

            // Headers go in row 0 and values in row 1. For example, StatsCol3Label lands at column
            // 2, row 0, and StatsCol3Value directly below it at column 2, row 1.
            for (int column = 0; column < statsLabelPaths.Length; column++)
            {
                statsGrid.Add(CreateBoundLabel(statsLabelPaths[column]), column, 0);
            }

            for (int column = 0; column < statsValuePaths.Length; column++)
            {
                statsGrid.Add(CreateBoundLabel(statsValuePaths[column]), column, 1);
            }

            statsSection.Add(statsGrid);

            // Places the stats section under the player summary row.
            cell.Add(statsSection, 0, 1);

            return cell;
        }

        /// <summary>
        /// The path is resolved against the label's inherited BindingContext, the row item. The
        /// text is centred in both directions to line up with the other columns.
        /// </summary>
        private static Label CreateBoundLabel(string path)
        {
            var label = new Label { VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        /// <summary>
        /// The command comes from the page view model through the shared relative source. The "."
        /// parameter resolves against the recognizer's BindingContext, which it inherits from the
        /// view it is attached to, so the page command receives that row's player.
        /// </summary>
        private static TapGestureRecognizer CreateViewModelTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: DraftRoomPageViewModelSource));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            return tap;
        }
    }
}
