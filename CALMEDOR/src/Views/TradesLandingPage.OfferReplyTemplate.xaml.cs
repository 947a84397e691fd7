/*
 * Builds in code the item template that the trades page uses to show one trade offer. The result
 * is a framed vertical stack of labels, four list layouts, accept and reject buttons and a reply
 * entry. Most controls bind by property name to members of the item's own binding context, named
 * after TradeOfferViewModelForMobile. The two button commands instead resolve through the page's
 * BindingContext and receive the item as their parameter.
 */
using CALMEDOR.Constants;
using CALMEDOR.Models;
using CALMEDOR.Properties;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradesLandingPage : ContentPage
    {
        private DataTemplate CreateTradeOfferTemplate()
        {
            // The factory lambda runs for each item it is asked to render, so every offer gets its
            // own fresh set of controls.
            return new DataTemplate(() =>
            {
                var otherTeamLabel = new Label { FontAttributes = FontAttributes.Bold };
                otherTeamLabel.SetBinding(Label.TextProperty, nameof(TradeOfferViewModelForMobile.OtherTeamName), BindingMode.TwoWay);

                var statusLabel = new Label();
                statusLabel.SetBinding(Label.TextProperty, nameof(TradeOfferViewModelForMobile.TradeStatus), BindingMode.TwoWay);

                var expiryLabel = new Label();
                expiryLabel.SetBinding(Label.TextProperty, nameof(TradeOfferViewModelForMobile.TradeExpiryDateTime), BindingMode.TwoWay);

                var messageLabel = new Label();
                messageLabel.SetBinding(Label.TextProperty, nameof(TradeOfferViewModelForMobile.TradeMessage), BindingMode.TwoWay);

                var playersOfferedLayout = new StackLayout();
                // With no BindableLayout.ItemTemplate set, each entry in the bound list is shown
                // as a label holding the item's ToString text.
                playersOfferedLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(TradeOfferViewModelForMobile.PlayersOffered), BindingMode.TwoWay);

                var draftPicksOfferedLayout = new StackLayout();
                draftPicksOfferedLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(TradeOfferViewModelForMobile.DraftPicksOffered), BindingMode.TwoWay);

                var playersRequestedLayout = new StackLayout();
                playersRequestedLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(TradeOfferViewModelForMobile.PlayersRequested), BindingMode.TwoWay);

                var draftPicksRequestedLayout = new StackLayout();
                draftPicksRequestedLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(TradeOfferViewModelForMobile.DraftPicksRequested), BindingMode.TwoWay);

                var acceptButton = new Button { Text = "Accept" };
                // Visibility is decided per offer by the item's own flag, so either button can be
                // hidden for one offer and shown for another.
                acceptButton.SetBinding(IsVisibleProperty, nameof(TradeOfferViewModelForMobile.ShowAcceptButton));
                // The binding source is the page itself, so this path reads the command from the
                // page's BindingContext rather than from the offer item.
                acceptButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AcceptTradeCommand", source: this));
                // A path of "." binds the whole item context, so the command receives the exact
                // offer whose button was tapped.
                acceptButton.SetBinding(Button.CommandParameterProperty, ".");

                var rejectButton = new Button { Text = "Reject" };
                rejectButton.SetBinding(IsVisibleProperty, nameof(TradeOfferViewModelForMobile.ShowRejectButton));
                rejectButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.RejectTradeCommand", source: this));
                rejectButton.SetBinding(Button.CommandParameterProperty, ".");

                var buttonsLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { acceptButton, rejectButton }
                };

                var replyEntry = new Entry();
                // This is the only control the user edits, so the two-way binding writes the typed
                // reply back into that item's TradeReplyMessage.
                replyEntry.SetBinding(Entry.TextProperty, nameof(TradeOfferViewModelForMobile.TradeReplyMessage), BindingMode.TwoWay);

                // The order of Children sets the top-to-bottom order on screen, so the reply box
                // sits below the buttons.
                return new Frame
                {
                    Content = new StackLayout
                    {
                        Children =
                        {
                            otherTeamLabel,
                            statusLabel,
                            expiryLabel,
                            messageLabel,
                            playersOfferedLayout,
                            draftPicksOfferedLayout,
                            playersRequestedLayout,
                            draftPicksRequestedLayout,
                            buttonsLayout,
                            replyEntry
                        }
                    }
                };
            });
        }
    }
}
