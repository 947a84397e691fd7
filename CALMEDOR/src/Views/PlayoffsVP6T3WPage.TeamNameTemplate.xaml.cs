/*
 * Loads the page from its compiled XAML and provides a row template that shows a leaderboard
 * item's team name as a white, size 16 label.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views\\PlayoffsVP6T3WPage.xaml")]
    public partial class PlayoffsVP6T3WPage : ContentPage
    {
        public PlayoffsVP6T3WPage()
        {
            InitializeComponent();
        }

        private static DataTemplate CreateTeamNameTemplate()
        {
            // The factory runs each time the template is used, so every row gets its own Label.
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    TextColor = Color.White,
                    FontSize = 16
                };
                // Binds to the row's context by property name; nameof keeps the path matching the
                // model property if it is renamed.
                label.SetBinding(Label.TextProperty, nameof(FFPCVPLeaderboardItemForMobile.TeamName));
                return label;
            });
        }
    }
}
