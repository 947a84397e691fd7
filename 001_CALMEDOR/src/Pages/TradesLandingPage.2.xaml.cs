using System.Text.Json;
using CALMEDOR.Models;
using CALMEDOR.Models.Recipes;
using CALMEDOR.Services;
using CALMEDOR.Views;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class TradesLandingPage : ContentPage
    {
        /// <summary>
        /// Layout comes from the markup file; InitializeComponent must run before any named element
        /// is touched.
        /// </summary>
        public TradesLandingPage()
        {
            InitializeComponent();
        }
    }
}
