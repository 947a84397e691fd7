using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
    {
    }
}
