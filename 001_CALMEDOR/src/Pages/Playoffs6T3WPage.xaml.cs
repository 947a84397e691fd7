using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class Playoffs6T3WPage : ContentPage
{
	public Playoffs6T3WPage(Playoffs6T3WPageViewModel playoffs6T3WPageViewModel)
    {
		InitializeComponent();

		// Set after InitializeComponent so the XAML-built elements inherit this context.
		BindingContext = playoffs6T3WPageViewModel;
	}
}
