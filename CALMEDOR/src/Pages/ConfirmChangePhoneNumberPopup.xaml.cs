/*
 * Popup page that loads its markup and binds to the given view model.
 */
using Mopups.Services;
using Mopups.Pages;
using CommunityToolkit.Maui.Core;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ConfirmChangePhoneNumberPopup: PopupPage
{
	public ConfirmChangePhoneNumberPopup(ConfirmChangePhoneNumberPopupViewModel confirmChangePhoneNumberPopupViewModel)
	{
		InitializeComponent();
		// Markup bindings read from this view model.
		this.BindingContext = confirmChangePhoneNumberPopupViewModel;
	}
}
