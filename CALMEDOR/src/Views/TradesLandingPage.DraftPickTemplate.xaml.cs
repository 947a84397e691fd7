/*
 * Builds a data template that shows a draft pick's description as one label in a single-row grid.
 * The label's style is looked up by key, first in the page's resources and then in the
 * application's.
 */
namespace CALMEDOR.Views
{
    using CALMEDOR.Shared.Models;
    using Xamarin.Forms;

    public partial class TradesLandingPage : ContentPage
    {
        private DataTemplate CreateDraftPickTemplate()
        {
            // The factory runs once for each item shown, so every item gets its own grid and
            // label.
            return new DataTemplate(() =>
            {
                Grid parentGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 1,
                    Padding = new Thickness(5, 0, 0, 0),
                    RowDefinitions = { new RowDefinition { Height = new GridLength(21) } },
                    ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
                };

                Label descriptionLabel = new Label
                {
                    Style = FindTemplateStyle("TableData"),
                    HorizontalOptions = LayoutOptions.Start
                };
                Grid.SetRow(descriptionLabel, 0);
                Grid.SetColumn(descriptionLabel, 0);
                // The binding path is resolved against each item's BindingContext.
                descriptionLabel.SetBinding(Label.TextProperty, nameof(DraftPickForTradeViewModel.DraftPickDescription));

                parentGrid.Children.Add(descriptionLabel);
                return parentGrid;
            });
        }

        private Style FindTemplateStyle(string key)
        {
            // A key found here wins, even if its value is not a Style; the cast then yields null
            // without checking application resources.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value as Style;
            }

            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            // If the key is found nowhere, the label keeps its default style.
            return null;
        }
    }
}
