/*
 * Creates the page, building its layout from the paired XAML markup.
 */
using CALMEDOR.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
	public partial class SetLineupPage : ContentPage
	{
		public SetLineupPage()
		{
			// Named XAML controls stay null until this call runs.
			InitializeComponent();
		}
	}
}
