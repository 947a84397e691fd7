/*
 * Builds the row layout for the bid groups report. Each row item becomes a grid with a team logo
 * on the left, the team name and the requested and dropped player lines in the middle, and the bid
 * with the next highest bid on the right, all above a thin separator strip. LoadDataTemplate
 * returns a DataTemplate whose factory builds a fresh set of controls each time the template is
 * instantiated. Every displayed value comes from a binding by property name against the row's
 * binding context, so a renamed item property is not caught at compile time.
 */
namespace CALMEDOR.Pages;

using FFImageLoading.Maui;
using CALMEDOR.Communications;

public partial class BidGroupsReportPage : ContentPage
{
    /// <summary>
    /// The template holds only layout. Values appear once each created grid's BindingContext is an
    /// item exposing FantasyTeamLogoImageUrl, FantasyTeamName, RequestedPlayerDescription,
    /// DroppedPlayerDescription, BidAmount and NextHighestBid.
    /// </summary>
    DataTemplate LoadDataTemplate()
    {
        return new DataTemplate(() =>
        {
            // Column 0 (39 wide) holds the logo, column 1 is an empty 8-unit gutter, column 2
            // takes the remaining width for the team text, and column 3 (50 wide) holds the
            // amounts. Row 0 sizes to content and row 1 is a fixed 7-unit strip for the separator.
            // With zero spacing and 5 units of padding on each side, the fixed parts take
            // 39+8+50+10 = 107 units, so a 400-unit row leaves 293 for column 2. If the looked-up
            // resource is not a Style, the cast through as leaves Style null.
            var mainLayout = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 39 },
                    new ColumnDefinition { Width = 8 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 50 }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 7 }
                },
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0),
                Style = LookupStaticResource("LightDarkGrid") as Style,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill
            };

            // When the bound URL fails to load, ErrorPlaceholder shows the anonymous player image,
            // so column 0 is still filled.
            var cachedImageTeamLogo = new CachedImage
            {
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 35,
                ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
            };
            // No row is set, so the logo stays in row 0 and never overlaps the separator.
            cachedImageTeamLogo.SetBinding(CachedImage.SourceProperty, new Binding("FantasyTeamLogoImageUrl"));
            Grid.SetColumn(cachedImageTeamLogo, 0);

            // TailTruncation keeps a long team name on one line ending in an ellipsis, while the
            // player descriptions below wrap instead.
            var teamNameLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.TailTruncation,
                Margin = new Thickness(0, 0, 5, 0)
            };
            teamNameLabel.SetBinding(Label.TextProperty, new Binding("FantasyTeamName"));

            var addPlayerImage = new Image
            {
                Source = ImageSource.FromFile("addPlayer.png"),
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 18
            };
            Grid.SetRow(addPlayerImage, 1);
            Grid.SetColumn(addPlayerImage, 2);

            // The requested player text is carried by a Span inside a FormattedString rather than
            // by the label's Text, so the binding is placed on the span itself.
            var requestedPlayerSpan = new Span();
            requestedPlayerSpan.SetBinding(Span.TextProperty, new Binding("RequestedPlayerDescription"));

            // Icon and description sit side by side with 5 units between them. WordWrap lets a
            // long description continue onto further lines within the star column.
            var requestedAssetGroup = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                Children =
                {
                    addPlayerImage,
                    new Label
                    {
                        FontSize = 13,
                        LineBreakMode = LineBreakMode.WordWrap,
                        FormattedText = new FormattedString
                        {
                            Spans =
                            {
                                requestedPlayerSpan
                            }
                        }
                    }
                }
            };

            var dropPlayerImage = new Image
            {
                Source = ImageSource.FromFile("dropPlayer.png"),
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 18
            };
            Grid.SetRow(dropPlayerImage, 1);
            Grid.SetColumn(dropPlayerImage, 2);

            var droppedPlayerSpan = new Span();
            droppedPlayerSpan.SetBinding(Span.TextProperty, new Binding("DroppedPlayerDescription"));

            // Mirrors the requested group but with the drop icon and DroppedPlayerDescription, so
            // the two lines line up the same way.
            var droppedAssetGroup = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                Children =
                {
                    dropPlayerImage,
                    new Label
                    {
                        FontSize = 13,
                        LineBreakMode = LineBreakMode.WordWrap,
                        FormattedText = new FormattedString
                        {
                            Spans =
                            {
                                droppedPlayerSpan
                            }
                        }
                    }
                }
            };

            // Stacks name, requested line and dropped line top to bottom with 3 units between
            // them, filling column 2.
            var teamGroup = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                Spacing = 3,
                VerticalOptions = LayoutOptions.Start,
                Children =
                {
                    teamNameLabel,
                    requestedAssetGroup,
                    droppedAssetGroup
                }
            };
            Grid.SetColumn(teamGroup, 2);

            var bidAmountLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            // N0 gives group separators and no decimals. For example, 12500 shows as 12,500 under
            // en-US culture and 99.6 rounds to 100. The dollar sign is a separate label, so the
            // format string adds no currency symbol.
            bidAmountLabel.SetBinding(Label.TextProperty, new Binding("BidAmount", stringFormat: "{0:N0}"));

            var nextHighestBidLabel = new Label
            {
                FontAttributes = FontAttributes.Italic,
                FontSize = 13,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            nextHighestBidLabel.SetBinding(Label.TextProperty, new Binding("NextHighestBid", stringFormat: "{0:N0}"));

            // Two right-aligned lines each pair a "$" label with an amount. The bid uses bold 16,
            // matching the team name, and the next highest bid uses italic 13, matching the
            // description lines.
            var bidValueGroup = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new StackLayout
                    {
                        Spacing = 0,
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.Start,
                        Children =
                        {
                            new Label
                            {
                                FontAttributes = FontAttributes.Bold,
                                FontSize = 16,
                                Text = "$",
                                HorizontalOptions = LayoutOptions.End,
                                VerticalOptions = LayoutOptions.Start
                            },
                            bidAmountLabel
                        }
                    },
                    new StackLayout
                    {
                        Spacing = 0,
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.Start,
                        Children =
                        {
                            new Label
                            {
                                FontAttributes = FontAttributes.Italic,
                                FontSize = 13,
                                Text = "$",
                                HorizontalOptions = LayoutOptions.End,
                                VerticalOptions = LayoutOptions.Start
                            },
                            nextHighestBidLabel
                        }
                    }
                }
            };
            Grid.SetColumn(bidValueGroup, 3);

            mainLayout.Children.Add(cachedImageTeamLogo);
            mainLayout.Children.Add(teamGroup);
            mainLayout.Children.Add(bidValueGroup);

            // The border goes alone in the 7-unit row 1 and spans all four columns, so the
            // separator runs the full row width beneath the content.
            var border = new Border
            {
                Style = LookupStaticResource("TableRowSeparatorDark") as Style,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(border, 1);
            Grid.SetColumnSpan(border, 4);

            mainLayout.Children.Add(border);

            // The grid is the template's root element, and it is the element whose BindingContext
            // the bindings above resolve against.
            return mainLayout;
        });
    }
}
