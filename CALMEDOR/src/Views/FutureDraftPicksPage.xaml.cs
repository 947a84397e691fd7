/*
 * Xamarin.Forms page whose layout comes from compiled XAML, loaded at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FutureDraftPicksPage : ContentPage
{
	public FutureDraftPicksPage()
	{
		// Must run before any named XAML element is used.
		InitializeComponent();
	}
}
