/*
 * Gives the draft room page a parameterless constructor that does nothing but load its compiled
 * XAML layout.
 */
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Xamarin.CommunityToolkit.Helpers;
using DLToolkit.Forms.Controls;
using CALMEDOR.ViewModelModels;
using Humanizer;
using FFRanks2020.ViewModels;
using Plugin.GoogleAnalytics;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomPage : ContentPage
    {
        public DraftRoomPage()
        {
            // Creates the XAML-defined elements and assigns their named fields, so code must not
            // use those fields before this call.
            InitializeComponent();
        }
    }
}
