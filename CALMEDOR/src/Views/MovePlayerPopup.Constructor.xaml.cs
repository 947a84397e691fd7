/*
 * Defines the parameterless constructor of a popup page whose XAML is compiled at build time,
 * loading that markup when an instance is created.
 */
using CALMEDOR.Utilities;
using Rg.Plugins.Popup.Pages;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Extensions;
using CALMEDOR.Services;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovePlayerPopup : PopupPage
    {
        public MovePlayerPopup()
        {
            // Builds the controls declared in the XAML, so named elements stay null until this
            // call returns.
            InitializeComponent();
        }
    }
}
