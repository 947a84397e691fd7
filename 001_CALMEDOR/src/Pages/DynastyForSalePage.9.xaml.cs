using CommunityToolkit.Maui.Alerts;
using CALMEDOR.Communications;
using CALMEDOR.Models;
using Newtonsoft.Json;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePage : ContentPage
{
    public DynastyForSalePage()
    {
        InitializeComponent();
        BindingContext = new DynastyForSaleViewModel();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Cast assumes the constructor's view model is still the BindingContext; a different type
        // throws InvalidCastException.
        var viewModel = (DynastyForSaleViewModel)BindingContext;
        // Runs on a thread-pool thread and is not awaited, so the page shows at once and any
        // exception from LoadData goes unobserved.
        Task.Run(async () => await viewModel.LoadData());
    }
}
