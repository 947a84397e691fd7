/*
 * Builds the row template for a list of draft picks on a trade-creation page: each row shows the
 * pick's description, an add button, and a thin separator beneath. The label text and the button's
 * text and style bind to the row item, while the button's command binds to the page's binding
 * context.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    public partial class TradeCreationMyAssetsPage : ContentPage
    {
        private DataTemplate LoadDataTemplate()
        {
            // The factory runs for each row that gets displayed, so every row gets its own grid
            // and controls.
            return new DataTemplate(() =>
                {
                    // The first row is 41 units tall for the content and the second is 1 unit for
                    // the separator, and the description column takes whatever width the fixed
                    // 56-unit button column leaves.
                    var grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.Start,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        RowSpacing = 1,
                        RowDefinitions =
                        {
                            new RowDefinition() { Height = new GridLength(41, GridUnitType.Absolute) },
                            new RowDefinition() { Height = new GridLength(1, GridUnitType.Absolute) },
                        },
                        ColumnDefinitions =
                        {
                            new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) },
                            new ColumnDefinition() { Width = new GridLength(56, GridUnitType.Absolute) }
                        }
                    };
                    var draftPickDescriptionLabel = new Label { Style = (Style)Application.Current.Resources["TableData"] };
                    Grid.SetRow(draftPickDescriptionLabel, 0);
                    Grid.SetColumn(draftPickDescriptionLabel, 0);
                    draftPickDescriptionLabel.HorizontalOptions = LayoutOptions.Start;
                    draftPickDescriptionLabel.SetBinding(Label.TextProperty, "DraftPickDescription");
                    grid.Children.Add(draftPickDescriptionLabel);
                    var addCallLogLabel = new Button();
                    Grid.SetRow(addCallLogLabel, 0);
                    Grid.SetColumn(addCallLogLabel, 1);
                    // Using the page as the source is needed because each row's BindingContext is
                    // its item, not the page's view model.
                    addCallLogLabel.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddDraftPickToTradeOfferCommand", source: this));
                    // The path "." hands the whole row item to the command.
                    addCallLogLabel.SetBinding(Button.CommandParameterProperty, ".");
                    // Text and style come from the item, so each row can show its own add state.
                    addCallLogLabel.SetBinding(Button.TextProperty, "AddDraftPickToTradeOfferButtonLabel");
                    addCallLogLabel.SetBinding(VisualElement.StyleProperty, "AddDraftPickToTradeOfferButtonStyle");
                    grid.Children.Add(addCallLogLabel);
                    var separator = new Frame();
                    Grid.SetRow(separator, 1);
                    Grid.SetColumn(separator, 0);
                    // Spanning both columns stretches the separator across the full row width.
                    Grid.SetColumnSpan(separator, 2);
                    separator.Style = (Style)Application.Current.Resources["TableRowSeparator"];
                    grid.Children.Add(separator);
                    return grid;
                }
            );
        }
    }
}
