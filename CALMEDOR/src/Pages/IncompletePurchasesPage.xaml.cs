using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class IncompletePurchasesPage : ContentPage
{
	public IncompletePurchasesPage(IncompletePurchasesPageViewModel incompletePurchasesPageViewModel)
	{
		// Creates the controls declared in the page's XAML markup.
		InitializeComponent();

        // Bindings in the page's XAML resolve against the supplied view model.
        BindingContext = incompletePurchasesPageViewModel;
    }
}
