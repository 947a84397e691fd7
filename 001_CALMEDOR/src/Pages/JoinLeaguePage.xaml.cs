using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class JoinLeaguePage : ContentPage
{
	//We use dependency injection to get the viewmodel. So constructor needs viewmodel
	public JoinLeaguePage(JoinLeaguePageViewModel joinLeaguePageViewModel)
	{
		InitializeComponent();

		// Assigned after InitializeComponent so bindings declared in XAML resolve against the
		// injected view model once it exists.
		BindingContext = joinLeaguePageViewModel; //This means that all bindable elements within this page will use the properties of our viewmodel, that is JoinLeaguePageViewModel.
	}
}
