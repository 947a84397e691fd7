/*
 * Builds the row template for players being dropped: a label whose text is three bound spans, with
 * the player name drawn bold, red and at size 15, followed by position and NFL team. Colour lookup
 * tries the page's own resources first, then falls back to the application's.
 */
using CALMEDOR.Shared.Models;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class BidGroupsLandingPage : ContentPage
    {
        private DataTemplate CreateDropPlayerTemplate()
        {
            // The factory runs for each templated item, so every row gets its own spans and label.
            return new DataTemplate(() =>
            {
                var playerNameSpan = new Span
                {
                    FontSize = 15,
                    TextColor = FindColorResource("Red1"),
                    FontAttributes = FontAttributes.Bold
                };
                playerNameSpan.SetBinding(Span.TextProperty, nameof(BidGroupDropPlayer.PlayerNameFormattedString));

                var positionSpan = new Span();
                positionSpan.SetBinding(Span.TextProperty, nameof(BidGroupDropPlayer.PositionFormattedString));

                var nflTeamSpan = new Span();
                nflTeamSpan.SetBinding(Span.TextProperty, nameof(BidGroupDropPlayer.NFLTeamFormattedString));

                // Spans render in the order added, with no separators, so any spacing must come
                // from the bound strings.
                var formattedString = new FormattedString();
                formattedString.Spans.Add(playerNameSpan);
                formattedString.Spans.Add(positionSpan);
                formattedString.Spans.Add(nflTeamSpan);

                return new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    FontSize = 15,
                    FormattedText = formattedString
                };
            });
        }

        private Color FindColorResource(string key)
        {
            // Page resources may be null; a page-level key overrides the application-wide one.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                // The cast throws if the resource is not a Color.
                return (Color)value;
            }
            return (Color)Application.Current.Resources[key];
        }
    }
}
