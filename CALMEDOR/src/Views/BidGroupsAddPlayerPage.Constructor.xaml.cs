/*
 * Defines the page's parameterless constructor, which builds the visual tree declared in its
 * compiled XAML.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Service;
using CALMEDOR.ViewModels;
using CALMEDOR.Views.Interfaces;
using System.Runtime.CompilerServices;
using Xamarin.CommunityToolkit.KeyboardHelper;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsAddPlayerPage : ContentPage
    {
        public BidGroupsAddPlayerPage()
        {
            // Named XAML elements stay null until this call creates them, so any code that uses
            // them must run afterwards.
            InitializeComponent();
        }
    }
}
