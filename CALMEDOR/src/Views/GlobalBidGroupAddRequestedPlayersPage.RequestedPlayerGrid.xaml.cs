/*
 * Builds, in code, the row template for this page's list of requested players. Each row is a
 * two-row, six-column grid holding a dollar sign, a bid entry inside a bordered frame, the
 * player's name and details, up, down and remove buttons, and a separator line. Value bindings
 * such as BidAmount and ShowUpButton resolve against the row's own item. The command bindings use
 * the page as their source and read commands from the page's BindingContext, passing the row item
 * or its PlayerID as the parameter. Colors and styles come through GetResource, which checks the
 * page's resources before the application's.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
    {
        /// <summary>
        /// The DataTemplate factory runs once for each row it creates, so every control below is
        /// new per row; only resource values are shared between rows.
        /// </summary>
        private DataTemplate CreateRequestedPlayerTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Style = GetResource<Style>("LightDarkGrid"),
                    Padding = new Thickness(0, 10, 0, 10)
                };

                // Each row gets its own name scope, so the "EntryFrame" name registered below is
                // unique within one row instead of clashing across every row on the page.
                var nameScope = new NameScope();
                NameScope.SetNameScope(grid, nameScope);

                // Row 0 is 30 units tall for the content, and row 1 is 1 unit tall for the
                // separator.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                // The columns are 10 for the dollar sign, 65 for the bid, a star width for the
                // player text that takes the remaining space, and three of 30 for the up, down and
                // remove buttons.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(65) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

                // Currency sign in front of the bid entry
                var dollarLabel = new Label
                {
                    Text = "$",
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(dollarLabel, 0);
                dollarLabel.SetAppThemeColor(Label.TextColorProperty, GetResource<Color>("SystemGrayLight"), GetResource<Color>("SystemGrayDark"));
                grid.Children.Add(dollarLabel);

                // Border drawn behind the bid entry
                var entryFrame = new Frame
                {
                    HasShadow = false
                };
                ((INameScope)nameScope).RegisterName("EntryFrame", entryFrame);
                // StyleId is filled from the registered name only when nothing has set it yet.
                if (entryFrame.StyleId == null)
                {
                    entryFrame.StyleId = "EntryFrame";
                }
                Grid.SetColumn(entryFrame, 1);
                entryFrame.SetAppThemeColor(Frame.BorderColorProperty, GetResource<Color>("SystemGray5Light"), GetResource<Color>("SystemGray5Dark"));
                // Android gets rounded corners and a little bottom padding, and iOS gets wider
                // side padding; any other platform keeps the Frame defaults.
                if (Device.RuntimePlatform == Device.Android)
                {
                    entryFrame.CornerRadius = 3;
                    entryFrame.Padding = new Thickness(5, 0, 5, 3);
                    entryFrame.Margin = new Thickness(0, 0, 0, 0);
                }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    entryFrame.Padding = new Thickness(8, 0, 8, 0);
                    entryFrame.Margin = new Thickness(0, 0, 0, 0);
                }
                grid.Children.Add(entryFrame);

                // The negative top and bottom margins let the entry reach past its slot in the
                // 30-unit row, so the text sits inside the frame's border.
                var bidEntry = new Entry
                {
                    FontSize = 15,
                    Margin = new Thickness(0, -8, 0, -6),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Keyboard = Keyboard.Numeric
                };
                // The entry shares column 1 with the frame and is added after it, so it draws on
                // top of the border.
                Grid.SetColumn(bidEntry, 1);
                // The "{0:F0}" format shows the bid with no decimal places; for example, a
                // BidAmount of 12.6 displays as "13".
                bidEntry.SetBinding(Entry.TextProperty, "BidAmount", stringFormat: "{0:F0}");
                bidEntry.SetAppThemeColor(Entry.PlaceholderColorProperty, GetResource<Color>("SystemGrayLight"), GetResource<Color>("SystemGrayDark"));
                grid.Children.Add(bidEntry);

                var playerStack = new StackLayout
                {
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(playerStack, 0);
                Grid.SetColumn(playerStack, 2);

                var playerNameLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(0, -4, 0, 0),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                playerNameLabel.SetBinding(Label.TextProperty, "PlayerNameFormattedString");
                playerStack.Children.Add(playerNameLabel);

                var detailsLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 14,
                    Margin = new Thickness(0, -4, 0, 0),
                    LineBreakMode = LineBreakMode.TailTruncation
                };

                // Position, team, a space, the bullet and the availability link are joined as
                // spans of one label, so they wrap as a single line that is cut at the tail.
                var detailsText = new FormattedString();

                var positionSpan = new Span();
                positionSpan.SetBinding(Span.TextProperty, "PositionFormattedString");
                detailsText.Spans.Add(positionSpan);

                var teamSpan = new Span();
                teamSpan.SetBinding(Span.TextProperty, "NFLTeamFormattedString");
                detailsText.Spans.Add(teamSpan);

                detailsText.Spans.Add(new Span { Text = " " });

                var bulletSpan = new Span();
                bulletSpan.SetBinding(Span.TextProperty, "AvailabilityLinkBullet");
                detailsText.Spans.Add(bulletSpan);

                var availabilitySpan = new Span();
                availabilitySpan.SetBinding(Span.TextProperty, "AvailabilityLinkString");
                // Only this span gets the link color and the tap recognizer, so a tap on any other
                // part of the details line does nothing.
                availabilitySpan.TextColor = GetResource<Color>("Blue7");
                var availabilityTap = new TapGestureRecognizer();
                // The command is read from the page's BindingContext because the source is the
                // page. The parameter below has no source, so it binds to the row item's PlayerID.
                availabilityTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowPlayerAvailabilityCommand", source: this));
                availabilityTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "PlayerID");
                availabilitySpan.GestureRecognizers.Add(availabilityTap);
                detailsText.Spans.Add(availabilitySpan);

                detailsLabel.FormattedText = detailsText;
                playerStack.Children.Add(detailsLabel);
                grid.Children.Add(playerStack);

                var upButton = new ImageButton
                {
                    Source = "arrow_up_circle_gray.png",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(upButton, 3);
                // Whether each arrow is shown comes from flags on the row item, so the item
                // decides when a move up or down is offered.
                upButton.SetBinding(VisualElement.IsVisibleProperty, "ShowUpButton");
                upButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MovePlayerUpCommand", source: this));
                // The path "." passes the whole row item to the page's move command, not just one
                // of its fields.
                upButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                grid.Children.Add(upButton);

                var downButton = new ImageButton
                {
                    Source = "arrow_down_circle_gray.png",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(downButton, 4);
                downButton.SetBinding(VisualElement.IsVisibleProperty, "ShowDownButton");
                downButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MovePlayerDownCommand", source: this));
                downButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                grid.Children.Add(downButton);

                var removeButton = new ImageButton
                {
                    Source = "icon_remove.png",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(removeButton, 5);
                // The remove button has no visibility binding, so it appears in every row.
                removeButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.RemovePlayerCommand", source: this));
                removeButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                grid.Children.Add(removeButton);

                // Row separator
                var separator = new Frame
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(separator, 1);
                // The separator sits in the 1-unit second row and spans all six columns, the full
                // width of the row.
                Grid.SetColumnSpan(separator, 6);
                separator.Style = GetResource<Style>("TableRowSeparatorDark");
                grid.Children.Add(separator);

                return grid;
            });
        }

        /// <summary>
        /// Looks the key up in the page's own resources first and falls back to the application's.
        /// The application dictionary's indexer throws if the key is missing there too, and the
        /// cast throws if the stored value is not a T.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (T)value;
            }

            return (T)Application.Current.Resources[key];
        }
    }
}
