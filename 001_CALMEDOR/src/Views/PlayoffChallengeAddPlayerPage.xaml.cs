using CALMEDOR.ViewModels;
using MvvmHelpers;
using Plugin.GoogleAnalytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffChallengeAddPlayerPage : ContentPage
    {
        /// <summary>
        /// Builds the page from its compiled XAML layout; the constructor does nothing else.
        /// </summary>
        public PlayoffChallengeAddPlayerPage()
        {
            // Must run first, before any element from the XAML layout is used.
            InitializeComponent();
        }
    }
}
