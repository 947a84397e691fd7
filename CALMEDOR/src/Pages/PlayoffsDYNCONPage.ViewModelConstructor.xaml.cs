/*
 * Builds the page with a view model passed in by its creator and makes that view model the source
 * for all its bindings.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    public partial class PlayoffsDYNCONPage : ContentPage
    {
        /// <summary>
        /// Whoever creates this page must supply the view model.
        /// </summary>
        public PlayoffsDYNCONPage(PlayoffsDYNCONPageViewModel playoffsDYNCONPageViewModel)
        {
            InitializeComponent();
            BindingContext = playoffsDYNCONPageViewModel;
        }
    }
}
