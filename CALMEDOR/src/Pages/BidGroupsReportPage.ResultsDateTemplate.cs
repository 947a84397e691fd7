/*
 * Builds the item template for a date-grouped results list. Each item shows a themed header with a
 * bold formatted date, then a nested stack of that date's report items, then a one-unit separator
 * line. Colors and the inner stack's style come from LookupStaticResource, which looks in the
 * page's resources before the application's.
 */
using CALMEDOR.Communications;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class BidGroupsReportPage : ContentPage
    {
        private DataTemplate CreateResultsDateTemplate()
        {
            // The factory runs once per realized item, so each item gets its own views; the
            // bindings resolve against that item's BindingContext, which is expected to be a
            // FAABResultsDate.
            return new DataTemplate(() =>
            {
                var container = new StackLayout();

                var header = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Fill,
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Padding = new Thickness(5, 0, 5, 0)
                };
                header.SetAppTheme(VisualElement.BackgroundColorProperty,
                    LookupStaticResource("SystemGray6Light"),
                    LookupStaticResource("SystemGray6Dark"));
                // A single fixed 38-unit row keeps every date header the same height, whatever the
                // label's font.
                header.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38) });

                var dateLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold
                };
                dateLabel.SetBinding(Label.TextProperty, nameof(FAABResultsDate.FAABProcessingDateFormatted));
                dateLabel.SetAppTheme(Label.TextColorProperty,
                    LookupStaticResource("SystemGray0Light"),
                    LookupStaticResource("SystemGray0Dark"));
                header.Children.Add(dateLabel);
                container.Children.Add(header);

                var reportItems = new StackLayout
                {
                    Style = LookupStaticResource("LightDarkStack") as Style
                };
                reportItems.SetBinding(BindableLayout.ItemsSourceProperty, nameof(FAABResultsDate.ReportItems));
                // Each entry in ReportItems becomes a child of this stack, built from the template
                // that LoadDataTemplate returns.
                BindableLayout.SetItemTemplate(reportItems, LoadDataTemplate());
                container.Children.Add(reportItems);

                var separator = new BoxView
                {
                    HeightRequest = 1
                };
                separator.SetAppTheme(VisualElement.BackgroundColorProperty,
                    LookupStaticResource("SystemGray6Light"),
                    LookupStaticResource("SystemGray6Dark"));
                container.Children.Add(separator);

                return container;
            });
        }

        private object LookupStaticResource(string key)
        {
            // Page resources are checked first, so a page-level key overrides an application-level
            // key of the same name.
            if (Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // Returns null when neither dictionary has the key or no Application exists.
            return null;
        }
    }
}
