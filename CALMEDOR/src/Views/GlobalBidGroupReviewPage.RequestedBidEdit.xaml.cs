/*
 * Part of a Xamarin.Forms page class that loads its XAML and reports each screen view to Google
 * Analytics. It builds, in code, a row template for a requested player's bid, with an edit button
 * wired to a command on the page's view model. Pressing back is intercepted: saving the bid
 * assignments is queued on the main thread, and the default back navigation is cancelled.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using Plugin.GoogleAnalytics;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupReviewPage : ContentPage
    {
        public GlobalBidGroupReviewPage()
        {
            // Runs first so the XAML-defined elements exist before anything else in the page
            // touches them.
            InitializeComponent();

            System.Diagnostics.Debug.WriteLine("OOOk GlobalBidGroupReviewPage Created");

            // The screen name is set before the view hit is sent, so the hit is recorded under
            // that name.
            CrossGoogleAnalytics.Current.Tracker.SetScreenName("GlobalBidGroupReviewPage");
            CrossGoogleAnalytics.Current.Tracker.SendView("GlobalBidGroupReviewPage");

        }

        /// <summary>
        /// Only forwards to the base layout; resizing does nothing extra here.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

        // Row of a requested player inside a league bid group: availability icon, name, bid and edit button.
        private DataTemplate BuildRequestedPlayerBidTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 5, 10, 5)
                };
                // Four columns: a 20-unit icon, a star column for the name that takes whatever
                // width is left after the fixed columns, padding and spacing, a 60-unit bid and a
                // 20-unit edit button, all in one 22-unit row.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(22) });

                var availabilityImage = new Image
                {
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                // Each row's binding context is the list item, so this path is read from the item.
                availabilityImage.SetBinding(Image.SourceProperty, "LeaguePlayerAvailabilityImageSourceFilename", BindingMode.OneWay);
                Grid.SetColumn(availabilityImage, 0);
                grid.Children.Add(availabilityImage);

                var playerNameLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center
                };
                playerNameLabel.SetBinding(Label.TextProperty, "PlayerName");
                // The bid label binds the same style, so the name and bid change appearance
                // together.
                playerNameLabel.SetBinding(VisualElement.StyleProperty, "LeaguePlayerAvailabilityLabelStyle", BindingMode.OneWay);
                Grid.SetColumn(playerNameLabel, 1);
                grid.Children.Add(playerNameLabel);

                // Only the amount span is bound; the fixed "Bid: " and "$" spans come before it,
                // so an amount of 25 shows as "Bid: $25".
                var bidAmountSpan = new Span { FontSize = 14 };
                bidAmountSpan.SetBinding(Span.TextProperty, "BidAmount");

                var bidText = new FormattedString();
                bidText.Spans.Add(new Span { Text = "Bid: ", FontSize = 12 });
                bidText.Spans.Add(new Span { Text = "$", FontSize = 14 });
                bidText.Spans.Add(bidAmountSpan);

                var bidLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    HorizontalTextAlignment = TextAlignment.End,
                    FormattedText = bidText
                };
                bidLabel.SetBinding(VisualElement.StyleProperty, "LeaguePlayerAvailabilityLabelStyle", BindingMode.OneWay);
                Grid.SetColumn(bidLabel, 2);
                grid.Children.Add(bidLabel);

                var editButton = new ImageButton
                {
                    Source = "icon_edit_small.png",
                    Padding = new Thickness(3, 0, 3, 0),
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The command lives on the page's binding context, not on the row item, so the
                // source is the page and the path goes through BindingContext.
                editButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.EditPlayerBidAmountForLeagueCommand", source: this));
                // "." passes the whole row item to the command as its parameter.
                editButton.SetBinding(ImageButton.CommandParameterProperty, ".", BindingMode.OneWay);
                Grid.SetColumn(editButton, 3);
                grid.Children.Add(editButton);

                return grid;
            });
        }

        protected override bool OnBackButtonPressed()
        {
            System.Diagnostics.Debug.WriteLine("OnBackButtonPressed: TeamBidGroupReviewPage");

            // The queued work runs after this method has already returned.
            Device.BeginInvokeOnMainThread(() =>
            {
                CrossGoogleAnalytics.Current.Tracker.SendEvent("OnBackButtonPressed", "TeamBidGroupReviewPage", "", -1);
                // If the binding context is null or another type, nothing is saved.
                if (this.BindingContext is GlobalBidGroupManageViewModel vm)
                {
                    vm.SaveBidAssignments(false);     // RELATED_BID_ID  don't do immediate database - Updates to local database are not yet saved.
                }

            });


            // Returning true marks the press as handled, so the default back handling does not pop
            // the page.
            return true;
        }
    }
}
