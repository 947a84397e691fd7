using CALMEDOR.ViewModels;
using Mopups.Pages;

namespace CALMEDOR.Pages;

/// <summary>
/// Shows the PlayerOne league's draft order, pushed from the PlayerOne draft room.
/// </summary>
public partial class PlayerOneDraftOrderPopup : PopupPage
{
    public PlayerOneDraftOrderPopup(PlayerOneDraftOrderPopupViewModel playerOneDraftOrderPopupViewModel)
    {
        InitializeComponent();
        BindingContext = playerOneDraftOrderPopupViewModel;
    }
}
