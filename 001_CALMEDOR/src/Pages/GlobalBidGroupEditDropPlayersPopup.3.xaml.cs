using Mopups.Pages;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupEditDropPlayersPopup : PopupPage
{
    #region Construction
    /// <summary>
    /// Builds the popup from its XAML; the row template binds drop and card taps to
    /// GlobalBidGroupEditDropPlayersPopupViewModel.
    /// </summary>
    public GlobalBidGroupEditDropPlayersPopup()
	{
		InitializeComponent();
	}
	#endregion
}
