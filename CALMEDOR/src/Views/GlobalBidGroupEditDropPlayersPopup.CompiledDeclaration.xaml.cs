using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Services;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views {
	[XamlCompilation( XamlCompilationOptions.Compile )]
	public partial class GlobalBidGroupEditDropPlayersPopup : Rg.Plugins.Popup.Pages.PopupPage {}
}
