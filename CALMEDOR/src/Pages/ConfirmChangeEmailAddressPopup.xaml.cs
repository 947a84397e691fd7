/*
 * Popup page that loads its markup and binds it to a view model passed to the constructor.
 */
using Mopups.Services;
using Mopups.Pages;
using CommunityToolkit.Maui.Core;
using CALMEDOR.ViewModels;
using FFImageLoading;

namespace CALMEDOR.Pages;

public partial class ConfirmChangeEmailAddressPopup: PopupPage
{
	public ConfirmChangeEmailAddressPopup(ConfirmChangeEmailAddressPopupViewModel confirmChangeEmailAddressPopupViewModel)
	{
		InitializeComponent();
		// Bindings declared in the markup resolve against this object.
		this.BindingContext = confirmChangeEmailAddressPopupViewModel;
	}
}
