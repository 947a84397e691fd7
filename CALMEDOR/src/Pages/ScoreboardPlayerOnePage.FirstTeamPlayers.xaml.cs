/*
 * Builds, in code, the list-row template that shows the first team's player for a scoreboard
 * starting slot. Each time the template is instantiated, the factory creates a fresh five-column
 * grid whose controls all bind through the slot's Team1Player, so a row shows whichever slot
 * becomes its binding context. One status text-color property tints the position, name, team,
 * status and points text together.
 */
using CommunityToolkit.Mvvm.Messaging;
using FFImageLoading.Maui;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.Views;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Microsoft.Maui.ApplicationModel;
using Mopups.Interfaces;
using Mopups.Pages;
using Mopups.Services;
using Newtonsoft.Json;
using System.Runtime.Intrinsics.Arm;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Inputs;

namespace CALMEDOR.Pages;

public partial class ScoreboardPlayerOnePage : ContentPage
{
    /// <summary>
    /// Static, so it captures no page state and returns a new, independent template on each call.
    /// </summary>
    private static DataTemplate CreateTeam1PlayerTemplate()
    {
        // The factory runs per instantiated row, so no control instance is ever shared between
        // rows.
        return new DataTemplate(() =>
        {
            var statusBar = new BoxView { WidthRequest = 4 };
            // Typed lambda bindings are resolved against ScoreboardStartingSlotViewModel, so the
            // row expects that type as its binding context.
            statusBar.SetBinding(BoxView.ColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.GameStatusColor);

            var positionLabel = new Label { VerticalOptions = LayoutOptions.Center };
            positionLabel.SetBinding(Label.TextProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.Position);
            positionLabel.SetBinding(Label.TextColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.GameStatusTextColor);

            var headshotImage = new CachedImage { WidthRequest = 40, HeightRequest = 40 };
            headshotImage.SetBinding(CachedImage.SourceProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.HeadshotImageUrl);

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.GameStatusTextColor);
            nameLabel.SetBinding(Label.TextProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.FirstInitialAndLastName);

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.GameStatusTextColor);
            teamLabel.SetBinding(Label.TextProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.NFLTeamFormattedStringLeadingSpace);

            var gameStatusLabel = new Label();
            gameStatusLabel.SetBinding(Label.TextColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.GameStatusTextColor);
            gameStatusLabel.SetBinding(Label.TextProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.GameStatusLabel);

            var pointsLabel = new Label { VerticalOptions = LayoutOptions.Center };
            // The format keeps two decimals, so 12.5 points displays as "12.50".
            pointsLabel.SetBinding(Label.TextProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.FantasyPoints, stringFormat: "{0:0.00}");
            pointsLabel.SetBinding(Label.TextColorProperty, static (ScoreboardStartingSlotViewModel slot) => slot.Team1Player.GameStatusTextColor);

            // Name and team sit on one line, with game status stacked beneath them in the details
            // column.
            var nameRow = new HorizontalStackLayout { nameLabel, teamLabel };
            var details = new VerticalStackLayout { VerticalOptions = LayoutOptions.Center };
            details.Add(nameRow);
            details.Add(gameStatusLabel);

            // Only the fourth column is Star, so it absorbs leftover width and pushes the points
            // column to the right edge; the others size to content, such as the 4-wide bar and
            // 40-wide headshot.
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
            // Every child goes in row 0, at column indexes matching the definitions above.
            grid.Add(statusBar, 0, 0);
            grid.Add(positionLabel, 1, 0);
            grid.Add(headshotImage, 2, 0);
            grid.Add(details, 3, 0);
            grid.Add(pointsLabel, 4, 0);
            return grid;
        });
    }
}
