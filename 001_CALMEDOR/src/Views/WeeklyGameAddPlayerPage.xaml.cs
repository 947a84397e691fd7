using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using CALMEDOR.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeeklyGameAddPlayerPage : ContentPage
    {
        /// <summary>
        /// XAML is compiled at build time, so markup errors fail the build.
        /// </summary>
        public WeeklyGameAddPlayerPage()
        {
            // Builds the controls declared in the XAML; named elements are null before this.
            InitializeComponent();
        }
    }
}
