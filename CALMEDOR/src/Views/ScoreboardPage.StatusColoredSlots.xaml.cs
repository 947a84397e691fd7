/*
 * Builds the row template for one starting slot on a head-to-head scoreboard, showing each team's
 * player on opposite sides of a central slot label. Because the property is expression-bodied,
 * every read returns a new DataTemplate, and its factory builds a new set of views for each cell
 * it creates. Every binding path is resolved against the cell's binding context, reading through
 * its Team1Player and Team2Player objects and its SlotLabelShortened value. A five-column grid
 * mirrors the two sides, with a thin status-colored strip on each outer edge.
 */
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Droid.Models.WrapperModels;
using CALMEDOR.Shared.DTO;
using CALMEDOR.Shared.Enums;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views.PopupPages;
using Humanizer;
using Rg.Plugins.Popup.Extensions;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        // Row layout for a ScoreboardStartingSlotViewModel: team 1 player, slot label, team 2 player.
        private static DataTemplate StartingSlotTemplate => new DataTemplate(() =>
        {
            var team1StatusBar = new BoxView();
            // The strip sits in a 4-unit column, so this bound color shows as a narrow vertical
            // bar beside the player's details.
            team1StatusBar.SetBinding(BoxView.ColorProperty, "Team1Player.GameStatusColor");

            var team1NameLabel = new Label();
            team1NameLabel.SetBinding(Label.TextProperty, "Team1Player.FirstInitialAndLastName");
            // Every text label on this side binds TextColor to the same GameStatusTextColor path,
            // so the whole side changes tint together when that value changes.
            team1NameLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

            var team1PointsLabel = new Label();
            team1PointsLabel.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints");
            team1PointsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

            var team1StatsLabel = new Label();
            team1StatsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            team1StatsLabel.SetBinding(Label.TextProperty, "Team1Player.StatsText");

            var team1MatchScoreLabel = new Label();
            team1MatchScoreLabel.SetBinding(Label.TextProperty, "Team1Player.MatchScoreFormattedString");
            team1MatchScoreLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

            var team1GameStatusLabel = new Label();
            team1GameStatusLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            team1GameStatusLabel.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");

            var team1StatusIconLabel = new Label();
            team1StatusIconLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

            // Centered both ways because its Auto column shrinks to fit the text, leaving no spare
            // width to align within.
            var slotLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            slotLabel.SetBinding(Label.TextProperty, "SlotLabelShortened");

            var team2StatusBar = new BoxView();
            team2StatusBar.SetBinding(BoxView.ColorProperty, "Team2Player.GameStatusColor");

            var team2PointsLabel = new Label();
            team2PointsLabel.SetBinding(Label.TextProperty, "Team2Player.FantasyPoints");
            team2PointsLabel.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");

            // Team 2 labels align to End so their text sits against the right edge, mirroring team
            // 1's left-aligned column.
            var team2NameLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            team2NameLabel.SetBinding(Label.TextProperty, "Team2Player.FirstInitialAndLastName");
            team2NameLabel.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");

            var team2StatsLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            team2StatsLabel.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");
            team2StatsLabel.SetBinding(Label.TextProperty, "Team2Player.StatsText");

            var team2GameStatusLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            team2GameStatusLabel.SetBinding(Label.TextProperty, "Team2Player.GameStatusLabel");
            team2GameStatusLabel.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");

            var team2MatchScoreLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            team2MatchScoreLabel.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");
            team2MatchScoreLabel.SetBinding(Label.TextProperty, "Team2Player.MatchScoreFormattedString");

            var team2StatusIconLabel = new Label();
            team2StatusIconLabel.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");

            // Team 1 stacks name, points, stats, then match score, and ends with a horizontal row
            // holding the status text and icon; Spacing 0 keeps the lines tight.
            var team1Details = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    team1NameLabel,
                    team1PointsLabel,
                    team1StatsLabel,
                    team1MatchScoreLabel,
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { team1GameStatusLabel, team1StatusIconLabel } }
                }
            };

            // Team 2's order is not a mirror of team 1's: points come before the name, and the
            // match score and icon follow the status row. Edits to one side's layout therefore
            // need checking against the other.
            var team2Details = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    team2PointsLabel,
                    team2NameLabel,
                    team2StatsLabel,
                    new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End, Children = { team2GameStatusLabel } },
                    team2MatchScoreLabel,
                    team2StatusIconLabel
                }
            };

            // Both Star columns split the leftover width evenly, for example a 360-wide row with a
            // 40-wide slot label leaves (360 − 8 − 40 − column spacing) / 2 for each side.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(4) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(4) }
                }
            };
            // Grid.Children.Add takes the column before the row, so every view lands in row 0 and
            // uses columns 0 to 4 from left to right.
            grid.Children.Add(team1StatusBar, 0, 0);
            grid.Children.Add(team1Details, 1, 0);
            grid.Children.Add(slotLabel, 2, 0);
            grid.Children.Add(team2Details, 3, 0);
            grid.Children.Add(team2StatusBar, 4, 0);

            // The grid is wrapped in a ViewCell because a DataTemplate used for list items must
            // produce a Cell rather than a bare View.
            return new ViewCell { View = grid };
        });
    }
}
