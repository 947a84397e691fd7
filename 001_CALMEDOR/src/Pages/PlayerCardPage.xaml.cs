using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class PlayerCardPage : ContentPage
{
    /// <summary>
    /// View model arrives by constructor injection.
    /// </summary>
    public PlayerCardPage(PlayerCardPageViewModel playerCardPageViewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent so the generated bindings resolve against it.
        BindingContext = playerCardPageViewModel;
    }
}
