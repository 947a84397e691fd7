using CommunityToolkit.Mvvm.Input;
using CALMEDOR.RestClient;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class TradesLandingPage : ContentPage
{
    /// <summary>
    /// Held for the page's lifetime; the constructor never assigns BindingContext, so bindings
    /// resolve only through whatever context is set elsewhere.
    /// </summary>
    private readonly TradesLandingPageViewModel _tradesLandingPageViewModel;

    public TradesLandingPage(
        TradesLandingPageViewModel tradesLandingPageViewModel)
    {
        _tradesLandingPageViewModel = tradesLandingPageViewModel;
    }
}
