using CALMEDOR.ViewModels;
using Mopups.Services;
using Mopups.Pages;
using CommunityToolkit.Maui.Behaviors;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupEditDropPlayersPopup : PopupPage
{
	/// <summary>
	/// Gets its view model only from the inherited BindingContext; the constructor sets none.
	/// </summary>
	public GlobalBidGroupEditDropPlayersPopup()
	{
        // Must run first: builds the XAML tree and the Appearing behavior.
        InitializeComponent();
    }
}
