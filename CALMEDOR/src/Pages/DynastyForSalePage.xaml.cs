using CommunityToolkit.Maui.Views;
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;
using CommunityToolkit.Mvvm.Input;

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
        // Refreshes the row commands once the view model is in place.
        if (BindingContext is DynastyForSalePageViewModel viewModel)
        {
            // The null-conditional calls let construction continue if a command has not been
            // created yet.
            viewModel.PurchaseCommand?.NotifyCanExecuteChanged();
            viewModel.WatchlistCommand?.NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// The page has no XAML: the filters and the list of teams come from CreateForSaleLayout.
    /// </summary>
    private void InitializeComponent()
    {
        Content = CreateForSaleLayout();
    }
}
