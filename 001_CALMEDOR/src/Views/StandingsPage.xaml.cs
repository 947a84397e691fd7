using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using CALMEDOR.Shared;
using Syncfusion.SfAutoComplete.XForms;
using Syncfusion.SfListView.XForms;
using CALMEDOR.Views;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StandingsPage : ContentPage
    {
        /// <summary>
        /// The view model is created by the XAML, and the Appearing behavior reloads data on each
        /// visit.
        /// </summary>
        public StandingsPage()
        {
            // This must run first, because it builds the view model and the bindings.
            InitializeComponent ();
        }
    }
}
