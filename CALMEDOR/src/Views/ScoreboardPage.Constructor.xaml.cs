/*
 * Creates the scoreboard page, a Xamarin.Forms content page whose XAML layout is compiled ahead of
 * time.
 */
#nullable disable
using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Services;
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ScoreboardPage : ContentPage
	{
		public ScoreboardPage()
		{
			// Builds the page's XAML-defined controls; they are not available until this call
			// runs.
			InitializeComponent();
		}
	}
}
