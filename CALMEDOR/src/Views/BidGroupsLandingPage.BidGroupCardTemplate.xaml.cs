/*
 * Builds, in code, the view tree for one bid group card: a rounded Frame around a six-row,
 * two-column Grid holding the primary player line, a contingency list, a drop list, two separators
 * and an Edit/Delete action bar. Each call to LoadDataTemplate creates a new tree, and bindings
 * without an explicit source resolve against the card's BindingContext. The contingency and drop
 * lists each get their own row loader, which is handed this loader's root and an ancestor array
 * that WithParents extends with the card's elements. FindResource looks a key up on root first and
 * falls back to the application resources. The Edit and Delete buttons take their commands from
 * the landing page's BindingContext and pass the card's item as the parameter.
 */
#pragma warning disable 105
using System;
using Xamarin.Forms;

namespace CALMEDOR.Views {

    public partial class BidGroupsLandingPage : Xamarin.Forms.ContentPage {

        private sealed partial class BidGroupCardTemplate {

            /// <summary>
            /// Returns the card Frame; the Grid is attached as its Content only after every child
            /// and nested grid has been added.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var card = new Frame();
                // The cast requires the resource found under this key to be a Style.
                card.Style = (Style)FindResource("CardRounded");

                var grid = new Grid
                {
                    Padding = new Thickness(0, 20, 0, 0),
                    RowSpacing = 0,
                    ColumnSpacing = 0
                };
                // Rows: 0 is a fixed 30 for the primary line, 1 and 3 size to the contingency and
                // drop lists, 2 and 4 are one-unit separator rows, and 5 is the 50-high action
                // bar.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
                // Column 0 is a fixed 100 wide for the captions, and column 1 takes the remaining
                // width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var primaryCaption = new Label
                {
                    Text = "PRIMARY",
                    FontSize = 13,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, 2, 0, 0)
                };
                primaryCaption.SetAppThemeColor(Label.TextColorProperty, (Color)FindResource("SystemGrayLight"), (Color)FindResource("SystemGrayDark"));
                // No column is set, so the caption stays in column 0.
                Grid.SetRow(primaryCaption, 0);
                grid.Children.Add(primaryCaption);

                // The icon shares row 0, column 1 with the primary player label; its -20 top
                // margin cancels the grid's 20 top padding, and End alignment pins it to the right
                // edge.
                var globalIcon = new Image
                {
                    Source = "globalIcon.png",
                    HorizontalOptions = LayoutOptions.End,
                    Margin = new Thickness(0, -20, -4, 30)
                };
                // The icon is shown only while CreatedFromGlobalBidGroup is true on the bound
                // item.
                globalIcon.SetBinding(VisualElement.IsVisibleProperty, "CreatedFromGlobalBidGroup");
                Grid.SetRow(globalIcon, 0);
                Grid.SetColumn(globalIcon, 1);
                grid.Children.Add(globalIcon);

                var primaryPlayer = new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    FontSize = 15
                };
                // Spans are joined with no separator inserted, so any spacing between amount,
                // name, position and team has to come from the bound strings themselves.
                var primaryText = new FormattedString();
                primaryText.Spans.Add(new Span { Text = "$" });
                var bidAmount = new Span();
                bidAmount.SetBinding(Span.TextProperty, new Binding("PrimaryPlayer.BidAmountFormattedString", stringFormat: "{0:N0}"));
                primaryText.Spans.Add(bidAmount);
                var playerName = new Span
                {
                    FontSize = 15,
                    FontAttributes = FontAttributes.Bold
                };
                playerName.SetBinding(Span.TextProperty, "PrimaryPlayer.PlayerNameFormattedString");
                primaryText.Spans.Add(playerName);
                var position = new Span();
                position.SetBinding(Span.TextProperty, "PrimaryPlayer.PositionFormattedString");
                primaryText.Spans.Add(position);
                var team = new Span();
                team.SetBinding(Span.TextProperty, "PrimaryPlayer.NFLTeamFormattedString");
                primaryText.Spans.Add(team);
                primaryPlayer.FormattedText = primaryText;
                Grid.SetRow(primaryPlayer, 0);
                Grid.SetColumn(primaryPlayer, 1);
                grid.Children.Add(primaryPlayer);

                var contingencyCaption = new Label
                {
                    Text = "CONTNGENCY",
                    FontSize = 13,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(0, 7, 0, 10)
                };
                contingencyCaption.SetAppThemeColor(Label.TextColorProperty, (Color)FindResource("SystemGrayLight"), (Color)FindResource("SystemGrayDark"));
                Grid.SetRow(contingencyCaption, 1);
                Grid.SetColumn(contingencyCaption, 0);
                grid.Children.Add(contingencyCaption);

                var contingencyList = new StackLayout
                {
                    Spacing = 3,
                    Padding = new Thickness(0, 5, 0, 10),
                    VerticalOptions = LayoutOptions.Start
                };
                // BindableLayout creates one child view per item in ContingencyPlayers, using the
                // template set below.
                contingencyList.SetBinding(BindableLayout.ItemsSourceProperty, "ContingencyPlayers");
                var contingencyLoader = new ContingencyPlayerRowTemplate();
                // DataTemplate keeps the loader's method as a factory and calls it each time a row
                // view is needed.
                var contingencyTemplate = new DataTemplate(contingencyLoader.LoadDataTemplate);
                // WithParents puts template, list, grid and card, in that order, ahead of this
                // loader's own parentValues. parentValues must already be non-null here, because
                // WithParents reads its Length.
                contingencyLoader.parentValues = WithParents(contingencyTemplate, contingencyList, grid, card);
                // The row loader gets the same root, so its own resource and name lookups start
                // from the same element as this card's.
                contingencyLoader.root = root;
                // The template is attached only after the loader's fields are set, so no row can
                // be built with an empty parent chain.
                BindableLayout.SetItemTemplate(contingencyList, contingencyTemplate);
                Grid.SetRow(contingencyList, 1);
                Grid.SetColumn(contingencyList, 1);
                grid.Children.Add(contingencyList);

                var firstSeparator = new Frame();
                // Separators span both columns and sit in the one-unit rows 2 and 4, so they
                // render as thin lines.
                firstSeparator.Style = (Style)FindResource("TableRowSeparatorDark");
                Grid.SetRow(firstSeparator, 2);
                Grid.SetColumnSpan(firstSeparator, 2);
                grid.Children.Add(firstSeparator);

                var dropCaption = new Label
                {
                    Text = "DROP",
                    FontSize = 13,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(0, 7, 0, 10)
                };
                dropCaption.SetAppThemeColor(Label.TextColorProperty, (Color)FindResource("SystemGrayLight"), (Color)FindResource("SystemGrayDark"));
                Grid.SetRow(dropCaption, 3);
                Grid.SetColumn(dropCaption, 0);
                grid.Children.Add(dropCaption);

                var dropList = new StackLayout
                {
                    Spacing = 3,
                    Padding = new Thickness(0, 5, 0, 10),
                    VerticalOptions = LayoutOptions.Start
                };
                // Same wiring as the contingency list, with BidGroupDropPlayers as the source and
                // a separate loader and template.
                dropList.SetBinding(BindableLayout.ItemsSourceProperty, "BidGroupDropPlayers");
                var dropLoader = new DropPlayerRowTemplate();
                var dropTemplate = new DataTemplate(dropLoader.LoadDataTemplate);
                dropLoader.parentValues = WithParents(dropTemplate, dropList, grid, card);
                dropLoader.root = root;
                BindableLayout.SetItemTemplate(dropList, dropTemplate);
                Grid.SetRow(dropList, 3);
                Grid.SetColumn(dropList, 1);
                grid.Children.Add(dropList);

                var secondSeparator = new Frame();
                secondSeparator.Style = (Style)FindResource("TableRowSeparatorDark");
                Grid.SetRow(secondSeparator, 4);
                Grid.SetColumnSpan(secondSeparator, 2);
                grid.Children.Add(secondSeparator);

                // The action bar has two equal star columns split by a 1-wide divider column; each
                // half holds an icon with a centred button on top of it.
                var actions = new Grid { Margin = new Thickness(0, 0, 0, 0) };
                actions.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
                actions.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                actions.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
                actions.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                Grid.SetRow(actions, 5);
                Grid.SetColumnSpan(actions, 2);

                // FindByName searches root's name scope; the cast requires root to be an Element.
                var landingPage = ((Element)root).FindByName<object>("CALMEDORBidGroupsLandingPage");

                // The icon and the Edit button share column 0. The large right margin pushes the
                // icon left of the centred text, and the top and bottom margins differ between iOS
                // and other platforms.
                var editIcon = new ImageButton
                {
                    Source = "icon_edit_green.png",
                    BackgroundColor = Color.Transparent,
                    Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 17, 63, 17) : new Thickness(0, 20, 63, 14)
                };
                Grid.SetColumn(editIcon, 0);
                actions.Children.Add(editIcon);

                var editButton = new Button
                {
                    Text = "Edit",
                    Style = (Style)FindResource("TransparentButton"),
                    Padding = new Thickness(8, 15, 8, 15),
                    TextColor = Color.FromRgb(120, 193, 56),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 18,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                // The command is taken from the landing page's BindingContext rather than from the
                // card item, because the item is the card's own binding context.
                editButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.EditBidGroupCommand", source: landingPage));
                // The path "." passes the whole bound item for this card as the command parameter.
                editButton.SetBinding(Button.CommandParameterProperty, ".");
                Grid.SetColumn(editButton, 0);
                actions.Children.Add(editButton);

                var divider = new Frame();
                // The divider's background follows the app theme, so the 1-wide column shows as a
                // thin vertical line.
                divider.SetAppThemeColor(VisualElement.BackgroundColorProperty, (Color)FindResource("SystemGray4Light"), (Color)FindResource("SystemGray4Dark"));
                Grid.SetColumn(divider, 1);
                actions.Children.Add(divider);

                // Same layout as the edit icon, but in column 2 and with different margins, so it
                // sits left of the Delete text.
                var deleteIcon = new ImageButton
                {
                    Source = "trade_reject.png",
                    BackgroundColor = Color.Transparent,
                    Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 17, 80, 17) : new Thickness(0, 20, 76, 14)
                };
                Grid.SetColumn(deleteIcon, 2);
                actions.Children.Add(deleteIcon);

                var deleteButton = new Button
                {
                    Text = "Delete",
                    Style = (Style)FindResource("TransparentButtonRed"),
                    Padding = new Thickness(8, 15, 8, 15),
                    FontSize = 18,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                // Bound the same way as Edit, so DeleteBidGroupCommand on the page's
                // BindingContext receives this card's item.
                deleteButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DeleteBidGroupCommand", source: landingPage));
                deleteButton.SetBinding(Button.CommandParameterProperty, ".");
                Grid.SetColumn(deleteButton, 2);
                actions.Children.Add(deleteButton);

                // The action grid is added after its children, using the row 5 and column span set
                // on it earlier.
                grid.Children.Add(actions);

                card.Content = grid;
                return card;
            }

            /// <summary>
            /// Checks root's own Resources when root is a VisualElement whose dictionary is
            /// non-null, and otherwise reads Application.Current.Resources by indexer.
            /// </summary>
            object FindResource(string key)
            {
                if (root is VisualElement page && page.Resources != null && page.Resources.TryGetValue(key, out var value))
                    return value;
                return Application.Current.Resources[key];
            }

            /// <summary>
            /// Returns a new array with the given ancestors first and parentValues after them. For
            /// example, 4 ancestors and 2 parent values give 6 slots, with the ancestors at 0–3 and
            /// the parent values at 4–5.
            /// </summary>
            object[] WithParents(params object[] ancestors)
            {
                var values = new object[ancestors.Length + parentValues.Length];
                ancestors.CopyTo(values, 0);
                parentValues.CopyTo(values, ancestors.Length);
                return values;
            }
        }
    }
}
