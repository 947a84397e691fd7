using CommunityToolkit.Maui.Views;
using CALMEDOR.Helpers;
using CALMEDOR.Models;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class PlayoffsDYNCONPage : ContentPage
    {
        /// <summary>
        /// Playoff screen for one contest format; layout comes from its markup file.
        /// </summary>
        public PlayoffsDYNCONPage()
        {
            // Builds the markup-defined controls; named elements are null before this.
            InitializeComponent();
        }
    }
}
