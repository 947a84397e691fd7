/*
 * Builds the lobby page's XAML view and binds it to the view model passed into the constructor.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    public partial class LobbyPage : ContentPage
	{
        public LobbyPage(LobbyPageViewModel lobbyPageViewModel)
		{
			InitializeComponent();
            BindingContext = lobbyPageViewModel;
		}
	}
}
