using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Models.APIModels.Responses;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class GlobalBidGroupEditDropPlayersPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
    }
}
