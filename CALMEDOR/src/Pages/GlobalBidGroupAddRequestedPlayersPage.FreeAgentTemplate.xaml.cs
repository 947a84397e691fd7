using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls.Platform;
using Mopups.Services;
using System.Runtime.CompilerServices;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
{
    /// <summary>
    /// Builds each free-agent row: a star column holding the stacked player info and an auto column
    /// holding the add button, so the button keeps its own width and the info takes what is left.
    /// </summary>
    private static DataTemplate CreateFreeAgentTemplate()
    {
        // The factory runs once per realized row, so every row gets its own views and gesture
        // recognizers.
        return new DataTemplate(() =>
        {
            var headshot = new Image { WidthRequest = 50, HeightRequest = 50 };
            headshot.SetBinding(Image.SourceProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.HeadshotImageUrl));

            var fullName = new Label();
            fullName.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.FullName));

            var playerHeader = new HorizontalStackLayout { Spacing = 8 };
            playerHeader.Children.Add(headshot);
            playerHeader.Children.Add(fullName);

            var playerCardTap = new TapGestureRecognizer();
            playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty,
                PageCommandBinding(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.ShowPlayerCardCommand)));
            // "." passes the whole free-agent item, unlike the availability tap, which passes only
            // PlayerID; the two commands expect different parameter types.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            playerHeader.GestureRecognizers.Add(playerCardTap);

            var position = new Label();
            position.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.Position));
            // Style as well as text is bound, so the position colour follows the item's
            // PositionColorStyle.
            position.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.PositionColorStyle));

            var nflTeam = new Label();
            nflTeam.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.NFLTeam));

            var injuryStatus = new Label();
            injuryStatus.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.InjuryStatus));

            var nextOpponent = new Label();
            nextOpponent.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.NextOpponent));

            var playerDetails = new HorizontalStackLayout { Spacing = 6 };
            playerDetails.Children.Add(position);
            playerDetails.Children.Add(nflTeam);
            playerDetails.Children.Add(injuryStatus);
            playerDetails.Children.Add(nextOpponent);

            var projectedPoints = new Label();
            projectedPoints.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.ProjectedLeagueFantasyPoints));

            var percentageOwned = new Label();
            percentageOwned.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.PercentageOwned));

            var leaguesAvailable = new Label();
            leaguesAvailable.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.NumLeaguesAvailableInDetailed));

            var availabilityTap = new TapGestureRecognizer();
            availabilityTap.SetBinding(TapGestureRecognizer.CommandProperty,
                PageCommandBinding(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.ShowPlayerAvailabilityCommand)));
            // Only this label opens availability, so a tap on the count does not also open the
            // player card, whose tap sits on the header alone.
            availabilityTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.PlayerID));
            leaguesAvailable.GestureRecognizers.Add(availabilityTap);

            var playerStats = new HorizontalStackLayout { Spacing = 6 };
            playerStats.Children.Add(projectedPoints);
            playerStats.Children.Add(percentageOwned);
            playerStats.Children.Add(leaguesAvailable);

            var addButton = new Button { Text = "Add" };
            // The row stays in the list when the add button is hidden; only the button disappears.
            addButton.SetBinding(VisualElement.IsVisibleProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.ShowAddButton));
            addButton.SetBinding(Button.CommandProperty,
                PageCommandBinding(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.AddPlayerCommand)));
            addButton.SetBinding(Button.CommandParameterProperty, ".");

            var playerInfo = new VerticalStackLayout { Spacing = 2 };
            playerInfo.Children.Add(playerHeader);
            playerInfo.Children.Add(playerDetails);
            playerInfo.Children.Add(playerStats);

            var row = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                },
                Padding = 8
            };
            row.Add(playerInfo, 0, 0);
            row.Add(addButton, 1, 0);

            return row;
        });
    }
}
