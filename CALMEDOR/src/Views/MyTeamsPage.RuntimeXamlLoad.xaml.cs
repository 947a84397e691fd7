/*
 * Loads the page's XAML at runtime, then fills the page's fields for the root page, carousel and
 * indicator by looking up their names.
 */
using CALMEDOR.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyTeamsPage : ContentPage
	{
		#region Used for InitializeComponent runtime compilation.
		private void __InitComponentRuntime()
		{
			// This must run before the FindByName lookups, because the named elements exist only
			// after the XAML has been loaded.
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(MyTeamsPage));
			CALMEDORMyTeamsPage = this.FindByName<ContentPage>("CALMEDORMyTeamsPage");
			MainCarouselView = this.FindByName<CarouselView>("MainCarouselView");
			MainCarouselIndicator = this.FindByName<IndicatorView>("MainCarouselIndicator");
		}
		#endregion
	}
}
