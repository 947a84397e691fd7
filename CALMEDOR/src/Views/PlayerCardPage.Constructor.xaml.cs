/*
 * Gives the partial PlayerCardPage its parameterless constructor, which only builds the page's
 * content from the XAML compiled with it.
 */
using CALMEDOR.DependencyServices;
using CALMEDOR.Helpers;
using CALMEDOR.IServices;
using CALMEDOR.Models;
using CALMEDOR.Popups;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PlayerCardPage : ContentPage
	{
		public PlayerCardPage ()
		{
			// Named XAML elements stay null until this call returns.
			InitializeComponent ();
		}
	}
}
