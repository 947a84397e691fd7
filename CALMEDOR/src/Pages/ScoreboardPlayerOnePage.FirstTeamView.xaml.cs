/*
 * Builds, in code, the row view for one starting slot of a scoreboard, showing that slot's team
 * one player. The view is a four-column grid whose background and child elements all bind to
 * properties of the slot's Team1Player. No BindingContext is set here, so every binding resolves
 * against whatever ScoreboardStartingSlotViewModel the grid is given; its children inherit it.
 * Each binding reads through Team1Player with the null-conditional operator, so a slot without a
 * team one player yields null values instead of throwing.
 */
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Views;
using CALMEDOR.Communications;

namespace CALMEDOR.Pages
{
    /// <summary>
    /// Partial Class for the ScoreboardPlayerOnePage, which is a Content Page that lists the starting slots of a scoreboard
    /// </summary>
    public partial class ScoreboardPlayerOnePage : ContentPage
    {
        /// <summary>
        /// Builds the view of a starting slot showing its team one player
        /// </summary>
        private static View CreateTeamOnePlayerSlotView()
        {
            // Columns are position, headshot, player details and fantasy points; only the details
            // column is Star, so it takes whatever width the three Auto columns, sized to their
            // content, leave over.
            var slotGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            // The whole row is tinted by the player's game status, and left uncolored when there
            // is no player.
            slotGrid.SetBinding(VisualElement.BackgroundColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.GameStatusColor);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.Position);
            // Every text label binds the same GameStatusTextColor, so all text in the row changes
            // color together with the status background.
            positionLabel.SetBinding(Label.TextColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.GameStatusTextColor);

            var headshotImage = new Image();
            headshotImage.SetBinding(Image.SourceProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.HeadshotImageUrl);

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.GameStatusTextColor);
            nameLabel.SetBinding(Label.TextProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.FirstInitialAndLastName);

            var nflTeamLabel = new Label();
            nflTeamLabel.SetBinding(Label.TextColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.GameStatusTextColor);
            nflTeamLabel.SetBinding(Label.TextProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.NFLTeamFormattedStringLeadingSpace);

            var statsLabel = new Label();
            statsLabel.SetBinding(Label.TextColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.GameStatusTextColor);
            statsLabel.SetBinding(Label.TextProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.StatsText);

            var gameStatusLabel = new Label();
            gameStatusLabel.SetBinding(Label.TextColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.GameStatusTextColor);
            gameStatusLabel.SetBinding(Label.TextProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.GameStatusLabel);

            var fantasyPointsLabel = new Label();
            fantasyPointsLabel.SetBinding(Label.TextProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.FantasyPoints);
            fantasyPointsLabel.SetBinding(Label.TextColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player?.GameStatusTextColor);

            // The four detail lines stack top to bottom in this order within the single Star
            // column.
            var playerDetails = new VerticalStackLayout
            {
                Children = { nameLabel, nflTeamLabel, statsLabel, gameStatusLabel }
            };

            // Every child sits in row 0, and its column index matches the column order defined
            // above.
            slotGrid.Add(positionLabel, 0, 0);
            slotGrid.Add(headshotImage, 1, 0);
            slotGrid.Add(playerDetails, 2, 0);
            slotGrid.Add(fantasyPointsLabel, 3, 0);

            return slotGrid;
        }
    }
}
