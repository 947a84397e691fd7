using CALMEDOR.Controls;
using CALMEDOR.ViewModels;
using FFPCDB.DTO.Entities.General;
using Plugin.GoogleAnalytics;
using Syncfusion.DataSource.Extensions;
using Syncfusion.SfAutoComplete.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeaderboardPage : ContentPage
    {
        /// <summary>
        /// Xamarin.Forms page for the leaderboard; its layout comes from the matching XAML,
        /// compiled ahead of time.
        /// </summary>
        public LeaderboardPage()
        {
            // Must run first, since the named XAML elements are null until it does.
            InitializeComponent();
        }
    }
}
