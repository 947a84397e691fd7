/*
 * Builds the page's XAML-defined interface and binds it to the view model passed into its
 * constructor.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ForgotPasswordPage : ContentPage
	{
		public ForgotPasswordPage (ForgotPasswordPageViewModel viewModel)
		{
			InitializeComponent ();
			BindingContext = viewModel;
		}
	}
}
