/*
 * Builds, in code, the item template that draws the first team's player in one scoreboard row.
 * Each grid it creates binds against an item that has a Team1Player property, so every binding
 * path starts from that player. The grid has four columns: position, headshot, name with status,
 * and fantasy points. Position, headshot and points span both rows, while the name line sits above
 * the game status line.
 */
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Views;
using CALMEDOR.Communications;
using Mopups.Pages;
using Plugin.Maui.Audio;
using System.Timers;

namespace CALMEDOR.Pages;

public partial class ScoreboardChopPage : ContentPage
{
    /// <summary>
    /// Returns a new template on each call. The grid-building lambda is deferred and runs each time
    /// the template creates content for an item.
    /// </summary>
    private static DataTemplate CreateTeam1PlayerTemplate()
    {
        return new DataTemplate(() =>
        {
            // The Star column takes the width left over, so the name and status text absorb size
            // changes while the Auto columns on either side keep their content width.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnSpacing = 4,
                Padding = new Thickness(4)
            };
            // The nameof concatenation yields the path "Team1Player.GameStatusColor", the same
            // form as the literal string paths below. Only this binding is checked by the compiler
            // if those properties are renamed.
            grid.SetBinding(VisualElement.BackgroundColorProperty, nameof(ScoreboardStartingSlotViewModel.Team1Player) + "." + nameof(ScoreboardPlayerViewModel.GameStatusColor));

            var positionLabel = new Label { VerticalOptions = LayoutOptions.Center };
            positionLabel.SetBinding(Label.TextProperty, "Team1Player.Position");
            positionLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            grid.Add(positionLabel, 0, 0);
            // Spanning both rows centres the position beside the two text lines instead of only
            // the first one.
            Grid.SetRowSpan(positionLabel, 2);

            var headshotImage = new Image { WidthRequest = 40, HeightRequest = 40, Aspect = Aspect.AspectFit };
            headshotImage.SetBinding(Image.SourceProperty, "Team1Player.HeadshotImageUrl");
            grid.Add(headshotImage, 1, 0);
            Grid.SetRowSpan(headshotImage, 2);

            var nameLabel = new Label { FontAttributes = FontAttributes.Bold };
            nameLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            nameLabel.SetBinding(Label.TextProperty, "Team1Player.FirstInitialAndLastName");

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            teamLabel.SetBinding(Label.TextProperty, "Team1Player.NFLTeamFormattedStringLeadingSpace");

            // The horizontal stack keeps the team text directly after the name within a single
            // grid cell.
            var nameStack = new HorizontalStackLayout { Children = { nameLabel, teamLabel } };
            grid.Add(nameStack, 2, 0);

            var gameStatusLabel = new Label { FontSize = 12 };
            gameStatusLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            gameStatusLabel.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");
            // Row 1 of the Star column puts the status under the name line.
            grid.Add(gameStatusLabel, 2, 1);

            // End alignment keeps the points flush right in their Auto column.
            var fantasyPointsLabel = new Label { VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.End };
            fantasyPointsLabel.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints");
            fantasyPointsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            grid.Add(fantasyPointsLabel, 3, 0);
            Grid.SetRowSpan(fantasyPointsLabel, 2);

            return grid;
        });
    }
}
