/*
 * Builds the draft room page and binds it to the supplied view model.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class DraftRoomPage : ContentPage
{
	public DraftRoomPage(DraftRoomViewModel draftRoomViewModel)
	{
		InitializeComponent();
		BindingContext = draftRoomViewModel;
	}
}
