/*
 * Builds in code the visual tree for one account transaction row. The tree is a vertical stack
 * holding a date header grid, then a two-column detail grid, then a thin divider. The detail grid
 * puts the description across both columns, with amount and balance side by side beneath it. Every
 * value is bound by property name against the row's binding context, so that context must expose
 * the AccountTransactionMobileVM property names. Each style key read from
 * Application.Current.Resources must exist and hold a Style, or the cast fails.
 */
using CALMEDOR.Communications;

namespace CALMEDOR.Pages
{
    public partial class ProfilePage : ContentPage
    {
        private sealed partial class AccountTransactionRowTemplate
        {
            /// <summary>
            /// Each call creates a fresh StackLayout and children, so no row shares controls with
            /// another; the tree is returned as object.
            /// </summary>
            internal object LoadDataTemplate()
            {
                StackLayout layout = new StackLayout();

                Grid dateGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Style = (Style)Application.Current.Resources["LightDarkGray6Grid"],
                    Padding = new Thickness(10, 0, 10, 0)
                };
                // A single fixed 38-unit row keeps the date header the same height regardless of
                // font scaling.
                dateGrid.RowDefinitions.Add(new RowDefinition { Height = 38 });

                Label dateLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = 14,
                    Style = (Style)Application.Current.Resources["Gray0Label"],
                    FontAttributes = FontAttributes.Bold
                };
                // No source is set, so the path is resolved against whatever binding context the
                // row later receives; nameof keeps the path tied to the view model property.
                dateLabel.SetBinding(Label.TextProperty, nameof(AccountTransactionMobileVM.TransactionDate));
                dateGrid.Children.Add(dateLabel);

                layout.Children.Add(dateGrid);

                Grid detailGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Padding = new Thickness(10, 0, 10, 0)
                };
                // Two equal star columns split the width evenly, e.g. 360 wide minus 20 horizontal
                // padding leaves 170 for each column.
                detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // Row 0 sizes to the wrapped description, while row 1 has a fixed 28-unit height
                // for amount and balance.
                detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                detailGrid.RowDefinitions.Add(new RowDefinition { Height = 28 });

                // Html text type renders markup contained in the description instead of showing it
                // literally.
                Label descriptionLabel = new Label
                {
                    TextType = TextType.Html,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 15,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // With no row set, the label sits in row 0 and spans both columns so long
                // descriptions can wrap across the full width.
                Grid.SetColumnSpan(descriptionLabel, 2);
                descriptionLabel.SetBinding(Label.TextProperty, nameof(AccountTransactionMobileVM.Description));
                detailGrid.Children.Add(descriptionLabel);

                Label amountLabel = new Label
                {
                    FontSize = 14,
                    LineBreakMode = LineBreakMode.WordWrap,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(amountLabel, 1);
                Grid.SetColumn(amountLabel, 0);
                // The static caption span stays plain, and only the second span is bound and bold;
                // that span gets its binding context through the label.
                FormattedString amountText = new FormattedString();
                amountText.Spans.Add(new Span { Text = "Amount: " });
                Span amountSpan = new Span { FontAttributes = FontAttributes.Bold };
                amountSpan.SetBinding(Span.TextProperty, nameof(AccountTransactionMobileVM.AmountDescription));
                amountText.Spans.Add(amountSpan);
                amountLabel.FormattedText = amountText;
                detailGrid.Children.Add(amountLabel);

                Label balanceLabel = new Label
                {
                    FontSize = 14,
                    LineBreakMode = LineBreakMode.WordWrap,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(balanceLabel, 1);
                Grid.SetColumn(balanceLabel, 1);
                // Same pattern as the amount label, placed in the right-hand column of the same
                // row.
                FormattedString balanceText = new FormattedString();
                balanceText.Spans.Add(new Span { Text = "Balance: " });
                Span balanceSpan = new Span { FontAttributes = FontAttributes.Bold };
                balanceSpan.SetBinding(Span.TextProperty, nameof(AccountTransactionMobileVM.AccountBalance));
                balanceText.Spans.Add(balanceSpan);
                balanceLabel.FormattedText = balanceText;
                detailGrid.Children.Add(balanceLabel);

                layout.Children.Add(detailGrid);

                // A 1-unit bar separates this row from the next one in the list.
                BoxView divider = new BoxView
                {
                    HeightRequest = 1,
                    Style = (Style)Application.Current.Resources["LightDarkGray6BoxView"]
                };
                layout.Children.Add(divider);

                return layout;
            }
        }
    }
}
