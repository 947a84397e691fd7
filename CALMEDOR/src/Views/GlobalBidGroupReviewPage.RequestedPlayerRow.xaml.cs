/*
 * Builds, in code, the visual tree for one requested-player row on the global bid group review
 * page and returns it. The row is a two-row grid: a bid-amount entry, the player's name and
 * details, and up, down and remove buttons on top, with a thin separator underneath. Values that
 * change per row bind to the row's own binding context. The tappable availability link and the
 * three buttons bind their commands through the enclosing review page's BindingContext, which it
 * finds among parentValues. Styles and colors come from LookupResource, which checks the parent
 * elements' resources first and then the application's resources.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    public partial class GlobalBidGroupReviewPage : ContentPage
    {
        private sealed partial class RequestedPlayerRowTemplate
        {
            /// <summary>
            /// Returns the root Grid as an object. The text, visibility and command parameters are
            /// bindings, so the same tree takes its values from whichever row item becomes its
            /// BindingContext.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Takes the first GlobalBidGroupReviewPage found in parentValues. The command
                // bindings below use it as their source, so their paths resolve against the page's
                // BindingContext and not the row item's.
                object page = parentValues.OfType<GlobalBidGroupReviewPage>().FirstOrDefault();

                // A key that is missing makes the `as Style` cast produce null, so the grid keeps
                // its default style instead of failing.
                var grid = new Grid
                {
                    Style = LookupResource("LightDarkGrid") as Style,
                    Padding = new Thickness(0, 10, 0, 10)
                };
                // Row 0 holds the 30-unit-high content and row 1 holds the 1-unit separator.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                // Six columns: a 10-unit "$" gutter, a 54-unit bid box, a star column for the
                // player text that takes the remaining width, and three 30-unit columns for the
                // buttons.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(54) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

                var dollarLabel = new Label
                {
                    Text = "$",
                    Style = LookupResource("GrayLabel") as Style,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(dollarLabel, 0);
                grid.Children.Add(dollarLabel);

                // The unboxing cast to Color throws if "Gray6" is not found, because
                // LookupResource then returns null.
                var entryFrame = new Frame
                {
                    HasShadow = false,
                    BorderColor = (Color)LookupResource("Gray6")
                };
                // A name scope on the grid lets the frame be looked up by the name "EntryFrame"
                // within this row's tree.
                var nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(grid, nameScope);
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("EntryFrame", entryFrame);
                if (entryFrame.StyleId == null)
                    entryFrame.StyleId = "EntryFrame";
                // The frame and the bid entry both sit in column 1, and the entry is added after
                // the frame. The entry is therefore drawn over the frame, which serves as its
                // border, rather than being the frame's content.
                Grid.SetColumn(entryFrame, 1);
                // Only the padding, and on Android the corner radius, differ by platform. Other
                // platforms keep the Frame defaults.
                if (Device.RuntimePlatform == Device.Android)
                {
                    entryFrame.CornerRadius = 3;
                    entryFrame.Padding = new Thickness(1, 0, 1, 0);
                }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    entryFrame.Padding = new Thickness(8, 0, 8, 0);
                }
                entryFrame.Margin = new Thickness(0, 0, 0, 0);
                grid.Children.Add(entryFrame);

                // The negative top and bottom margins pull the entry into the 30-unit row so its
                // text sits inside the frame.
                var bidEntry = new Entry
                {
                    FontSize = 15,
                    Margin = new Thickness(0, -8, 0, -6),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Keyboard = Keyboard.Numeric
                };
                Grid.SetColumn(bidEntry, 1);
                // F0 shows BidAmount with no decimal places, so a value of 12.6 appears as "13".
                bidEntry.SetBinding(Entry.TextProperty, new Binding("BidAmount", stringFormat: "{0:F0}"));
                // The placeholder color switches between the light and dark resource colors with
                // the app theme.
                bidEntry.SetAppThemeColor(Entry.PlaceholderColorProperty, (Color)LookupResource("SystemGrayLight"), (Color)LookupResource("SystemGrayDark"));
                grid.Children.Add(bidEntry);

                var playerStack = new StackLayout
                {
                    Spacing = 1,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(playerStack, 2);

                var playerNameLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 15,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,
                    Margin = new Thickness(0, -4, 0, 0),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                playerNameLabel.SetBinding(Label.TextProperty, new Binding("PlayerNameFormattedString"));
                playerStack.Children.Add(playerNameLabel);

                var detailsLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 14,
                    Margin = new Thickness(0, -5, 0, 0),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                // The details line is made of spans: position, team, a literal space, a bullet,
                // then the availability link. Only the last span has a tap handler.
                var detailsText = new FormattedString();

                var positionSpan = new Span();
                positionSpan.SetBinding(Span.TextProperty, new Binding("PositionFormattedString"));
                detailsText.Spans.Add(positionSpan);

                var teamSpan = new Span();
                teamSpan.SetBinding(Span.TextProperty, new Binding("NFLTeamFormattedString"));
                detailsText.Spans.Add(teamSpan);

                detailsText.Spans.Add(new Span { Text = " " });

                var bulletSpan = new Span();
                bulletSpan.SetBinding(Span.TextProperty, new Binding("AvailabilityLinkBullet"));
                detailsText.Spans.Add(bulletSpan);

                var availabilitySpan = new Span();
                availabilitySpan.SetBinding(Span.TextProperty, new Binding("AvailabilityLinkString"));
                availabilitySpan.TextColor = (Color)LookupResource("Blue7");
                var availabilityTap = new TapGestureRecognizer();
                // Tapping the blue availability text runs the page's command, passing the row's
                // PlayerID as the parameter.
                availabilityTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowRequestedPlayerAvailabilityCommand", source: page));
                availabilityTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("PlayerID"));
                availabilitySpan.GestureRecognizers.Add(availabilityTap);
                detailsText.Spans.Add(availabilitySpan);

                detailsLabel.FormattedText = detailsText;
                playerStack.Children.Add(detailsLabel);
                grid.Children.Add(playerStack);

                // The up and down arrows show only when the row item's ShowUpButton or
                // ShowDownButton is true. Both pass the whole row item ("."), so the page's
                // command knows which entry to move.
                var upButton = new ImageButton { Source = "arrow_up_circle_gray.png" };
                Grid.SetColumn(upButton, 3);
                upButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowUpButton"));
                upButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MoveRequestedPlayerUpCommand", source: page));
                upButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
                upButton.VerticalOptions = LayoutOptions.Center;
                upButton.HorizontalOptions = LayoutOptions.End;
                upButton.BackgroundColor = Color.Transparent;
                grid.Children.Add(upButton);

                var downButton = new ImageButton { Source = "arrow_down_circle_gray.png" };
                Grid.SetColumn(downButton, 4);
                downButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowDownButton"));
                downButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MoveRequestedPlayerDownCommand", source: page));
                downButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
                downButton.VerticalOptions = LayoutOptions.Center;
                downButton.HorizontalOptions = LayoutOptions.End;
                downButton.BackgroundColor = Color.Transparent;
                grid.Children.Add(downButton);

                // The remove button has no visibility binding, so it shows on every row and passes
                // the row item to the page's remove command.
                var removeButton = new ImageButton { Source = "icon_remove.png" };
                Grid.SetColumn(removeButton, 5);
                removeButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.RemoveRequestedPlayerCommand", source: page));
                removeButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
                removeButton.VerticalOptions = LayoutOptions.Center;
                removeButton.HorizontalOptions = LayoutOptions.End;
                removeButton.BackgroundColor = Color.Transparent;
                grid.Children.Add(removeButton);

                // The separator spans all six columns of row 1 and draws the line under the row.
                var separator = new Frame
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Style = LookupResource("TableRowSeparatorDark") as Style
                };
                Grid.SetRow(separator, 1);
                Grid.SetColumnSpan(separator, 6);
                grid.Children.Add(separator);

                return grid;
            }

            /// <summary>
            /// Searches parentValues in order and returns the first match from a VisualElement
            /// whose Resources contain the key. Closer entries therefore override later ones. If
            /// none match, it falls back to Application.Current's resources and returns null when
            /// no source has the key.
            /// </summary>
            private object LookupResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (object parent in parentValues)
                    {
                        // Entries that are not VisualElements, or that have no Resources, are
                        // skipped.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
                            return value;
                    }
                }
                // Application.Current is checked because no application may exist. In that case,
                // or when the key is absent, the method returns null.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                    return appValue;
                return null;
            }
        }
    }
}
