/*
 * Builds the display for each trade offer in a list: the template's factory runs for each shown
 * item and returns a vertical stack of labels and nested layouts bound to that item's properties.
 * Most bindings resolve against the offer itself. The withdraw button instead takes its command
 * from the page's own binding context, so the page's view model handles every withdrawal and
 * receives the tapped offer as the parameter.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using CALMEDOR.Views.ViewCells;

namespace CALMEDOR.Views
{
    public partial class TradesLandingPage : ContentPage
    {
        /// <summary>
        /// Each call of the template's factory creates new controls, so no control instance is
        /// shared between rows.
        /// </summary>
        private DataTemplate CreateTradeOfferTemplate()
        {
            return new DataTemplate(() =>
            {
                var otherTeamLabel = new Label();
                otherTeamLabel.SetBinding(Label.TextProperty, nameof(TradeOfferViewModelForMobile.OtherTeamName));

                var tradeStatusLabel = new Label();
                tradeStatusLabel.SetBinding(Label.TextProperty, nameof(TradeOfferViewModelForMobile.TradeStatus));

                var tradeExpiryLabel = new Label();
                tradeExpiryLabel.SetBinding(Label.TextProperty, nameof(TradeOfferViewModelForMobile.TradeExpiryDateTime));

                var tradeMessageLabel = new Label();
                tradeMessageLabel.SetBinding(Label.TextProperty, nameof(TradeOfferViewModelForMobile.TradeMessage));

                var playersOfferedLayout = new StackLayout();
                // These four layouts take their child items from the offer's collections through
                // BindableLayout.ItemsSource.
                playersOfferedLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(TradeOfferViewModelForMobile.PlayersOffered));

                var draftPicksOfferedLayout = new StackLayout();
                draftPicksOfferedLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(TradeOfferViewModelForMobile.DraftPicksOffered));

                var playersRequestedLayout = new StackLayout();
                playersRequestedLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(TradeOfferViewModelForMobile.PlayersRequested));

                var draftPicksRequestedLayout = new StackLayout();
                draftPicksRequestedLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(TradeOfferViewModelForMobile.DraftPicksRequested));

                var withdrawLayout = new StackLayout();
                // When ShowWithdrawButton is false, the whole withdraw row is hidden and takes no
                // space.
                withdrawLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(TradeOfferViewModelForMobile.ShowWithdrawButton));

                var withdrawButton = new Button { Text = "Withdraw" };
                // Using the page as the binding source lets the command come from the page's view
                // model; a plain path would look for the command on the offer item.
                withdrawButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.WithdrawTradeCommand", source: this));
                // The path "." passes the whole bound offer object to the command, not one of its
                // properties.
                withdrawButton.SetBinding(Button.CommandParameterProperty, ".");
                withdrawButton.SetBinding(VisualElement.IsVisibleProperty, nameof(TradeOfferViewModelForMobile.ShowWithdrawButton));
                withdrawLayout.Children.Add(withdrawButton);

                // The order of the children here is the top-to-bottom display order.
                return new StackLayout
                {
                    Children =
                    {
                        otherTeamLabel,
                        tradeStatusLabel,
                        tradeExpiryLabel,
                        tradeMessageLabel,
                        playersOfferedLayout,
                        draftPicksOfferedLayout,
                        playersRequestedLayout,
                        draftPicksRequestedLayout,
                        withdrawLayout
                    }
                };
            });
        }
    }
}
