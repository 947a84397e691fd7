/*
 * Builds a Xamarin.Forms data template that shows a requested player as a single label: a dollar
 * sign, the bid amount, the bold player name, the position and the team, each bound to a property
 * of the item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsLandingPage : ContentPage
    {
        public BidGroupsLandingPage()
        {
            // Loads the compiled XAML for the page, which has to happen before any element
            // declared there is used.
            InitializeComponent();
        }

        private static DataTemplate CreateContingencyPlayerTemplate()
        {
            // The factory runs for each templated item, so every label gets its own
            // FormattedString and spans.
            return new DataTemplate(() =>
            {
                var formattedString = new FormattedString();

                // The dollar sign is fixed text and is not bound.
                formattedString.Spans.Add(new Span { Text = "$" });

                var bidAmountSpan = new Span();
                bidAmountSpan.SetBinding(Span.TextProperty, new Binding(nameof(BidGroupRequestedPlayer.BidAmountFormattedString), stringFormat: "{0:N0}"));
                formattedString.Spans.Add(bidAmountSpan);

                var playerNameSpan = new Span { FontSize = 15, FontAttributes = FontAttributes.Bold };
                playerNameSpan.SetBinding(Span.TextProperty, nameof(BidGroupRequestedPlayer.PlayerNameFormattedString));
                formattedString.Spans.Add(playerNameSpan);

                var positionSpan = new Span();
                positionSpan.SetBinding(Span.TextProperty, nameof(BidGroupRequestedPlayer.PositionFormattedString));
                formattedString.Spans.Add(positionSpan);

                var teamSpan = new Span();
                teamSpan.SetBinding(Span.TextProperty, nameof(BidGroupRequestedPlayer.NFLTeamFormattedString));
                formattedString.Spans.Add(teamSpan);

                // The spans appear in the order they were added, and no separators are added
                // between them here.
                return new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    FontSize = 15,
                    FormattedText = formattedString
                };
            });
        }
    }
}
