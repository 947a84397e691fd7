/*
 * Defines a page that lists bid group report rows, each drawn by a template built in code instead
 * of XAML. A row is a four-column grid showing a team logo, the team name with its requested and
 * dropped players, and the bid amount above the next highest bid, with a themed separator line
 * beneath. Every bound value comes from a BidGroupReportItem used as the row's binding context.
 * Styles and colors are looked up when each row is built, in the page's resources first and then
 * in the application's resources. Pressing back also sends a "SelectStartTab" message.
 */
using System;
using FFImageLoading.Forms;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using SelectionChangedEventArgs = Syncfusion.ListView.XForms.SelectionChangedEventArgs;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsReportPage : ContentPage
    {
        public BidGroupsReportPage()
        {
            // The XAML-defined elements have to exist before InitializeContent runs, so this order
            // must stay.
            InitializeComponent();

            InitializeContent();
        }

        protected override bool OnBackButtonPressed()
        {
            // The base result is captured first and returned unchanged, so the message below adds
            // to the default back handling without altering whether navigation happens.
            bool baseValue = base.OnBackButtonPressed();

            // The page itself is the sender, so subscribers must register for messages from
            // BidGroupsReportPage under this exact string.
            MessagingCenter.Send(this, "SelectStartTab");

            return baseValue;
        }

        /// <summary>
        /// The lambda runs once for each row the list creates, so every row gets its own controls
        /// and resource lookups. It binds by property name against whatever object becomes the
        /// row's binding context.
        /// </summary>
        internal DataTemplate CreateBidGroupReportItemTemplate()
        {
            return new DataTemplate(() =>
            {
                // The "LightDarkGrid" lookup happens here at row creation, and the cast throws if
                // that resource is not a Style.
                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    Style = (Style)GetResource("LightDarkGrid"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Padding = new Thickness(5, 0, 5, 0)
                };
                // Columns are, in order, the 39-unit logo, an 8-unit empty gap, the star-sized
                // details area that takes the remaining width, and the 50-unit bid column.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(39) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
                // Row 0 sizes to its content, and row 1 is a fixed 3-unit strip that holds only
                // the separator.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3) });

                // Team logo
                var teamLogo = new CachedImage
                {
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 35,
                    ErrorPlaceholder = ImageSource.FromFile("anonymous.png")
                };
                // If loading this URL fails, the anonymous.png placeholder is shown instead.
                teamLogo.SetBinding(CachedImage.SourceProperty, nameof(BidGroupReportItem.FantasyTeamLogoImageUrl));
                Grid.SetColumn(teamLogo, 0);
                grid.Children.Add(teamLogo);

                // Team name, added and dropped players
                var detailsStack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 3,
                    VerticalOptions = LayoutOptions.Start
                };
                // Column 2 lies past the 8-unit gap, and tail truncation on the name keeps long
                // team names inside the star column.
                Grid.SetColumn(detailsStack, 2);

                var teamNameLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                teamNameLabel.SetBinding(Label.TextProperty, nameof(BidGroupReportItem.FantasyTeamName));
                detailsStack.Children.Add(teamNameLabel);

                var requestedStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 5
                };
                var addImage = new Image
                {
                    Source = "addPlayer.png",
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 18
                };
                Grid.SetRow(addImage, 1);
                Grid.SetColumn(addImage, 2);
                requestedStack.Children.Add(addImage);

                // The requested-player text is bound through a Span inside a FormattedString
                // rather than straight to Label.Text. Word wrap lets long descriptions take
                // several lines next to the icon.
                var requestedSpan = new Span();
                requestedSpan.SetBinding(Span.TextProperty, nameof(BidGroupReportItem.RequestedPlayerDescription));
                var requestedText = new FormattedString();
                requestedText.Spans.Add(requestedSpan);
                var requestedLabel = new Label
                {
                    FontSize = 13,
                    LineBreakMode = LineBreakMode.WordWrap,
                    FormattedText = requestedText
                };
                requestedStack.Children.Add(requestedLabel);
                detailsStack.Children.Add(requestedStack);

                var droppedStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 5
                };
                var dropImage = new Image
                {
                    Source = "dropPlayer.png",
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 18
                };
                Grid.SetRow(dropImage, 1);
                Grid.SetColumn(dropImage, 2);
                droppedStack.Children.Add(dropImage);

                // This follows the same Span binding pattern as the requested player, paired with
                // the drop icon.
                var droppedSpan = new Span();
                droppedSpan.SetBinding(Span.TextProperty, nameof(BidGroupReportItem.DroppedPlayerDescription));
                var droppedText = new FormattedString();
                droppedText.Spans.Add(droppedSpan);
                var droppedLabel = new Label
                {
                    FontSize = 13,
                    LineBreakMode = LineBreakMode.WordWrap,
                    FormattedText = droppedText
                };
                droppedStack.Children.Add(droppedLabel);
                detailsStack.Children.Add(droppedStack);

                grid.Children.Add(detailsStack);

                // Bid amounts
                var bidStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0
                };
                // The 50-unit column has to fit both amounts, and each line right-aligns a literal
                // "$" label with its bound number.
                Grid.SetColumn(bidStack, 3);

                var bidAmountStack = new StackLayout
                {
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                };
                bidAmountStack.Children.Add(new Label
                {
                    Text = "$",
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                });
                var bidAmountLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                };
                // N0 gives no decimals and adds group separators using the current culture. For
                // example, 1234.6 becomes "1,235" in an English culture, shown after the separate
                // "$" label.
                bidAmountLabel.SetBinding(Label.TextProperty, nameof(BidGroupReportItem.BidAmount), stringFormat: "{0:N0}");
                bidAmountStack.Children.Add(bidAmountLabel);
                bidStack.Children.Add(bidAmountStack);

                var nextBidStack = new StackLayout
                {
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                };
                nextBidStack.Children.Add(new Label
                {
                    Text = "$",
                    FontAttributes = FontAttributes.Italic,
                    FontSize = 13,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                });
                var nextBidLabel = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    FontSize = 13,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                };
                // The next highest bid uses the same N0 format, but in a smaller italic font to
                // set it apart from the main bid.
                nextBidLabel.SetBinding(Label.TextProperty, nameof(BidGroupReportItem.NextHighestBid), stringFormat: "{0:N0}");
                nextBidStack.Children.Add(nextBidLabel);
                bidStack.Children.Add(nextBidStack);

                grid.Children.Add(bidStack);

                // Separator
                var separator = new BoxView
                {
                    Margin = new Thickness(0, 1, 0, 1)
                };
                // Spanning all four columns in row 1 draws the line under the whole row, including
                // the gap column.
                Grid.SetRow(separator, 1);
                Grid.SetColumnSpan(separator, 4);
                // The color switches between the two resources when the system light or dark theme
                // changes. Both keys must resolve to Color values, or the casts throw.
                separator.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                    (Color)GetResource("SystemGray5Light"),
                    (Color)GetResource("SystemGray5Dark"));
                grid.Children.Add(separator);

                return grid;
            });
        }

        /// <summary>
        /// Page-level resources take precedence over application resources with the same key.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;

            // When the page has no entry for the key, the application dictionary is used. Its
            // indexer throws KeyNotFoundException if the key is missing there as well.
            return Application.Current.Resources[key];
        }
    }
}
