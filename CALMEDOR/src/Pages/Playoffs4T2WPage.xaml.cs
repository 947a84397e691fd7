/*
 * Shows a page whose XAML bindings resolve against the view model passed to its constructor.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class Playoffs4T2WPage : ContentPage
{
	public Playoffs4T2WPage(Playoffs4T2WPageViewModel playoffs4T2WPageViewModel)
	{
		InitializeComponent();
        BindingContext = playoffs4T2WPageViewModel;
    }
}
