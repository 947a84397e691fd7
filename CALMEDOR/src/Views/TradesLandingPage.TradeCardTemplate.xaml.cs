/*
 * Builds in code the visual tree for one trade card, used as a data template item: a rounded frame
 * around a zero-spacing stack with a bound summary grid, four bound lists of offered and requested
 * players and draft picks, separators and a withdraw action. Each nested list gets its own
 * DataTemplate whose LoadTemplate hook is a row loader object. WithParents gives that loader the
 * new list's containers, innermost first, followed by this template's own parentValues.
 * FindResource and FindByName walk that same chain, so lookups resolve from the nearest ancestor
 * outward. parentValues must be assigned before LoadDataTemplate runs, since WithParents and both
 * lookups read it.
 */
namespace CALMEDOR.Views
{
    using System.Collections.Generic;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class TradesLandingPage : ContentPage
    {
        private sealed partial class TradeCardTemplate
        {
            /// <summary>
            /// Returns the finished Frame as object, the same shape as the row loaders'
            /// LoadDataTemplate methods, which are assigned to DataTemplate.LoadTemplate below.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var card = new Frame();
                // Each card gets a fresh name scope of its own instead of sharing the page's
                // scope. The card is passed to every row loader's chain, so that scope is the
                // first searched there.
                NameScope.SetNameScope(card, new NameScope());
                // The card itself is not in this template's parentValues, so the lookup searches
                // only the inherited chain and then the application resources. A missing key
                // throws KeyNotFoundException, and a value that is not a Style throws
                // InvalidCastException.
                card.Style = (Style)FindResource("CardRounded");

                var cardStack = CreateSection();

                var summaryGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 5,
                    Margin = new Thickness(5, 10, 0, 10)
                };
                // Three fixed 17-unit rows hold the single-line values. The fourth row is Auto so
                // the message can grow to whatever height it needs.
                summaryGrid.RowDefinitions.Add(new RowDefinition { Height = 17 });
                summaryGrid.RowDefinitions.Add(new RowDefinition { Height = 17 });
                summaryGrid.RowDefinitions.Add(new RowDefinition { Height = 17 });
                summaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Captions get a fixed 100-unit column, and the values take the remaining width.
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 100 });
                summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                AddSummaryRow(summaryGrid, 0, "TRADE WITH", LayoutOptions.End, "OtherTeamName");
                AddSummaryRow(summaryGrid, 1, "STATUS", LayoutOptions.End, "TradeStatus");
                AddSummaryRow(summaryGrid, 2, "EXPIRATION", LayoutOptions.End, "TradeExpiryDateTime");
                // The message caption is aligned to Start so it stays at the top when the message
                // wraps over several lines. The three fixed rows use End.
                AddSummaryRow(summaryGrid, 3, "MESSAGE", LayoutOptions.Start, "TradeMessage");
                cardStack.Children.Add(summaryGrid);

                var playersTradedSection = CreateSection();
                playersTradedSection.Children.Add(CreatePlayersHeader("PLAYERS TRADED"));
                var playersOfferedList = CreateItemsList("PlayersOffered");
                var playersOfferedTemplate = new DataTemplate();
                // The chain passed in is template, list, section, card stack and card, then this
                // template's parents. A lookup by the row loader therefore checks the nearest
                // container first.
                var playersOfferedLoader = new PlayersOfferedRowTemplate
                {
                    parentValues = WithParents(playersOfferedTemplate, playersOfferedList, playersTradedSection, cardStack, card),
                    root = this.root
                };
                ((IDataTemplate)playersOfferedTemplate).LoadTemplate = playersOfferedLoader.LoadDataTemplate;
                // LoadTemplate is hooked up before the template is attached. Each item the
                // PlayersOffered binding yields is then built by calling the loader's
                // LoadDataTemplate.
                BindableLayout.SetItemTemplate(playersOfferedList, playersOfferedTemplate);
                playersTradedSection.Children.Add(playersOfferedList);
                cardStack.Children.Add(playersTradedSection);

                // Unlike the players sections, the draft pick title is added to the card stack
                // itself and has no table header.
                cardStack.Children.Add(CreateSectionTitle("DRAFT PICKS TRADED"));

                var draftPicksTradedSection = CreateSection();
                var draftPicksOfferedList = CreateItemsList("DraftPicksOffered");
                var draftPicksOfferedTemplate = new DataTemplate();
                var draftPicksOfferedLoader = new DraftPicksOfferedRowTemplate
                {
                    parentValues = WithParents(draftPicksOfferedTemplate, draftPicksOfferedList, draftPicksTradedSection, cardStack, card),
                    root = this.root
                };
                ((IDataTemplate)draftPicksOfferedTemplate).LoadTemplate = draftPicksOfferedLoader.LoadDataTemplate;
                BindableLayout.SetItemTemplate(draftPicksOfferedList, draftPicksOfferedTemplate);
                draftPicksTradedSection.Children.Add(draftPicksOfferedList);
                cardStack.Children.Add(draftPicksTradedSection);

                cardStack.Children.Add(CreateSeparator());

                var playersReceivedSection = CreateSection();
                playersReceivedSection.Children.Add(CreatePlayersHeader("PLAYERS RECEIVED"));
                var playersRequestedList = CreateItemsList("PlayersRequested");
                var playersRequestedTemplate = new DataTemplate();
                var playersRequestedLoader = new PlayersRequestedRowTemplate
                {
                    parentValues = WithParents(playersRequestedTemplate, playersRequestedList, playersReceivedSection, cardStack, card),
                    root = this.root
                };
                ((IDataTemplate)playersRequestedTemplate).LoadTemplate = playersRequestedLoader.LoadDataTemplate;
                BindableLayout.SetItemTemplate(playersRequestedList, playersRequestedTemplate);
                playersReceivedSection.Children.Add(playersRequestedList);
                cardStack.Children.Add(playersReceivedSection);

                cardStack.Children.Add(CreateSectionTitle("DRAFT PICKS RECEIVED"));

                var draftPicksReceivedSection = CreateSection();
                var draftPicksRequestedList = CreateItemsList("DraftPicksRequested");
                var draftPicksRequestedTemplate = new DataTemplate();
                var draftPicksRequestedLoader = new DraftPicksRequestedRowTemplate
                {
                    parentValues = WithParents(draftPicksRequestedTemplate, draftPicksRequestedList, draftPicksReceivedSection, cardStack, card),
                    root = this.root
                };
                ((IDataTemplate)draftPicksRequestedTemplate).LoadTemplate = draftPicksRequestedLoader.LoadDataTemplate;
                BindableLayout.SetItemTemplate(draftPicksRequestedList, draftPicksRequestedTemplate);
                draftPicksReceivedSection.Children.Add(draftPicksRequestedList);
                cardStack.Children.Add(draftPicksReceivedSection);

                cardStack.Children.Add(CreateSeparator());

                // The -10 top margin offsets the 10-unit bottom margin of the separator added just
                // before.
                var actionsGrid = new Grid { Margin = new Thickness(0, -10, 0, 0) };
                actionsGrid.RowDefinitions.Add(new RowDefinition { Height = 50 });

                // The image button and the text button share the grid's single cell and overlap.
                // The 150-unit right margin keeps the image to the left of the centred text. Both
                // bind IsVisible to ShowWithdrawButton, so they appear and hide together.
                var withdrawImageButton = new ImageButton
                {
                    Source = ImageSource.FromFile("trade_reject.png"),
                    Margin = new Thickness(0, 17, 150, 17),
                    BackgroundColor = Color.Transparent
                };
                withdrawImageButton.SetBinding(VisualElement.IsVisibleProperty, "ShowWithdrawButton");
                actionsGrid.Children.Add(withdrawImageButton);

                var withdrawButton = new Button();
                // The card's binding context is the trade item, so the command is reached through
                // the BindingContext of the element named CALMEDORTradesLandingPage. FindByName
                // finds that element in the inherited chain, or throws if no scope there holds the
                // name.
                withdrawButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.WithdrawTradeCommand", source: FindByName("CALMEDORTradesLandingPage")));
                // The path "." passes the whole trade item bound to this card as the command
                // parameter.
                withdrawButton.SetBinding(Button.CommandParameterProperty, ".");
                withdrawButton.Text = "Withdraw Offer";
                withdrawButton.FontSize = 18;
                withdrawButton.FontAttributes = FontAttributes.Bold;
                // The resource is unboxed to Color, so a value of any other type throws
                // InvalidCastException.
                withdrawButton.TextColor = (Color)FindResource("Red1");
                withdrawButton.BackgroundColor = Color.Transparent;
                withdrawButton.SetBinding(VisualElement.IsVisibleProperty, "ShowWithdrawButton");
                actionsGrid.Children.Add(withdrawButton);
                cardStack.Children.Add(actionsGrid);

                card.Content = cardStack;
                return card;
            }

            /// <summary>
            /// Used for the card body and for each section. With Spacing 0, children sit flush and
            /// the gaps come only from their own margins.
            /// </summary>
            private static StackLayout CreateSection()
                => new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 0
                };

            /// <summary>
            /// Puts a fixed caption in column 0 and, in column 1, a label whose Text is bound to
            /// valuePath on the card's binding context. For example, row 2 shows "EXPIRATION"
            /// beside the bound TradeExpiryDateTime.
            /// </summary>
            private static void AddSummaryRow(Grid grid, int row, string caption, LayoutOptions captionAlignment, string valuePath)
            {
                var captionLabel = new Label { Text = caption, FontSize = 12, VerticalOptions = captionAlignment };
                Grid.SetRow(captionLabel, row);
                Grid.SetColumn(captionLabel, 0);
                grid.Children.Add(captionLabel);

                var valueLabel = new Label { FontSize = 13 };
                valueLabel.SetBinding(Label.TextProperty, valuePath);
                Grid.SetRow(valueLabel, row);
                Grid.SetColumn(valueLabel, 1);
                grid.Children.Add(valueLabel);
            }

            /// <summary>
            /// The title spans the first two columns, so it gets 47 units plus the star width.
            /// "NEXT OPP" sits in the 78-unit column and "AVG" in the 40-unit column. The 1-unit
            /// second row holds a separator spanning all four columns.
            /// </summary>
            private Grid CreatePlayersHeader(string title)
            {
                var header = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 1
                };
                header.RowDefinitions.Add(new RowDefinition { Height = 20 });
                header.RowDefinitions.Add(new RowDefinition { Height = 1 });
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = 47 });
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = 78 });
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });

                var titleLabel = new Label
                {
                    Text = title,
                    Style = (Style)FindResource("TableHeader"),
                    HorizontalOptions = LayoutOptions.Start,
                    Padding = new Thickness(5, 0, 0, 0)
                };
                Grid.SetRow(titleLabel, 0);
                Grid.SetColumnSpan(titleLabel, 2);
                header.Children.Add(titleLabel);

                var nextOpponentLabel = new Label
                {
                    Text = "NEXT OPP",
                    Style = (Style)FindResource("TableHeader"),
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start
                };
                Grid.SetRow(nextOpponentLabel, 0);
                Grid.SetColumn(nextOpponentLabel, 2);
                header.Children.Add(nextOpponentLabel);

                var averageLabel = new Label
                {
                    Text = "AVG",
                    Style = (Style)FindResource("TableHeader"),
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                Grid.SetRow(averageLabel, 0);
                Grid.SetColumn(averageLabel, 3);
                header.Children.Add(averageLabel);

                var rowSeparator = new Frame { Style = (Style)FindResource("TableRowSeparator") };
                Grid.SetRow(rowSeparator, 1);
                Grid.SetColumn(rowSeparator, 0);
                Grid.SetColumnSpan(rowSeparator, 4);
                header.Children.Add(rowSeparator);

                return header;
            }

            /// <summary>
            /// The plain StackLayout becomes a bindable layout by binding ItemsSource to itemsPath.
            /// Its rows appear only once an item template is set on it.
            /// </summary>
            private static StackLayout CreateItemsList(string itemsPath)
            {
                var list = new StackLayout();
                list.SetBinding(BindableLayout.ItemsSourceProperty, itemsPath);
                return list;
            }

            private static Label CreateSectionTitle(string text)
                => new Label
                {
                    Text = text,
                    FontSize = 13,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 10, 0, 0)
                };

            private BoxView CreateSeparator()
                => new BoxView
                {
                    Style = (Style)FindResource("LightDarkGray6BoxView"),
                    HeightRequest = 1,
                    Margin = new Thickness(-10, 10, -10, 10)
                };

            /// <summary>
            /// The new elements are put first so they are searched before the inherited parents.
            /// Example: 5 elements and 3 parents give an 8-entry array, with the elements at 0–4
            /// and the parents at 5–7.
            /// </summary>
            private object[] WithParents(params object[] elements)
            {
                var values = new object[elements.Length + parentValues.Length];
                elements.CopyTo(values, 0);
                parentValues.CopyTo(values, elements.Length);
                return values;
            }

            private object FindResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    // Only elements that provide resources and have already created them are
                    // consulted. The first match in chain order wins, so a nearer ancestor shadows
                    // the same key further out.
                    if (parent is IResourcesProvider provider && provider.IsResourcesCreated && provider.Resources.TryGetValue(key, out var value))
                        return value;
                }

                // The application resources are the last fallback. This step is skipped when there
                // is no current Application.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
                    return applicationValue;

                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }

            private object FindByName(string name)
            {
                foreach (var parent in parentValues)
                {
                    // Only bindable objects can carry an attached name scope, so other entries in
                    // the chain are skipped.
                    if (parent is BindableObject bindable)
                    {
                        var scope = NameScope.GetNameScope(bindable);
                        // Elements without their own scope return null and are passed over. The
                        // first element found, searching innermost first, is returned.
                        var found = scope?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }

                throw new KeyNotFoundException($"Can not find the object referenced by `{name}`");
            }
        }
    }
}
