/*
 * Lets the trades landing page view model hold an observable reference to a TradesLandingPage.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using Syncfusion.Maui.ListView;
using Microsoft.Extensions.DependencyInjection;
using System.Buffers;

namespace CALMEDOR.ViewModels;

public partial class TradesLandingPageViewModel
{
    /// <summary>
    /// The toolkit generates a public ThisPage property that notifies bindings when assigned.
    /// </summary>
    [ObservableProperty]
    private TradesLandingPage _thisPage;

}
