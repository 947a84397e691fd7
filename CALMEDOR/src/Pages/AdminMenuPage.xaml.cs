/*
 * Loads the XAML and binds the injected AdminMenuPageViewModel, returning quietly if either step
 * throws.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class AdminMenuPage : ContentPage
{
	public AdminMenuPage(AdminMenuPageViewModel adminMenuPageViewModel)
    {
        try
        {
            InitializeComponent();
            BindingContext = adminMenuPageViewModel;
        }
        catch(Exception)
        {
            return;
        }
    }
}
