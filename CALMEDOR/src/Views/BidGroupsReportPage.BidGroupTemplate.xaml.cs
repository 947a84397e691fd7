/*
 * Builds the per-item view template for the bid groups report on this page. The template's factory
 * creates a fresh set of controls for each item. Each control is bound by property name to the
 * item's BidGroupReportItem data. The controls are stacked vertically: a team header row, the
 * requested and dropped player lines, then a row holding the bid amount and the next highest bid.
 */
using CALMEDOR.Shared.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsReportPage : ContentPage
    {
        private static DataTemplate CreateBidGroupItemTemplate()
        {
            // The lambda runs once for each view the list needs, so items never share control
            // instances.
            return new DataTemplate(() =>
            {
                var logo = new Image();
                // Using nameof keeps these binding paths in step with renames of
                // BidGroupReportItem properties.
                logo.SetBinding(Image.SourceProperty, new Binding(nameof(BidGroupReportItem.FantasyTeamLogoImageUrl)));

                var teamName = new Label();
                teamName.SetBinding(Label.TextProperty, new Binding(nameof(BidGroupReportItem.FantasyTeamName)));

                var requestedPlayer = new Label();
                requestedPlayer.SetBinding(Label.TextProperty, new Binding(nameof(BidGroupReportItem.RequestedPlayerDescription)));

                var droppedPlayer = new Label();
                droppedPlayer.SetBinding(Label.TextProperty, new Binding(nameof(BidGroupReportItem.DroppedPlayerDescription)));

                var bidAmount = new Label();
                // No StringFormat is set, so the bid numbers display in their default text form.
                bidAmount.SetBinding(Label.TextProperty, new Binding(nameof(BidGroupReportItem.BidAmount)));

                var nextHighestBid = new Label();
                nextHighestBid.SetBinding(Label.TextProperty, new Binding(nameof(BidGroupReportItem.NextHighestBid)));

                return new StackLayout
                {
                    Children =
                    {
                        new StackLayout
                        {
                            // This puts the logo and the team name side by side.
                            Orientation = StackOrientation.Horizontal,
                            Children = { logo, teamName }
                        },
                        requestedPlayer,
                        droppedPlayer,
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { bidAmount, nextHighestBid }
                        }
                    }
                };
            });
        }
    }
}
