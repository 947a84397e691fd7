using Microsoft.Maui.Controls;
using Mopups.Services;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
	public partial class ProfilePage : ContentPage
	{
		public ProfilePage()
		{
			// Loads the XAML, so named elements like SelectDuration exist only afterward.
			InitializeComponent();
		}
	}
}
