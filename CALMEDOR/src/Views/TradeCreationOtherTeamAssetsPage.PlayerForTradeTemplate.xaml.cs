/*
 * Builds, in code, the item template for a list of rostered players that can be added to a trade
 * offer. Each row's controls bind to properties of that row's item, named via
 * RosteredPlayerForTradeViewModel. The two commands instead bind through the page, so the page's
 * BindingContext must expose PlayerCardCommand and AddPlayerToTradeOfferCommand, and each command
 * receives the row's item as its parameter.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Models.UrlBuilder;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Services;
using Plugin.GoogleAnalytics;
using CALMEDOR.Shared.Models.DTOs;
using CALMEDOR.Shared.Models.ViewModels;
using Xamarin.Essentials;
using Plugin.StoreReview;
using DLToolkit.Forms.Controls;
using Syncfusion.SfAutoComplete.XForms;
using Xamarin.CommunityToolkit.Extensions;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeCreationOtherTeamAssetsPage : ContentPage
    {
        private DataTemplate CreateRosteredPlayerForTradeTemplate()
        {
            // The factory lambda runs once for each row created, so every row gets its own set of
            // controls; controls built outside it would be shared across rows.
            return new DataTemplate(() =>
            {
                var headshotImage = new Image();
                headshotImage.SetBinding(Image.SourceProperty, nameof(RosteredPlayerForTradeViewModel.HeadshotImageUrl));

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.FirstInitialAndLastName));

                var playerTap = new TapGestureRecognizer();
                // With source set to the page, the path resolves against the page rather than the
                // row, whose BindingContext is the player item; the "BindingContext." prefix then
                // reaches the page's view model.
                playerTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
                // The "." path binds to the row's BindingContext itself, so the command receives
                // the whole player item rather than one of its properties.
                playerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.Position));
                // Binding the style per row lets the position label's look vary with each player's
                // position.
                positionLabel.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerForTradeViewModel.PositionColorStyle));

                var nflTeamLabel = new Label();
                nflTeamLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NFLTeam));

                var nextGameOpponentLabel = new Label();
                nextGameOpponentLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameOpponent));

                var nextGameKickoffLabel = new Label();
                nextGameKickoffLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameKickoff));

                var avgFantasyPointsLabel = new Label();
                avgFantasyPointsLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.AvgFantasyPoints));

                var addPlayerButton = new Button();
                // This uses the same page-relative binding as the tap command.
                addPlayerButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddPlayerToTradeOfferCommand", source: this));
                addPlayerButton.SetBinding(Button.CommandParameterProperty, ".");
                addPlayerButton.SetBinding(Button.TextProperty, nameof(RosteredPlayerForTradeViewModel.AddPlayerToTradeOfferButtonLabel));
                // Text and style both come from the item, so each row's button can differ from the
                // others.
                addPlayerButton.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerForTradeViewModel.AddPlayerToTradeOfferButtonStyle));

                var playerInfo = new StackLayout
                {
                    Children =
                    {
                        nameLabel,
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { positionLabel, nflTeamLabel }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { nextGameOpponentLabel, nextGameKickoffLabel }
                        },
                        avgFantasyPointsLabel
                    }
                };
                // The tap recognizer sits only on the info column, so taps on the headshot or the
                // add button do not raise PlayerCardCommand.
                playerInfo.GestureRecognizers.Add(playerTap);

                // Row layout, left to right: headshot, info column, add button.
                return new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { headshotImage, playerInfo, addPlayerButton }
                };
            });
        }
    }
}
