/*
 * Builds in code the row shown for one draft pick on the trade confirmation page: a one-column
 * grid with the pick's description above a thin separator. Styles come from the page's Resources,
 * so "TableData" and "TableRowSeparator" must be defined there before this runs.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Xamarin.Essentials;
using FFImageLoading.Forms;
using CALMEDOR.CustomControls;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeCreationConfirmPage : ContentPage
    {
        private object LoadDataTemplate()
        {
            #region DraftPick data template
            // Row 0 is fixed at 41 units for the text and row 1 at 1 unit for the divider. The
            // single star column gives the label the full width minus the 5-unit left padding.
            var playerTemplateGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 1,
                Padding = new Thickness(5, 0, 0, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("41") },
                    new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1") },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                },
            };

            var description = new Label
            {
                Style = (Style)Resources["TableData"],
                HorizontalOptions = LayoutOptions.Start
            };
            // The binding has no source, so the text follows whatever draft pick becomes the
            // grid's BindingContext.
            description.SetBinding(Label.TextProperty, new Binding("DraftPickDescription"));
            playerTemplateGrid.Children.Add(description, 0, 0);

            var divider = new Frame
            {
                Style = (Style)Resources["TableRowSeparator"]
            };
            // Placed in row 1 so the separator sits under the description.
            playerTemplateGrid.Children.Add(divider, 0, 1);
            #endregion

            // The grid is returned as object, so callers must cast it before using it as a view.
            return playerTemplateGrid;
        }
    }
}
