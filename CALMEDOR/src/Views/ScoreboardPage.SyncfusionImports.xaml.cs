using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.ViewModels;
using Syncfusion.DataSource.Extensions;
using Syncfusion.SfAutoComplete.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
    }
}
