using DLToolkit.Forms.Controls;
using CALMEDOR.Converters;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.Views;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupPlayerAvailabilityPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// The XAML binds this page's BindingContext to its own
        /// GlobalBidGroupPlayerAvailabilityPopupViewModel property, so that property supplies every
        /// binding.
        /// </summary>
        public GlobalBidGroupPlayerAvailabilityPopup()
        {
            // Loads the compiled XAML, which also sets that BindingContext.
            InitializeComponent();
        }
    }
}
