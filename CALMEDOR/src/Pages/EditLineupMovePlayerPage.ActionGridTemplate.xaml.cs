/*
 * Builds the move-player page: the constructor attaches a view model taken from the app's
 * container, and a template factory builds each row of a lineup action list in code. Each row
 * binds to one LineupActionForMobile item and shows either player details or an open-slot label in
 * the same middle cell, chosen by visibility bindings. Taps on the player name and on the action
 * button reach commands on the page's view model through ancestor bindings.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace CALMEDOR.Pages;

public partial class EditLineupMovePlayerPage : ContentPage
{
    public EditLineupMovePlayerPage()
    {
        // Loads the XAML first, so its elements exist and inherit the binding context set on the
        // next line.
        InitializeComponent();
        // If the application does not implement IAppState, or the lookup yields null, the
        // constructor throws instead of leaving the page without a view model.
        BindingContext = (Application.Current as IAppState)?.Container.Resolve<EditLineupMovePlayerPageViewModel>()
            ?? throw new InvalidOperationException("EditLineupMovePlayerPageViewModel is not registered in the DI container.");
    }

    // Item template for a single lineup action (a target player or an open slot).
    private static DataTemplate CreateLineupActionTemplate()
    {
        // The factory lambda runs once per created row, so every row gets its own controls and
        // bindings.
        return new DataTemplate(() =>
        {
            // The three columns hold the headshot (Auto), the details or open-slot text (Star,
            // taking the remaining width) and the action button (Auto).
            var root = new Grid
            {
                Padding = 8,
                ColumnSpacing = 8,
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };

            var headshot = new Image { WidthRequest = 48, HeightRequest = 48, Aspect = Aspect.AspectFill };
            // Open-slot rows hide the headshot, because this flag is false for them.
            headshot.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));
            headshot.SetBinding(Image.SourceProperty, "TargetPlayer.HeadshotImageUrl");
            root.Add(headshot, 0, 0);

            // This label shares column 1 with playerDetails. ShowOpenSlotDetails and
            // ShowPlayerDetails decide which of the two is seen.
            var openSlotLabel = new Label { VerticalOptions = LayoutOptions.Center };
            openSlotLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowOpenSlotDetails));
            openSlotLabel.SetBinding(Label.TextProperty, nameof(LineupActionForMobile.MoveToOpenSlotLabel));
            root.Add(openSlotLabel, 1, 0);

            var playerDetails = new VerticalStackLayout { Spacing = 2, VerticalOptions = LayoutOptions.Center };
            playerDetails.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));

            var nameLabel = new Label { FontAttributes = FontAttributes.Bold };
            nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");

            var playerTap = new TapGestureRecognizer();
            // The row's binding context is the action item, which has no ShowPlayerCardCommand.
            // The relative source finds the nearest ancestor whose binding context is the page
            // view model.
            playerTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(
                nameof(EditLineupMovePlayerPageViewModel.ShowPlayerCardCommand),
                source: new RelativeSource { AncestorType = typeof(EditLineupMovePlayerPageViewModel) }));
            // The card command receives the player object itself, not the wrapping action item.
            playerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(LineupActionForMobile.TargetPlayer));
            nameLabel.GestureRecognizers.Add(playerTap);

            var injuryLabel = new Label();
            injuryLabel.SetBinding(Label.TextProperty, "TargetPlayer.InjuryStatus");

            var nameRow = new HorizontalStackLayout { Spacing = 4 };
            nameRow.Add(nameLabel);
            nameRow.Add(injuryLabel);
            playerDetails.Add(nameRow);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
            // Binding the style lets each player's position choose its own look.
            positionLabel.SetBinding(Label.StyleProperty, "TargetPlayer.PositionColorStyle");

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");

            var positionRow = new HorizontalStackLayout { Spacing = 4 };
            positionRow.Add(positionLabel);
            positionRow.Add(teamLabel);
            playerDetails.Add(positionRow);

            var gameRow = new HorizontalStackLayout { Spacing = 4 };
            gameRow.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));

            var opponentLabel = new Label();
            opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");

            var kickoffLabel = new Label();
            kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");

            gameRow.Add(opponentLabel);
            gameRow.Add(kickoffLabel);
            playerDetails.Add(gameRow);

            root.Add(playerDetails, 1, 0);

            var actionButton = new Button { VerticalOptions = LayoutOptions.Center };
            actionButton.SetBinding(Button.TextProperty, nameof(LineupActionForMobile.ActionButtonLabel));
            actionButton.SetBinding(Button.CommandProperty, new Binding(
                nameof(EditLineupMovePlayerPageViewModel.ExecuteLineupActionCommand),
                source: new RelativeSource { AncestorType = typeof(EditLineupMovePlayerPageViewModel) }));
            // "." passes the whole action item, so the command gets both the target player and the
            // open-slot data.
            actionButton.SetBinding(Button.CommandParameterProperty, ".");
            root.Add(actionButton, 2, 0);

            return root;
        });
    }
}
