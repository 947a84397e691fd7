/*
 * Content page with compiled XAML, built when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        public ScoreboardPage()
        {
            // XAML-named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
