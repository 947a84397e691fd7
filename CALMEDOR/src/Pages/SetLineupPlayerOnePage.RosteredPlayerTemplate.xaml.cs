/*
 * Builds, in code rather than XAML, the template for one rostered-player row on the lineup page.
 * The template is a four-column grid: a position slot button, a move control, a headshot, and
 * three stacked text rows. Taps on the slot, move and lock controls send the row's own player view
 * model to the page's MovePlayerCommand. Taps on the headshot and name send it to
 * ShowPlayerCardCommand. Labels, styles, visibility and widths all come from bindings to the row's
 * player view model.
 */
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.PlatformConfiguration;
using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class SetLineupPlayerOnePage : ContentPage
{
    /// <summary>
    /// Page-level view model; the template factory below does not read this field and is passed its
    /// view model as an argument instead.
    /// </summary>
    private readonly SetLineupPlayerOnePageViewModel _viewModel;

    /// <summary>
    /// Static, so the page view model must be handed in explicitly; it is captured by the factory
    /// closure and shared by every row the template creates.
    /// </summary>
    private static DataTemplate CreateRosteredPlayerTemplate(SetLineupPlayerOnePageViewModel viewModel)
    {
        // Each realized row runs this factory and gets its own views. Every binding without an
        // explicit source resolves against that row's RosteredPlayerViewModel. The page view model
        // is captured as the source of the row's move and player card commands.
        return new DataTemplate(() =>
        {
            // The first three columns size to their content and the last takes the remaining
            // width. Columns 0 to 2 are used only in row 0, while column 3 holds a separate text
            // line in each of the three rows.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                },
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                },
            };

            var positionSlotButton = new Button();
            positionSlotButton.SetBinding(Button.CommandProperty, new Binding(nameof(SetLineupPlayerOnePageViewModel.MovePlayerCommand), source: viewModel));
            positionSlotButton.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerViewModel.PositionSlotButtonStyle));
            // Binding the parameter to "." passes the whole row view model, so the move command
            // knows which player was tapped.
            positionSlotButton.SetBinding(Button.CommandParameterProperty, ".");
            positionSlotButton.SetBinding(Button.TextProperty, nameof(RosteredPlayerViewModel.BenchPositionLabel));
            grid.Add(positionSlotButton, 0, 0);

            var moveLabel = new Label();
            // The label's look comes from a bound style, so the view model can change how the move
            // control appears per player without touching this template.
            moveLabel.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerViewModel.LineupMoveButtonTextStyle));
            var moveLabelTap = new TapGestureRecognizer();
            moveLabelTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(SetLineupPlayerOnePageViewModel.MovePlayerCommand), source: viewModel));
            moveLabelTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            moveLabel.GestureRecognizers.Add(moveLabelTap);
            moveLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(RosteredPlayerViewModel.ShowMoveButton));

            // The border has its own tap recognizer with the same command and parameter. A tap on
            // the border area outside the label therefore still triggers a move.
            var moveBorder = new Border { Content = moveLabel };
            var moveBorderTap = new TapGestureRecognizer();
            moveBorderTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(SetLineupPlayerOnePageViewModel.MovePlayerCommand), source: viewModel));
            moveBorderTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            moveBorder.GestureRecognizers.Add(moveBorderTap);
            // The border and its label share the ShowMoveButton flag, so the whole move control
            // hides or shows as one unit.
            moveBorder.SetBinding(VisualElement.IsVisibleProperty, nameof(RosteredPlayerViewModel.ShowMoveButton));
            grid.Add(moveBorder, 1, 0);

            var lockedImage = new Image();
            var lockedImageTap = new TapGestureRecognizer();
            lockedImageTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(SetLineupPlayerOnePageViewModel.MovePlayerCommand), source: viewModel));
            lockedImageTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            lockedImage.GestureRecognizers.Add(lockedImageTap);
            lockedImage.SetBinding(VisualElement.IsVisibleProperty, nameof(RosteredPlayerViewModel.ShowLockedImage));
            // The lock image sits in the same cell (1, 0) as the move border and overlaps it.
            // Which of the two is visible depends on ShowMoveButton and ShowLockedImage. Tapping
            // the lock still routes to MovePlayerCommand with this row.
            grid.Add(lockedImage, 1, 0);

            var headshotImage = new Image();
            var headshotImageTap = new TapGestureRecognizer();
            // The headshot opens the player card instead of moving the player; the name label
            // below does the same.
            headshotImageTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(SetLineupPlayerOnePageViewModel.ShowPlayerCardCommand), source: viewModel));
            headshotImageTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            headshotImage.GestureRecognizers.Add(headshotImageTap);
            headshotImage.SetBinding(Image.SourceProperty, nameof(RosteredPlayerViewModel.HeadshotImageUrl));
            grid.Add(headshotImage, 2, 0);

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.FirstInitialAndLastName));
            // Capping the name's width keeps a long name from pushing the injury label that
            // follows it in the same row out of view.
            nameLabel.SetBinding(VisualElement.MaximumWidthRequestProperty, nameof(RosteredPlayerViewModel.MaxColumnWidthForNameAndInjury));
            var nameTap = new TapGestureRecognizer();
            nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(SetLineupPlayerOnePageViewModel.ShowPlayerCardCommand), source: viewModel));
            nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            nameLabel.GestureRecognizers.Add(nameTap);

            var injuryLabel = new Label();
            injuryLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.InjuryStatus), BindingMode.TwoWay);

            // The name and injury status sit side by side in column 3 of the first row, to the
            // right of the headshot.
            var nameRow = new HorizontalStackLayout { nameLabel, injuryLabel };
            grid.Add(nameRow, 3, 0);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.Position));
            positionLabel.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerViewModel.PositionColorStyle));

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.NFLTeam));

            var opponentLabel = new Label();
            opponentLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.NextGameOpponent));

            var kickoffLabel = new Label();
            kickoffLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.NextGameKickoff));

            var byeWeekLabel = new Label();
            byeWeekLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.ByeWeek));

            // The child order here is the left-to-right display order of position, team, opponent,
            // kickoff and bye week on the second line.
            var gameRow = new HorizontalStackLayout { positionLabel, teamLabel, opponentLabel, kickoffLabel, byeWeekLabel };
            grid.Add(gameRow, 3, 1);

            var projectedLabel = new Label();
            projectedLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.ProjectedFantasyPointsLabel));

            var positionRankLabel = new Label();
            positionRankLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.PositionRank));

            var opponentRankLabel = new Label();
            opponentRankLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.OpponentPositionRank));

            var startingLabel = new Label();
            startingLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.StartingPercentage));

            var ownedLabel = new Label();
            ownedLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.OwnedPercentage));

            var averageLabel = new Label();
            averageLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.AvgFP));

            var lastWeekLabel = new Label();
            lastWeekLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.LastWeekFP));

            // The seven stat labels form the third line in column 3, in this order.
            var statsRow = new HorizontalStackLayout
            {
                projectedLabel,
                positionRankLabel,
                opponentRankLabel,
                startingLabel,
                ownedLabel,
                averageLabel,
                lastWeekLabel,
            };
            grid.Add(statsRow, 3, 2);

            // The grid is the root view of one row, and each call of the factory returns a new
            // one.
            return grid;
        });
    }
}
