/*
 * Builds the team-1 starting-row template in code. A factory lambda creates fresh views for each
 * row and binds every one of them to a property under Team1Player on the row's binding context. It
 * then nests the player and score labels in stack layouts and places all the pieces in a single
 * five-column grid.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace CALMEDOR.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ScoreboardPlayerOnePage : ContentPage
{
    // Row layout for a starting slot of team 1; the bound item is a ScoreboardStartingSlotViewModel.
    private static DataTemplate CreateTeam1StartingSlotTemplate()
    {
        // The lambda runs once for each row the list creates, so rows never share view instances.
        // Every binding path starts at Team1Player, so renaming that property breaks the whole
        // row.
        return new DataTemplate(() =>
        {
            // This strip has no text, so its bound color alone shows the game status beside the
            // position column.
            var statusBar = new BoxView { WidthRequest = 4 };
            statusBar.SetBinding(BoxView.ColorProperty, "Team1Player.GameStatusColor");

            var positionLabel = new Label { VerticalOptions = LayoutOptions.Center };
            positionLabel.SetBinding(Label.TextProperty, "Team1Player.Position");
            // The text labels share GameStatusTextColor, so the whole row changes tint together
            // when the game status changes.
            positionLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

            var headshotImage = new Image
            {
                WidthRequest = 40,
                HeightRequest = 40,
                Aspect = Aspect.AspectFit
            };
            headshotImage.SetBinding(Image.SourceProperty, "Team1Player.HeadshotImageUrl");

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            nameLabel.SetBinding(Label.TextProperty, "Team1Player.FirstInitialAndLastName");

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            teamLabel.SetBinding(Label.TextProperty, "Team1Player.NFLTeamFormattedStringLeadingSpace");

            var statsLabel = new Label();
            statsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            statsLabel.SetBinding(Label.TextProperty, "Team1Player.StatsText");

            var gameStatusLabel = new Label { HorizontalOptions = LayoutOptions.End };
            gameStatusLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            gameStatusLabel.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");

            var fantasyPointsLabel = new Label { HorizontalOptions = LayoutOptions.End };
            fantasyPointsLabel.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints");
            fantasyPointsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

            // This stack sets no spacing, so any gap between the name and the team must come from
            // the bound team string itself.
            var nameRow = new HorizontalStackLayout
            {
                Children = { nameLabel, teamLabel }
            };

            var playerDetails = new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { nameRow, statsLabel }
            };

            var scoreDetails = new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { gameStatusLabel, fantasyPointsLabel }
            };

            // Columns 0–2 and 4 size to their content, and column 3 takes whatever width remains.
            // The four gaps of 6 always use 24 units before that column gets anything.
            var grid = new Grid
            {
                ColumnSpacing = 6,
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };

            // The arguments are view, column and row. With no RowDefinitions, the grid has one
            // implicit row at index 0.
            grid.Add(statusBar, 0, 0);
            grid.Add(positionLabel, 1, 0);
            grid.Add(headshotImage, 2, 0);
            grid.Add(playerDetails, 3, 0);
            grid.Add(scoreDetails, 4, 0);

            return grid;
        });
    }
}
