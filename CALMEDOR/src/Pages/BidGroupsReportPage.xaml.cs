/*
 * Builds the page's XAML layout, then binds it to the view model passed into the constructor.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class BidGroupsReportPage : ContentPage
{
    public BidGroupsReportPage(BidGroupsReportPageViewModel bidGroupsReportPageViewModel)
    {
        InitializeComponent();
        BindingContext = bidGroupsReportPageViewModel;
    }
}
