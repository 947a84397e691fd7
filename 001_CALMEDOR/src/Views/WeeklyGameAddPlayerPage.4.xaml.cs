using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

using CALMEDOR.Models;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeeklyGameAddPlayerPage : ContentPage
    {
    }
}
