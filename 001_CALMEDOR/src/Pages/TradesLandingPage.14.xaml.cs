using CALMEDOR.Communications;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class TradesLandingPage : ContentPage
{
    /// <summary>
    /// View model comes from the constructor, so the page must be resolved through dependency
    /// injection.
    /// </summary>
    public TradesLandingPage(TradesViewModel viewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent so XAML bindings resolve against this view model.
        BindingContext = viewModel;
    }
}
