/*
 * Builds, in code, the visual tree for one transaction row: a date header, then trade,
 * FAAB-acquisition and lineup-change detail grids, then a thin separator, all stacked in one
 * vertical StackLayout. Each piece of text and each image source comes from string-path bindings,
 * so the tree holds no data until a BindingContext reaches it. Which detail grid appears is not
 * decided here; each grid's IsVisible is bound to a flag on the row's data, and hidden grids take
 * no space in the stack. Logos and headshots use FFImageLoading's CachedImage and fall back to a
 * local image when loading fails.
 */
namespace CALMEDOR.Pages {
    using FFImageLoading.Maui;
    
    
    public partial class TransactionsPage : ContentPage {
        
        private sealed partial class TransactionItemTemplate {
            
            /// <summary>
            /// Each call builds and returns a new, unshared root StackLayout, so no controls carry
            /// over between rows; the return type is object, so callers see it only as the root
            /// element.
            /// </summary>
            internal object LoadDataTemplate() {
                StackLayout root = new StackLayout();

                // Date header
                Grid dateGrid = new Grid();
                dateGrid.VerticalOptions = LayoutOptions.Start;
                dateGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                dateGrid.RowSpacing = 0;
                dateGrid.ColumnSpacing = 0;
                // The style is applied as a dynamic resource, so if the resource with this key is
                // replaced at runtime the header restyles without the template being rebuilt.
                dateGrid.SetDynamicResource(VisualElement.StyleProperty, "LightDarkGray6Grid");
                dateGrid.Padding = new Thickness(5, 0, 5, 0);
                // The header has a single row fixed at 38 units, so its height stays the same
                // whatever the date text is.
                dateGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38) });

                Label dateLabel = new Label();
                // Binding paths are plain strings checked only at runtime; renaming a property on
                // the row's data without updating the string here leaves the label empty instead
                // of failing to compile.
                dateLabel.SetBinding(Label.TextProperty, "TransactionDate");
                dateLabel.VerticalOptions = LayoutOptions.Center;
                dateLabel.HorizontalTextAlignment = TextAlignment.Start;
                dateLabel.FontSize = 14;
                dateLabel.SetDynamicResource(VisualElement.StyleProperty, "Gray0Label");
                dateLabel.FontAttributes = FontAttributes.Bold;
                dateGrid.Children.Add(dateLabel);
                root.Children.Add(dateGrid);

                // Trade details
                Grid tradeGrid = new Grid();
                // When ShowTradeDetails is false this grid is hidden, and a hidden child takes no
                // room in the parent StackLayout, so the row shrinks to the sections that remain
                // visible.
                tradeGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowTradeDetails");
                tradeGrid.VerticalOptions = LayoutOptions.Start;
                tradeGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                tradeGrid.RowSpacing = 0;
                tradeGrid.ColumnSpacing = 0;
                tradeGrid.Padding = new Thickness(5, 0, 5, 0);
                // Five columns: logo, text, a 3-unit gap, logo, text. With a 360-wide row and 5
                // units of padding on each side, 350 remains; the fixed columns take 39+3+39 = 81,
                // leaving 269, which the two star columns split evenly at 134.5 each.
                tradeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(39) });
                tradeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                tradeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3) });
                tradeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(39) });
                tradeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // Row 0 is fixed at 24 units for the title; row 1 is Auto, so it grows to fit the
                // taller of the two team columns.
                tradeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(24) });
                tradeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                Label tradingTeamsLabel = new Label();
                Grid.SetRow(tradingTeamsLabel, 0);
                // Spanning all five columns lets the title use the full width; its row stays 24
                // units high, so wrapping adds no height to that row.
                Grid.SetColumnSpan(tradingTeamsLabel, 5);
                tradingTeamsLabel.SetBinding(Label.TextProperty, "TradingTeamsDescription");
                tradingTeamsLabel.FontAttributes = FontAttributes.Bold;
                tradingTeamsLabel.FontSize = 16;
                tradingTeamsLabel.HorizontalOptions = LayoutOptions.Start;
                tradingTeamsLabel.VerticalOptions = LayoutOptions.Start;
                tradingTeamsLabel.LineBreakMode = LineBreakMode.WordWrap;
                tradeGrid.Children.Add(tradingTeamsLabel);

                // Only the height is requested; the logo sits in the 39-unit column, and
                // FFImageLoading sizes its width from the image.
                CachedImage initiatorLogo = new CachedImage();
                Grid.SetRow(initiatorLogo, 1);
                Grid.SetColumn(initiatorLogo, 0);
                initiatorLogo.VerticalOptions = LayoutOptions.Start;
                initiatorLogo.HeightRequest = 35;
                initiatorLogo.SetBinding(CachedImage.SourceProperty, "InitiatorTeamLogoImageUrl");
                // If the bound URL cannot be loaded, this local file is shown in place of the
                // logo.
                initiatorLogo.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
                tradeGrid.Children.Add(initiatorLogo);

                StackLayout initiatorStack = new StackLayout();
                Grid.SetRow(initiatorStack, 1);
                Grid.SetColumn(initiatorStack, 1);
                initiatorStack.HorizontalOptions = LayoutOptions.FillAndExpand;
                initiatorStack.Spacing = 0;
                initiatorStack.VerticalOptions = LayoutOptions.Start;
                // The 4-unit left margin keeps the text off the logo in column 0, since the grid
                // itself has no column spacing.
                initiatorStack.Margin = new Thickness(4, 0, 0, 0);

                Label initiatorHeading = new Label();
                initiatorHeading.SetBinding(Label.TextProperty, "InitiatingTeamHeading");
                initiatorHeading.TextDecorations = TextDecorations.Underline;
                initiatorHeading.FontSize = 13;
                // Tail truncation keeps the underlined heading on one line and cuts off long names
                // instead of wrapping them.
                initiatorHeading.LineBreakMode = LineBreakMode.TailTruncation;
                initiatorHeading.HorizontalOptions = LayoutOptions.Start;
                initiatorStack.Children.Add(initiatorHeading);

                StackLayout initiatorReceivesStack = new StackLayout();
                // The stack's children are driven through BindableLayout by the
                // InitiatingTeamReceives collection on the row's data.
                initiatorReceivesStack.SetBinding(BindableLayout.ItemsSourceProperty, "InitiatingTeamReceives");

                Label initiatorReceivesLabel = new Label();
                initiatorReceivesLabel.FontSize = 13;
                initiatorReceivesLabel.LineBreakMode = LineBreakMode.WordWrap;
                Span initiatorReceivesSpan = new Span();
                // The "." path binds the span to its binding context itself rather than to a
                // property of it.
                initiatorReceivesSpan.SetBinding(Span.TextProperty, ".");
                FormattedString initiatorReceivesText = new FormattedString();
                initiatorReceivesText.Spans.Add(initiatorReceivesSpan);
                initiatorReceivesLabel.FormattedText = initiatorReceivesText;
                initiatorReceivesStack.Children.Add(initiatorReceivesLabel);
                initiatorStack.Children.Add(initiatorReceivesStack);
                tradeGrid.Children.Add(initiatorStack);

                // The other team's logo and text sit in columns 3 and 4, to the right of the
                // 3-unit gap in column 2, mirroring the initiator side.
                CachedImage otherTeamLogo = new CachedImage();
                Grid.SetRow(otherTeamLogo, 1);
                Grid.SetColumn(otherTeamLogo, 3);
                otherTeamLogo.VerticalOptions = LayoutOptions.Start;
                otherTeamLogo.HeightRequest = 35;
                otherTeamLogo.SetBinding(CachedImage.SourceProperty, "OtherTeamLogoImageUrl");
                otherTeamLogo.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
                tradeGrid.Children.Add(otherTeamLogo);

                StackLayout otherTeamStack = new StackLayout();
                Grid.SetRow(otherTeamStack, 1);
                Grid.SetColumn(otherTeamStack, 4);
                otherTeamStack.HorizontalOptions = LayoutOptions.FillAndExpand;
                otherTeamStack.Spacing = 0;
                otherTeamStack.VerticalOptions = LayoutOptions.Start;
                otherTeamStack.Margin = new Thickness(4, 0, 0, 0);

                Label otherTeamHeading = new Label();
                // Truncates in the same way as the initiator heading, so both column headings stay
                // one line tall and the receives lists begin at the same height.
                otherTeamHeading.SetBinding(Label.TextProperty, "OtherTeamHeading");
                otherTeamHeading.TextDecorations = TextDecorations.Underline;
                otherTeamHeading.FontSize = 13;
                otherTeamHeading.LineBreakMode = LineBreakMode.TailTruncation;
                otherTeamHeading.HorizontalOptions = LayoutOptions.Start;
                otherTeamStack.Children.Add(otherTeamHeading);

                StackLayout otherTeamReceivesStack = new StackLayout();
                // Same BindableLayout pattern as the initiator side, sourced from
                // OtherTeamReceives.
                otherTeamReceivesStack.SetBinding(BindableLayout.ItemsSourceProperty, "OtherTeamReceives");

                Label otherTeamReceivesLabel = new Label();
                otherTeamReceivesLabel.FontSize = 13;
                otherTeamReceivesLabel.LineBreakMode = LineBreakMode.WordWrap;
                Span otherTeamReceivesSpan = new Span();
                otherTeamReceivesSpan.SetBinding(Span.TextProperty, ".");
                FormattedString otherTeamReceivesText = new FormattedString();
                otherTeamReceivesText.Spans.Add(otherTeamReceivesSpan);
                otherTeamReceivesLabel.FormattedText = otherTeamReceivesText;
                otherTeamReceivesStack.Children.Add(otherTeamReceivesLabel);
                otherTeamStack.Children.Add(otherTeamReceivesStack);
                tradeGrid.Children.Add(otherTeamStack);
                root.Children.Add(tradeGrid);

                // FAAB details
                Grid faabGrid = new Grid();
                // Shown only while ShowFAABDetails is true; as with the trade grid, it takes no
                // space when hidden.
                faabGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowFAABDetails");
                faabGrid.VerticalOptions = LayoutOptions.Start;
                faabGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                faabGrid.RowSpacing = 0;
                faabGrid.ColumnSpacing = 0;
                faabGrid.Padding = new Thickness(5, 0, 5, 0);
                // Three columns: a 39-unit logo column, an 8-unit gap and a star column that takes
                // whatever width remains. On a 350-unit content width that leaves 303 for the
                // player lines.
                faabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(39) });
                faabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8) });
                faabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                faabGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(24) });
                faabGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                Label faabHeading = new Label();
                // No row is set, so the heading stays in row 0 and spans all three columns. The
                // binding path must match the property name exactly, including its spelling.
                Grid.SetColumnSpan(faabHeading, 3);
                faabHeading.SetBinding(Label.TextProperty, "FAABAcqusitionHeading");
                faabHeading.FontAttributes = FontAttributes.Bold;
                faabHeading.FontSize = 16;
                faabHeading.HorizontalOptions = LayoutOptions.Start;
                faabHeading.VerticalOptions = LayoutOptions.Start;
                faabHeading.LineBreakMode = LineBreakMode.WordWrap;
                faabGrid.Children.Add(faabHeading);

                CachedImage faabTeamLogo = new CachedImage();
                Grid.SetRow(faabTeamLogo, 1);
                Grid.SetColumn(faabTeamLogo, 0);
                faabTeamLogo.VerticalOptions = LayoutOptions.Start;
                faabTeamLogo.HeightRequest = 35;
                // Binds the same TeamLogoImageUrl property as the lineup-change logo below, so
                // both sections show the team from the same field.
                faabTeamLogo.SetBinding(CachedImage.SourceProperty, "TeamLogoImageUrl");
                faabTeamLogo.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
                faabGrid.Children.Add(faabTeamLogo);

                // The stack takes column 2 of row 1, next to the logo; the spacing of 3 separates
                // the won line from the dropped line.
                StackLayout faabPlayersStack = new StackLayout();
                Grid.SetColumn(faabPlayersStack, 2);
                Grid.SetRow(faabPlayersStack, 1);
                faabPlayersStack.HorizontalOptions = LayoutOptions.FillAndExpand;
                faabPlayersStack.Spacing = 3;
                faabPlayersStack.VerticalOptions = LayoutOptions.Start;

                StackLayout playerWonStack = new StackLayout();
                // Horizontal orientation puts the headshot to the left of its text on one line.
                playerWonStack.Orientation = StackOrientation.Horizontal;
                playerWonStack.Spacing = 5;

                CachedImage playerWonHeadshot = new CachedImage();
                Grid.SetRow(playerWonHeadshot, 1);
                Grid.SetColumn(playerWonHeadshot, 2);
                playerWonHeadshot.VerticalOptions = LayoutOptions.Start;
                // The 18-unit headshot is about the height of the 13-point text beside it, far
                // smaller than the 35-unit team logo.
                playerWonHeadshot.HeightRequest = 18;
                playerWonHeadshot.SetBinding(CachedImage.SourceProperty, "FAABPlayerWonHeadshotImageUrl");
                playerWonHeadshot.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
                playerWonStack.Children.Add(playerWonHeadshot);

                Label playerWonLabel = new Label();
                playerWonLabel.FontSize = 13;
                playerWonLabel.LineBreakMode = LineBreakMode.WordWrap;
                Span playerWonSpan = new Span();
                // The won line's text comes only from FAABPlayerWonDetails; no converter or format
                // string is applied.
                playerWonSpan.SetBinding(Span.TextProperty, "FAABPlayerWonDetails");
                FormattedString playerWonText = new FormattedString();
                playerWonText.Spans.Add(playerWonSpan);
                playerWonLabel.FormattedText = playerWonText;
                playerWonStack.Children.Add(playerWonLabel);
                faabPlayersStack.Children.Add(playerWonStack);

                // The dropped-player line has the same layout as the won line, with its own
                // headshot and text bindings.
                StackLayout playerDroppedStack = new StackLayout();
                playerDroppedStack.Orientation = StackOrientation.Horizontal;
                playerDroppedStack.Spacing = 5;

                CachedImage playerDroppedHeadshot = new CachedImage();
                Grid.SetRow(playerDroppedHeadshot, 1);
                Grid.SetColumn(playerDroppedHeadshot, 2);
                playerDroppedHeadshot.VerticalOptions = LayoutOptions.Start;
                playerDroppedHeadshot.HeightRequest = 18;
                playerDroppedHeadshot.SetBinding(CachedImage.SourceProperty, "FAABPlayerDroppedHeadshotImageUrl");
                playerDroppedHeadshot.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
                playerDroppedStack.Children.Add(playerDroppedHeadshot);

                Label playerDroppedLabel = new Label();
                playerDroppedLabel.FontSize = 13;
                playerDroppedLabel.LineBreakMode = LineBreakMode.WordWrap;
                Span playerDroppedSpan = new Span();
                // Bound to FAABPlayerDroppedDetails, separate from the won-player text.
                playerDroppedSpan.SetBinding(Span.TextProperty, "FAABPlayerDroppedDetails");
                FormattedString playerDroppedText = new FormattedString();
                playerDroppedText.Spans.Add(playerDroppedSpan);
                playerDroppedLabel.FormattedText = playerDroppedText;
                playerDroppedStack.Children.Add(playerDroppedLabel);
                faabPlayersStack.Children.Add(playerDroppedStack);
                faabGrid.Children.Add(faabPlayersStack);
                // Added after the trade grid, so if both flags are set the FAAB block appears
                // below the trade block.
                root.Children.Add(faabGrid);

                // Lineup change details
                Grid lineupGrid = new Grid();
                // Shown only while ShowLineupChangeDetails is true; its column and row layout
                // matches the FAAB grid.
                lineupGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowLineupChangeDetails");
                lineupGrid.VerticalOptions = LayoutOptions.Start;
                lineupGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                lineupGrid.RowSpacing = 0;
                lineupGrid.ColumnSpacing = 0;
                lineupGrid.Padding = new Thickness(5, 0, 5, 0);
                lineupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(39) });
                lineupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8) });
                lineupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                lineupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(24) });
                lineupGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                Label lineupHeading = new Label();
                Grid.SetColumnSpan(lineupHeading, 3);
                // The heading text comes from LineupChangeHeading and spans all three columns of
                // row 0.
                lineupHeading.SetBinding(Label.TextProperty, "LineupChangeHeading");
                lineupHeading.FontAttributes = FontAttributes.Bold;
                lineupHeading.FontSize = 16;
                lineupHeading.HorizontalOptions = LayoutOptions.Start;
                lineupHeading.VerticalOptions = LayoutOptions.Start;
                lineupHeading.LineBreakMode = LineBreakMode.WordWrap;
                lineupGrid.Children.Add(lineupHeading);

                CachedImage lineupTeamLogo = new CachedImage();
                Grid.SetRow(lineupTeamLogo, 1);
                Grid.SetColumn(lineupTeamLogo, 0);
                lineupTeamLogo.VerticalOptions = LayoutOptions.Start;
                lineupTeamLogo.HeightRequest = 35;
                // Uses the same logo binding, size and fallback image as the FAAB grid's team
                // logo.
                lineupTeamLogo.SetBinding(CachedImage.SourceProperty, "TeamLogoImageUrl");
                lineupTeamLogo.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
                lineupGrid.Children.Add(lineupTeamLogo);

                StackLayout lineupDetailsStack = new StackLayout();
                Grid.SetColumn(lineupDetailsStack, 2);
                Grid.SetRow(lineupDetailsStack, 1);
                lineupDetailsStack.HorizontalOptions = LayoutOptions.FillAndExpand;
                // A spacing of 3 matches the FAAB player stack, although this stack holds only one
                // line.
                lineupDetailsStack.Spacing = 3;
                lineupDetailsStack.VerticalOptions = LayoutOptions.Start;

                StackLayout lineupChangeStack = new StackLayout();
                lineupChangeStack.Orientation = StackOrientation.Horizontal;
                lineupChangeStack.Spacing = 5;

                Image addPlayerImage = new Image();
                Grid.SetRow(addPlayerImage, 1);
                Grid.SetColumn(addPlayerImage, 2);
                // The icon's source is a fixed local file with no binding, so every lineup-change
                // row shows the same add-player image whatever the change is.
                addPlayerImage.Source = ImageSource.FromFile("addPlayer.png");
                addPlayerImage.VerticalOptions = LayoutOptions.Start;
                addPlayerImage.HeightRequest = 18;
                lineupChangeStack.Children.Add(addPlayerImage);

                Label descriptionLabel = new Label();
                descriptionLabel.FontSize = 13;
                descriptionLabel.LineBreakMode = LineBreakMode.WordWrap;
                Span descriptionSpan = new Span();
                // The description text is bound to TransactionDescription, separate from the
                // heading property above.
                descriptionSpan.SetBinding(Span.TextProperty, "TransactionDescription");
                FormattedString descriptionText = new FormattedString();
                descriptionText.Spans.Add(descriptionSpan);
                descriptionLabel.FormattedText = descriptionText;
                lineupChangeStack.Children.Add(descriptionLabel);
                lineupDetailsStack.Children.Add(lineupChangeStack);
                lineupGrid.Children.Add(lineupDetailsStack);
                root.Children.Add(lineupGrid);

                // Separator
                BoxView separator = new BoxView();
                // The separator is 1 unit high and is added last, so it closes each row below
                // whichever sections are visible.
                separator.HeightRequest = 1;
                // Its color comes from a dynamic style resource, so it updates along with the
                // header's style.
                separator.SetDynamicResource(VisualElement.StyleProperty, "LightDarkGray6BoxView");
                root.Children.Add(separator);

                // The caller receives the whole row tree as its only output; nothing is kept in
                // fields, so each call is independent of earlier ones.
                return root;
            }
        }
    }
}
