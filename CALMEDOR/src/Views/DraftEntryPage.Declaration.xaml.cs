using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmHelpers;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftEntryPage : ContentPage
    {
    }
}
