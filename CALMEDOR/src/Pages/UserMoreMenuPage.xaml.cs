/*
 * Loads the page's XAML controls, then binds them to the view model passed to the constructor.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class UserMoreMenuPage : ContentPage
{
    public UserMoreMenuPage(UserMoreMenuPageViewModel userMoreMenuPageViewModel)
    {
        InitializeComponent();
        BindingContext = userMoreMenuPageViewModel;
    }
}
