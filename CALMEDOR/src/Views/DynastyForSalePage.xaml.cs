/*
 * Code-behind for a Xamarin.Forms page that builds its XAML, then sets a new
 * DynastyForSaleViewModel as binding context.
 */
using System.Runtime.CompilerServices;
using CALMEDOR.ViewModels;
using Syncfusion.SfAutoComplete.XForms;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyForSalePage : ContentPage
    {
        DynastyForSaleViewModel dynastyForSaleVM;
        public DynastyForSalePage()
        {
            InitializeComponent();
            // Each page instance gets its own view model, so no state is shared between pages.
            dynastyForSaleVM = new DynastyForSaleViewModel();
            BindingContext = dynastyForSaleVM;

        }

    }
}
