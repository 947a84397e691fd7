/*
 * Builds the user activity page and binds its XAML to the view model passed into the constructor.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class UserActivityPage : ContentPage
{

	public UserActivityPage(UserActivityPageViewModel userActivityPageViewModel)
	{
		InitializeComponent();

		BindingContext = userActivityPageViewModel;
	}
}
