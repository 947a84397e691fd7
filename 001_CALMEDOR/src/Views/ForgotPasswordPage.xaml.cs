using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ForgotPasswordPage : ContentPage
	{
		/// <summary>
		/// Binding context is created in XAML, so no view model is injected here.
		/// </summary>
		public ForgotPasswordPage ()
		{
			// Must run first; it builds the view model and Appearing command binding.
			InitializeComponent ();
		}
	}
}
