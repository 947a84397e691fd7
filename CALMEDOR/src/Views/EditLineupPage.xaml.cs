/*
 * Code-behind for a Xamarin.Forms page with build-time compiled XAML; the constructor only loads
 * that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.Services;
using CALMEDOR.Extensions;
using Shared.Models;
using Shared.Services;
using Xamarin.Essentials;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLineupPage : ContentPage
    {
        public EditLineupPage()
        {
            // Controls declared in XAML exist only after this call.
            InitializeComponent();
        }
    }
}
