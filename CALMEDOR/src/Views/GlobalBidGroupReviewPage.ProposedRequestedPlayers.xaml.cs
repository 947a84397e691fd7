/*
 * Partial class of a Xamarin.Forms page that reviews proposed bid groups. The constructor stores a
 * font and three colors, then loads the page's XAML. The template method builds one row per
 * requested player: an availability image, the player's name, and a numeric bid entry. The name
 * and entry are styled by the player's availability.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Models.Common;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupReviewPage : ContentPage
    {
        public GlobalBidGroupReviewPage(string font, Color primaryBackgroundColor, Color secondaryBackgroundColor,Color primaryUITextColor)
        {
            // These are assigned before InitializeComponent, so the values are already set when
            // the XAML is loaded.
            this.font = font;

            this.primaryBackgroundColor = primaryBackgroundColor;
            this.secondaryBackgroundColor = secondaryBackgroundColor;

            this.primaryUITextColor = primaryUITextColor;

            InitializeComponent();
        }

        #region Properties and Lists
        /// <summary>
        /// These are plain public fields, so changing them later raises no change notification.
        /// </summary>
        public string font;

        public Color primaryBackgroundColor;
        public Color secondaryBackgroundColor;

        public Color primaryUITextColor;
        #endregion

        #region Requested Player Template
        private DataTemplate CreateRequestedPlayerTemplate()
        {
            // The factory runs once for each item, so every row gets its own controls, bound to
            // that item's ProposedLeagueBidGroup_RequestedPlayer.
            return new DataTemplate(() =>
            {
                var availabilityImage = new Image();
                availabilityImage.SetBinding(Image.SourceProperty, nameof(ProposedLeagueBidGroup_RequestedPlayer.LeaguePlayerAvailabilityImageSourceFilename));

                var playerNameLabel = new Label();
                playerNameLabel.SetBinding(Label.TextProperty, nameof(ProposedLeagueBidGroup_RequestedPlayer.PlayerName), BindingMode.TwoWay);
                playerNameLabel.SetBinding(VisualElement.StyleProperty, nameof(ProposedLeagueBidGroup_RequestedPlayer.LeaguePlayerAvailabilityLabelStyle));

                // The numeric keyboard only changes the on-screen keyboard. The typed text still
                // flows back to BidAmount through the two-way binding.
                var bidAmountEntry = new Entry { Keyboard = Keyboard.Numeric };
                bidAmountEntry.SetBinding(VisualElement.StyleProperty, nameof(ProposedLeagueBidGroup_RequestedPlayer.LeaguePlayerAvailabilityLabelStyle));
                bidAmountEntry.SetBinding(Entry.TextProperty, nameof(ProposedLeagueBidGroup_RequestedPlayer.BidAmount), BindingMode.TwoWay);

                var rowTap = new TapGestureRecognizer();
                // The "." path binds the row's whole item, so the tapped player becomes the
                // command parameter.
                rowTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                // The image and entry columns size to their content, and the name column fills the
                // remaining width.
                var row = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };
                // Each control is added with a column index and row index 0, giving a single
                // horizontal line.
                row.Children.Add(availabilityImage, 0, 0);
                row.Children.Add(playerNameLabel, 1, 0);
                row.Children.Add(bidAmountEntry, 2, 0);
                row.GestureRecognizers.Add(rowTap);

                return row;
            });
        }
        #endregion
    }
}
