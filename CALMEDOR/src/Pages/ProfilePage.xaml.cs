/*
 * Shows the profile page, whose XAML bindings read from the view model passed in.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ProfilePage : ContentPage
{
	public ProfilePage(ProfilePageViewModel viewModel)
	{
		InitializeComponent();

        this.BindingContext = viewModel;
    }

}
