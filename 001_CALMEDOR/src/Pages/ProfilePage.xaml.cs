using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ProfilePage : ContentPage
{
	public ProfilePage()
	{
		InitializeComponent();

        // Built after InitializeComponent so the page's Navigation is handed to the view model.
        this.BindingContext = new ProfilePageViewModel(Navigation);
    }

}
