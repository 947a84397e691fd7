/*
 * Builds the view for one results date in code. It shows a bold header row with the formatted
 * processing date, and below it a list with one row per report item, each drawn by the report item
 * template. Colors and styles are looked up in root's resources first and then in the
 * application's, so a page-level key overrides an app-wide one.
 */
using CALMEDOR.Shared.Models;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class BidGroupsReportPage : ContentPage
    {
        private sealed partial class ResultsDateTemplate
        {
            internal object LoadDataTemplate()
            {
                var view = new StackLayout();

                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0d,
                    ColumnSpacing = 0d,
                    Padding = new Thickness(5d, 0d, 5d, 0d)
                };
                // The background follows the app theme, switching between the light and dark gray
                // resources.
                grid.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                    (Color)FindResource("SystemGray6Light"),
                    (Color)FindResource("SystemGray6Dark"));
                grid.RowDefinitions.Add(new RowDefinition { Height = 38 });

                var label = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = 14d,
                    FontAttributes = FontAttributes.Bold
                };
                // The path is resolved against the binding context, so it only shows text when
                // that context is an FAABResultsDate.
                label.SetBinding(Label.TextProperty, nameof(FAABResultsDate.FAABProcessingDateFormatted));
                label.SetAppThemeColor(Label.TextColorProperty,
                    (Color)FindResource("SystemGray0Light"),
                    (Color)FindResource("SystemGray0Dark"));
                grid.Children.Add(label);
                view.Children.Add(grid);

                var stacklayout = new StackLayout();
                // BindableLayout makes this StackLayout create one child for each entry in
                // ReportItems.
                stacklayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(FAABResultsDate.ReportItems));
                stacklayout.Style = (Style)FindResource("LightDarkStack");
                var itemTemplate = new ReportItemTemplate();
                // Passing the same root lets item rows resolve resources the same way as this
                // template.
                itemTemplate.root = root;
                // The DataTemplate uses the method as a factory and calls it for each item.
                BindableLayout.SetItemTemplate(stacklayout, new DataTemplate(itemTemplate.LoadDataTemplate));
                view.Children.Add(stacklayout);

                return view;
            }

            private object FindResource(string key)
            {
                var page = root as VisualElement;
                // The page dictionary is skipped when root is not a VisualElement, has no
                // resources, or lacks the key.
                if (page != null && page.Resources != null && page.Resources.TryGetValue(key, out var value))
                {
                    return value;
                }
                return Application.Current.Resources[key];
            }
        }
    }
}
