using CALMEDOR.Shared;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeaderboardPage : ContentPage
    {
        /// <summary>
        /// Markup must be loaded by InitializeComponent before any named element is touched.
        /// </summary>
        public LeaderboardPage()
        {
            InitializeComponent();
        }
    }
}
