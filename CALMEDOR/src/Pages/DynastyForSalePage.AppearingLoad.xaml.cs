using CommunityToolkit.Maui.Alerts;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Newtonsoft.Json;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePage : ContentPage
{
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Cast assumes the constructor's view model is still the BindingContext; a different type
        // throws InvalidCastException.
        var viewModel = (DynastyForSalePageViewModel)BindingContext;
        // Runs on a thread-pool thread and is not awaited, so the page shows at once and any
        // exception from the load goes unobserved.
        Task.Run(async () => await viewModel.AppearingCommand.ExecuteAsync(null));
    }
}
