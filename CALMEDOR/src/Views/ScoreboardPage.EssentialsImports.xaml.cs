using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Helpers;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
    }
}
