/*
 * Binds the report page's close item, previous and next week buttons and processing-date picker to
 * view model members by property name, and loads the page's XAML at runtime. Paths resolve against
 * whatever binding context the page has.
 */
using CALMEDOR.ViewModels;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class BidGroupsReportPage : ContentPage
    {
        private ContentPage CALMEDORBidGroupsReportPage;

        private void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::CALMEDOR.Views.BidGroupsReportPage));
            // The lookup only finds the element after LoadFromXaml has built the name scope; the
            // field stays null if no element has that name.
            CALMEDORBidGroupsReportPage = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentPage>((global::Xamarin.Forms.Element)this, "CALMEDORBidGroupsReportPage");
        }

        private void ApplyWeekBindings(ToolbarItem close, Button previousWeek, Picker processingDates, Button nextWeek)
        {
            close.SetBinding(MenuItem.CommandProperty, nameof(BidGroupsReportViewModel.CloseCommand));
            previousWeek.SetBinding(Button.CommandProperty, nameof(BidGroupsReportViewModel.ShowPreviousWeekCommand));
            // Nested path: items come from FAABProcesingDates on the FAABResultsPageVM property.
            processingDates.SetBinding(Picker.ItemsSourceProperty, nameof(BidGroupsReportViewModel.FAABResultsPageVM) + ".FAABProcesingDates");
            // TwoWay writes the picked index back to ViewingWeek, so picking a date changes the
            // viewed week.
            processingDates.SetBinding(Picker.SelectedIndexProperty, nameof(BidGroupsReportViewModel.ViewingWeek), BindingMode.TwoWay);
            nextWeek.SetBinding(Button.CommandProperty, nameof(BidGroupsReportViewModel.ShowNextWeekCommand));
        }
    }
}
