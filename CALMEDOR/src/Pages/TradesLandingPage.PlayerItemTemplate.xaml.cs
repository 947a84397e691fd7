/*
 * Builds the item template for a list of rostered players. Each item is a two-column grid: a
 * headshot on the left and a vertical stack of labels on the right, all bound to properties of the
 * item's player view model. A tap on the grid runs ShowPlayerCardCommand, which lives on the
 * page's TradesLandingPageViewModel rather than on the item, and passes the tapped player as the
 * parameter.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class TradesLandingPage : ContentPage
    {
        private DataTemplate CreatePlayerItemTemplate()
        {
            // The factory runs once for each item the list creates, so every item gets its own
            // controls and its own tap recognizer instead of sharing one set.
            return new DataTemplate(() =>
            {
                var headshotImage = new Image();
                headshotImage.SetBinding(Image.SourceProperty, nameof(RosteredPlayerForTradeViewModel.HeadshotImageUrl));

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.FirstInitialAndLastName));

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.Position));
                // Both the text and the style are bound, so the view model decides how each
                // position label looks.
                positionLabel.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerForTradeViewModel.PositionColorStyle));

                var teamLabel = new Label();
                teamLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NFLTeam));

                var opponentLabel = new Label();
                opponentLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameOpponent));

                var kickoffLabel = new Label();
                kickoffLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameKickoff));

                var avgPointsLabel = new Label();
                avgPointsLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.AvgFantasyPoints));

                var detailsLayout = new VerticalStackLayout
                {
                    Children = { nameLabel, positionLabel, teamLabel, opponentLabel, kickoffLabel, avgPointsLabel }
                };

                var tapGesture = new TapGestureRecognizer();
                // The item's BindingContext is the player, so the command is looked up on the
                // nearest ancestor whose BindingContext is a TradesLandingPageViewModel.
                tapGesture.SetBinding(
                    TapGestureRecognizer.CommandProperty,
                    new Binding(
                        nameof(TradesLandingPageViewModel.ShowPlayerCardCommand),
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TradesLandingPageViewModel))));
                // Binding.SelfPath binds to the item's BindingContext itself, so the command
                // receives the RosteredPlayerForTradeViewModel that ShowPlayerCard expects.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, Binding.SelfPath);

                var grid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition(GridLength.Auto),
                        new ColumnDefinition(GridLength.Star)
                    }
                };
                // Column 0 is Auto and takes the headshot's width, and the details fill the rest
                // of the row.
                grid.Add(headshotImage, 0, 0);
                grid.Add(detailsLayout, 1, 0);
                grid.GestureRecognizers.Add(tapGesture);

                return grid;
            });
        }
    }
}
