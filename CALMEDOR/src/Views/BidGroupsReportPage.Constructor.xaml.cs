/*
 * Constructs the report page from its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using Xamarin.Essentials;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsReportPage : ContentPage
    {
        public BidGroupsReportPage()
        {
            // Named XAML elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
