using CommunityToolkit.Maui.Views;
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Utilities;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePage : ContentPage
{
    /// <summary>
    /// The view model is supplied by the caller, so the same instance can be shared or injected.
    /// </summary>
    public DynastyForSalePage(DynastyForSalePageViewModel dynastyForSalePageViewModel)
    {
        InitializeComponent();

        // Set after InitializeComponent so XAML bindings resolve against the view model once
        // elements exist.
        BindingContext = dynastyForSalePageViewModel;
    }    
}
