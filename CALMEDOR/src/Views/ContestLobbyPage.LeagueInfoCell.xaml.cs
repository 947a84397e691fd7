/*
 * Builds the visual row for one league in the contest lobby list, entirely in code. Each row is a
 * card with the league name and draft start on the left and a fixed 166-unit block of status icons
 * and action buttons on the right. Labels and icons bind to the row's own item. Every button's
 * command is instead resolved on the enclosing ContestLobbyPage's BindingContext, with the row
 * item passed as the command parameter. The right-hand block is a grid whose 1-unit columns and
 * row hold thin Frame separators. Some slots hold two alternative elements, and bound visibility
 * flags decide which one appears.
 */
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class ContestLobbyPage : ContentPage
    {
        private sealed partial class LeagueCardTemplate
        {
            /// <summary>
            /// Returns a new ViewCell tree on every call, so no element is shared between rows. The
            /// object return type fits the Func&lt;object&gt; factory shape that a Xamarin
            /// DataTemplate accepts.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Plain paths on this cell resolve against the row item. This helper instead walks
                // up the visual tree to the nearest ContestLobbyPage, so a path such as
                // "BindingContext.JoinLeagueCommand" reaches the page's own context rather than
                // the league item.
                Binding PageBinding(string path) =>
                    new Binding(path, source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ContestLobbyPage)));

                // The cell's BindingContext, normally the list item, flows down to every child
                // built below, so all unsourced bindings read properties of that item.
                var cell = new ViewCell();

                // Zero padding lets the inner grid, and with it the separator lines, run to the
                // card's edges. The bottom margin of 5 spaces the stacked cards apart.
                var card = new Frame
                {
                    Margin = new Thickness(5, 0, 5, 5),
                    Padding = new Thickness(0)
                };
                // A dynamic resource is looked up by key at runtime and reapplied if the resource
                // dictionary entry changes, so the card follows the app's current "CardRounded"
                // style.
                card.SetDynamicResource(VisualElement.StyleProperty, "CardRounded");

                var rowGrid = new Grid
                {
                    Padding = new Thickness(0),
                    RowSpacing = 0,
                    ColumnSpacing = 0
                };
                // The left column takes whatever width remains, and the right column is pinned to
                // 166. That is exactly the sum of the info grid's columns: 1+34+1+60+1+34+1+34 =
                // 166.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(166) });
                // A fixed 70-unit row height gives every league row the same height regardless of
                // how long the name text is.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(70) });

                // Centering the stack vertically keeps the name alone in the middle of the row
                // when the draft start label is hidden.
                var titleStack = new StackLayout
                {
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(titleStack, 0);

                var leagueNameLabel = new Label
                {
                    FontSize = 15,
                    FontAttributes = FontAttributes.Bold,
                    LineBreakMode = LineBreakMode.WordWrap,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(8, 0, 0, 0)
                };
                leagueNameLabel.SetBinding(Label.TextProperty, "LeagueName");
                titleStack.Children.Add(leagueNameLabel);

                var draftStartLabel = new Label
                {
                    FontSize = 13,
                    LineBreakMode = LineBreakMode.WordWrap,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(8, 0, 0, 0)
                };
                draftStartLabel.SetBinding(Label.TextProperty, "DraftStartLabel");
                // The draft start line collapses out of the stack when ShowDraftStartLabel is
                // false, leaving only the league name.
                draftStartLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowDraftStartLabel");
                titleStack.Children.Add(draftStartLabel);
                rowGrid.Children.Add(titleStack);

                // The info block is a grid of alternating 1-unit separator columns and content
                // columns, with two star rows split by a 1-unit row. Inside the 70-unit row each
                // star row gets (70 - 1) / 2 = 34.5 units.
                var infoGrid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    Padding = new Thickness(0)
                };
                Grid.SetColumn(infoGrid, 1);
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(34) });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(34) });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(34) });
                // The middle 1-unit row exists only to carry horizontal separator frames between
                // the top and bottom halves of the content columns.
                infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                infoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                // Spanning all three rows of the 1-unit column 0 turns this empty frame into a
                // full-height vertical line between the title area and the icons.
                var separator0 = new Frame();
                Grid.SetColumn(separator0, 0);
                Grid.SetRowSpan(separator0, 3);
                separator0.SetDynamicResource(VisualElement.StyleProperty, "TableRowSeparatorDark");
                infoGrid.Children.Add(separator0);

                // The top half of column 1 shows the commissioner status icon. Its image comes
                // from the row item, while its command lives on the page.
                var commishButton = new ImageButton
                {
                    Margin = new Thickness(5),
                    HorizontalOptions = LayoutOptions.Center,
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(commishButton, 0);
                Grid.SetColumn(commishButton, 1);
                commishButton.SetBinding(ImageButton.CommandProperty, PageBinding("BindingContext.ShowCommishInfoModalCommand"));
                // The "." path passes the row item itself, so the page command knows which league
                // was tapped.
                commishButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                commishButton.SetBinding(ImageButton.SourceProperty, "CommishStatusIconSource");
                infoGrid.Children.Add(commishButton);

                // This frame sits in the 1-unit row and only in column 1, drawing a short
                // horizontal rule between the commissioner icon and the icon below it.
                var separator1 = new Frame();
                Grid.SetRow(separator1, 1);
                Grid.SetColumn(separator1, 1);
                separator1.SetDynamicResource(VisualElement.StyleProperty, "TableRowSeparatorDark");
                infoGrid.Children.Add(separator1);

                // The draft rounds and roster size buttons both occupy row 2, column 1. The item's
                // ShowDraftRoundsIcon and ShowRosterSizeIcon flags decide which one is visible in
                // that shared slot.
                var draftRoundsButton = new ImageButton
                {
                    Margin = new Thickness(5),
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(draftRoundsButton, 2);
                Grid.SetColumn(draftRoundsButton, 1);
                draftRoundsButton.SetBinding(ImageButton.CommandProperty, PageBinding("BindingContext.ShowDraftRoundsInfoModalCommand"));
                draftRoundsButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                draftRoundsButton.SetBinding(VisualElement.IsVisibleProperty, "ShowDraftRoundsIcon");
                draftRoundsButton.SetBinding(ImageButton.SourceProperty, "DraftRoundsIconSource");
                infoGrid.Children.Add(draftRoundsButton);

                var rosterSizeButton = new ImageButton
                {
                    Margin = new Thickness(5),
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(rosterSizeButton, 2);
                Grid.SetColumn(rosterSizeButton, 1);
                rosterSizeButton.SetBinding(ImageButton.CommandProperty, PageBinding("BindingContext.ShowRosterSizeInfoModalCommand"));
                rosterSizeButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                rosterSizeButton.SetBinding(VisualElement.IsVisibleProperty, "ShowRosterSizeIcon");
                rosterSizeButton.SetBinding(ImageButton.SourceProperty, "RosterSizeIconSource");
                infoGrid.Children.Add(rosterSizeButton);

                // This is a vertical line in the 1-unit column 2 that separates the icon column
                // from the 60-unit remaining teams column.
                var separator2 = new Frame();
                Grid.SetColumn(separator2, 2);
                Grid.SetRowSpan(separator2, 3);
                separator2.SetDynamicResource(VisualElement.StyleProperty, "TableRowSeparatorDark");
                infoGrid.Children.Add(separator2);

                // The remaining teams image and the remaining teams grid both span all rows of
                // column 3. Their separate visibility flags on the item choose between showing an
                // icon or a count.
                var remainingTeamsIcon = new Image
                {
                    Margin = new Thickness(5),
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(remainingTeamsIcon, 0);
                Grid.SetColumn(remainingTeamsIcon, 3);
                Grid.SetRowSpan(remainingTeamsIcon, 3);
                remainingTeamsIcon.SetBinding(VisualElement.IsVisibleProperty, "ShowRemainingTeamsIcon");
                remainingTeamsIcon.SetBinding(Image.SourceProperty, "RemainingTeamsIconSource");
                infoGrid.Children.Add(remainingTeamsIcon);

                // The two rows are a caption row sized to its text and a star row that takes the
                // rest for the count.
                var remainingTeamsGrid = new Grid
                {
                    Margin = new Thickness(5),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(remainingTeamsGrid, 0);
                Grid.SetColumn(remainingTeamsGrid, 3);
                Grid.SetRowSpan(remainingTeamsGrid, 3);
                remainingTeamsGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowRemainingTeamsGrid");
                remainingTeamsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                remainingTeamsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var openSpotsLabel = new Label
                {
                    Text = "Open Spots",
                    FontSize = 10,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(openSpotsLabel, 0);
                remainingTeamsGrid.Children.Add(openSpotsLabel);

                // The negative top margin pulls the count up against the "Open Spots" caption. Its
                // text, font size and color all come from the row item, so the item controls how
                // the number is emphasised.
                var unownedTeamsLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0, -5, 0, 0)
                };
                Grid.SetColumn(unownedTeamsLabel, 0);
                Grid.SetRow(unownedTeamsLabel, 1);
                unownedTeamsLabel.SetBinding(Label.TextProperty, "NumberOfUnownedTeams");
                unownedTeamsLabel.SetBinding(Label.FontSizeProperty, "NumberOfUnownedTeamsFontSize");
                unownedTeamsLabel.SetBinding(Label.TextColorProperty, "NumberOfUnownedTeamsColor");
                remainingTeamsGrid.Children.Add(unownedTeamsLabel);
                infoGrid.Children.Add(remainingTeamsGrid);

                // This is the full-height vertical line in the 1-unit column 4, dividing the
                // remaining teams column from the join and prize/rules area.
                var separator4 = new Frame();
                Grid.SetColumn(separator4, 4);
                Grid.SetRowSpan(separator4, 3);
                separator4.SetDynamicResource(VisualElement.StyleProperty, "TableRowSeparatorDark");
                infoGrid.Children.Add(separator4);

                // The JOIN button spans columns 5 to 7, which is 34 + 1 + 34 = 69 units. That
                // places it across the top half, above both the prizes and the rules buttons.
                var joinButton = new Button
                {
                    Text = "JOIN",
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(joinButton, 5);
                Grid.SetRow(joinButton, 0);
                Grid.SetColumnSpan(joinButton, 3);
                joinButton.SetBinding(Button.CommandProperty, PageBinding("BindingContext.JoinLeagueCommand"));
                joinButton.SetBinding(Button.CommandParameterProperty, ".");
                joinButton.SetDynamicResource(VisualElement.StyleProperty, "TransparentNavLinkButtonActive");
                infoGrid.Children.Add(joinButton);

                // This horizontal rule spans the same three columns as JOIN and divides it from
                // the prize and rules buttons below.
                var separator5 = new Frame();
                Grid.SetColumn(separator5, 5);
                Grid.SetRow(separator5, 1);
                Grid.SetColumnSpan(separator5, 3);
                separator5.SetDynamicResource(VisualElement.StyleProperty, "TableRowSeparatorDark");
                infoGrid.Children.Add(separator5);

                // Unlike the status icons, the prize and rules images are fixed file names and do
                // not vary per league. Only their commands are bound.
                var prizesButton = new ImageButton
                {
                    Source = "icon_prizes.png",
                    BackgroundColor = Color.Transparent,
                    Padding = new Thickness(5),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(prizesButton, 5);
                Grid.SetRow(prizesButton, 2);
                prizesButton.SetBinding(ImageButton.CommandProperty, PageBinding("BindingContext.ShowLeaguePrizeInfoCommand"));
                prizesButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                infoGrid.Children.Add(prizesButton);

                // Placed in the 1-unit column 6 and only in row 2, this frame draws a half-height
                // vertical line between the prizes and rules buttons.
                var separator6 = new Frame();
                Grid.SetColumn(separator6, 6);
                Grid.SetRow(separator6, 2);
                separator6.SetDynamicResource(VisualElement.StyleProperty, "TableRowSeparatorDark");
                infoGrid.Children.Add(separator6);

                var rulesButton = new ImageButton
                {
                    Source = "icon_rules.png",
                    BackgroundColor = Color.Transparent,
                    Padding = new Thickness(5),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(rulesButton, 7);
                Grid.SetRow(rulesButton, 2);
                rulesButton.SetBinding(ImageButton.CommandProperty, PageBinding("BindingContext.ShowLeagueRulesCommand"));
                rulesButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                infoGrid.Children.Add(rulesButton);

                // The info grid goes into column 1 of the row grid, as set earlier by
                // Grid.SetColumn. It is added only after all its children are in place.
                rowGrid.Children.Add(infoGrid);
                // The nesting runs from the cell to the card frame to the row grid. Assigning View
                // last hands the completed tree to the cell that the template returns.
                card.Content = rowGrid;
                cell.View = card;
                return cell;
            }
        }
    }
}
