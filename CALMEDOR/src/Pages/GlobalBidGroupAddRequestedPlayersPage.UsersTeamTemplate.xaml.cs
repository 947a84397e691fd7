/*
 * Builds the row template for a list of the user's teams, where each row is a one-row grid showing
 * an availability image, the league-and-team name and the FAAB balance of a
 * CreateGlobalBidGroupVM_UsersTeam item. The frame, both labels and the grid take their styles
 * from bound item properties, so a row's look follows that item's availability values.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Communications;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
{
    private static DataTemplate CreateUsersTeamTemplate()
    {
        // The factory runs for each created row, so every row gets its own controls bound to its
        // own item.
        return new DataTemplate(() =>
        {
            var availabilityImage = new Image();
            availabilityImage.SetBinding(Image.SourceProperty,
                static (CreateGlobalBidGroupVM_UsersTeam team) => team.LeaguePlayerAvailabilityImageSourceFilename);

            var availabilityFrame = new Frame { Content = availabilityImage };
            availabilityFrame.SetBinding(VisualElement.StyleProperty,
                static (CreateGlobalBidGroupVM_UsersTeam team) => team.LeaguePlayerAvailabilityFrameStyle);

            var teamNameLabel = new Label();
            teamNameLabel.SetBinding(Label.TextProperty,
                static (CreateGlobalBidGroupVM_UsersTeam team) => team.LeagueAndTeamName);
            // Both labels bind to the same style property, so name and balance change style
            // together.
            teamNameLabel.SetBinding(VisualElement.StyleProperty,
                static (CreateGlobalBidGroupVM_UsersTeam team) => team.LeaguePlayerAvailabilityLabelStyle);

            var balanceLabel = new Label();
            balanceLabel.SetBinding(Label.TextProperty,
                static (CreateGlobalBidGroupVM_UsersTeam team) => team.FAABBalance);
            balanceLabel.SetBinding(VisualElement.StyleProperty,
                static (CreateGlobalBidGroupVM_UsersTeam team) => team.LeaguePlayerAvailabilityLabelStyle);

            // With Auto, Star and Auto columns, the image and balance keep their natural widths
            // and the name fills the remaining space.
            var container = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };
            container.SetBinding(VisualElement.StyleProperty,
                static (CreateGlobalBidGroupVM_UsersTeam team) => team.LeaguePlayerAvailabilityContainerStyle);

            // Add takes column then row, so all three views sit in row 0, in columns 0, 1 and 2.
            container.Add(availabilityFrame, 0, 0);
            container.Add(teamNameLabel, 1, 0);
            container.Add(balanceLabel, 2, 0);

            return container;
        });
    }
}
