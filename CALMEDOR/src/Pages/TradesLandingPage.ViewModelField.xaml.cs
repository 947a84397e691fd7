using CommunityToolkit.Mvvm.Input;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class TradesLandingPage : ContentPage
{
    /// <summary>
    /// Held for the page's lifetime; set by the constructor, which also makes it the BindingContext.
    /// </summary>
    private readonly TradesLandingPageViewModel _tradesLandingPageViewModel;
}
