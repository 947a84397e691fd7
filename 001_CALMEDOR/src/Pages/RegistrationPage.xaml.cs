using CommunityToolkit.Mvvm.Input;
using CALMEDOR.ViewModels;

using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class RegistrationPage : ContentPage
{
    /// <summary>
    /// The view model is supplied by the caller, typically dependency injection.
    /// </summary>
    public RegistrationPage(RegistrationPageViewModel viewModel)
    {
        InitializeComponent();

        // Form bindings and commands resolve against the injected view model.
        BindingContext = viewModel;

    }
}
