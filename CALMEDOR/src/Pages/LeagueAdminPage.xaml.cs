/*
 * Builds the page from its XAML and binds it to the injected view model.
 */
namespace CALMEDOR.Pages;

public partial class LeagueAdminPage : ContentPage
{
	public LeagueAdminPage(ViewModels.LeagueAdminPageViewModel leagueAdminPageViewModel)
	{
		try
		{
			InitializeComponent();
			
			// Set after InitializeComponent, so XAML bindings resolve against this view model.
			BindingContext = leagueAdminPageViewModel;
		}
		catch (Exception ex)
		{
			
		}
	}
}
