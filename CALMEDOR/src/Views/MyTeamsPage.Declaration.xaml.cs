using CALMEDOR.Shared.Models;
using CALMEDOR.Views.Subscriptions;
using Rg.Plugins.Popup.Extensions;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTeamsPage : ContentPage
    {
    }
}
