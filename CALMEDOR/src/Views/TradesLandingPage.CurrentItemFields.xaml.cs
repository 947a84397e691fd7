/*
 * Partial Xamarin.Forms page declaring two untyped item fields and a constructor that loads its
 * XAML.
 */
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace CALMEDOR.Views
{
	public partial class TradesLandingPage : ContentPage
	{
		object CurrentItem;
		object LastItem;

		public TradesLandingPage()
		{
			// Builds the XAML-declared elements, so named controls exist only after this call.
			InitializeComponent();
		}
	}
}
