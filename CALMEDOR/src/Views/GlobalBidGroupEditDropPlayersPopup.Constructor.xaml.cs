/*
 * Creates a popup page whose layout comes from compiled XAML, which the constructor loads.
 */
using CALMEDOR.Shared.Constants;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Pages;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupEditDropPlayersPopup : PopupPage
    {

        public GlobalBidGroupEditDropPlayersPopup()
        {
            // Named XAML elements stay null until this call builds them, so any later constructor
            // code must come after it.
            InitializeComponent();
        }
    }
}
