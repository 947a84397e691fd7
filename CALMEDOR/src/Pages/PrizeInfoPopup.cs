/*
 * Builds in code a popup with a fixed Prizes heading, the bound league name, the prize details and
 * a close button. It runs the view model's AppearingCommand when the popup appears.
 */
using CALMEDOR.ViewModels;
using CommunityToolkit.Maui.Behaviors;
using Mopups.Pages;

namespace CALMEDOR.Pages;

/// <summary>
/// A league's prize details (PrizeInfoPopupViewModel loads them when the popup appears).
/// </summary>
public class PrizeInfoPopup : PopupPage
{
    public PrizeInfoPopup(PrizeInfoPopupViewModel viewModel)
    {
        var appearing = new EventToCommandBehavior { EventName = nameof(Appearing) };
        appearing.SetBinding(EventToCommandBehavior.CommandProperty, nameof(PrizeInfoPopupViewModel.AppearingCommand));
        // A behavior does not inherit the page's binding context, so its context is bound to this
        // page's. Without this, the AppearingCommand binding would resolve against nothing.
        appearing.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
        Behaviors.Add(appearing);

        var leagueNameLabel = new Label { FontAttributes = FontAttributes.Bold };
        leagueNameLabel.SetBinding(Label.TextProperty, "LobbyLeague.LeagueName");
        var prizeDetailsLabel = new Label();
        prizeDetailsLabel.SetBinding(Label.TextProperty, nameof(PrizeInfoPopupViewModel.PrizeDetails));
        var closeButton = new Button { Text = "Close" };
        closeButton.SetBinding(Button.CommandProperty, nameof(PrizeInfoPopupViewModel.CloseCommand));

        Content = new VerticalStackLayout
        {
            Padding = new Thickness(20),
            Spacing = 10,
            VerticalOptions = LayoutOptions.Center,
            Children = { new Label { Text = "Prizes", FontSize = 20, FontAttributes = FontAttributes.Bold }, leagueNameLabel, prizeDetailsLabel, closeButton }
        };

        // Set after the behavior's context binding exists, so the behavior receives the view model
        // through that binding.
        BindingContext = viewModel;
    }
}
