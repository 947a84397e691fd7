/*
 * Builds in code the item template for a list of trade offers, with Accept and Reject buttons and
 * a reply text box in each item. The button commands come from the page view model found up the
 * tree. Visibility, the command argument and the reply text bind to the item's own data.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.ListView;

namespace CALMEDOR.Pages;

public partial class TradesLandingPage : ContentPage
{
    private static DataTemplate CreateTradeOfferTemplate()
    {
        return new DataTemplate(() =>
        {
            // The search walks up the ancestors to the first binding context of type
            // TradesLandingPageViewModel, because each item's own context is the offer and not the
            // page view model.
            var pageViewModelSource = new RelativeBindingSource(
                RelativeBindingSourceMode.FindAncestorBindingContext,
                typeof(TradesLandingPageViewModel));

            var acceptButton = new Button { Text = "Accept" };
            acceptButton.SetBinding(Button.CommandProperty,
                new Binding(nameof(TradesLandingPageViewModel.AcceptTradeCommand), source: pageViewModelSource));
            // Binding "." passes the whole offer item to the command, so one page command serves
            // every row.
            acceptButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            acceptButton.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(TradeOfferViewModelForMobile.ShowAcceptButton)));

            // The wrapping layout repeats the button's visibility binding, so it hides along with
            // the button.
            var acceptLayout = new HorizontalStackLayout { Children = { acceptButton } };
            acceptLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(TradeOfferViewModelForMobile.ShowAcceptButton)));

            var rejectButton = new Button { Text = "Reject" };
            rejectButton.SetBinding(Button.CommandProperty,
                new Binding(nameof(TradesLandingPageViewModel.RejectTradeCommand), source: pageViewModelSource));
            rejectButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            rejectButton.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(TradeOfferViewModelForMobile.ShowRejectButton)));

            var rejectLayout = new HorizontalStackLayout { Children = { rejectButton } };
            rejectLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(TradeOfferViewModelForMobile.ShowRejectButton)));

            var replyEntry = new Entry();
            // TwoWay mode writes typed text back to TradeReplyMessage on the item.
            replyEntry.SetBinding(Entry.TextProperty,
                new Binding(nameof(TradeOfferViewModelForMobile.TradeReplyMessage), BindingMode.TwoWay));

            return new VerticalStackLayout
            {
                Children = { acceptLayout, rejectLayout, replyEntry }
            };
        });
    }
}
