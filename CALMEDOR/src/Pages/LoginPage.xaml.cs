using CALMEDOR.ViewModels;
using Microsoft.Extensions.Logging;

namespace CALMEDOR.Pages;

public partial class LoginPage : ContentPage
{
    /// <summary>
    /// Constructs a new login page object
    /// </summary>
    /// <param name="loginPageViewModel">login page view model to bind to</param>
    public LoginPage(LoginPageViewModel loginPageViewModel)
    {
        try
        {
            InitializeComponent();
            // Set after InitializeComponent so the XAML bindings, typed to LoginPageViewModel,
            // resolve against this view model instance.
            BindingContext = loginPageViewModel;
        }
        catch (Exception e)
        {
        }
        
    }
}
