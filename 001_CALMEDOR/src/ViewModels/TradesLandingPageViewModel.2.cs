using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Device;
using CALMEDOR.Pages;
using CALMEDOR.RestClient;
using CALMEDOR.RuleBook;
using CALMEDOR.Util;
using CALMEDOR.Comparers;
using CALMEDOR.ViewModels.Utility;
using Syncfusion.Maui.ListView;
using CALMEDOR.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using CALMEDOR.ServerClient;
using CALMEDOR.Interfaces.Pipelines;
using CALMEDOR.Pipelines;
using System.Buffers;
using CALMEDOR.ViewModels.Utility.RosteredPlayerTable;

namespace CALMEDOR.ViewModels;

public partial class TradesLandingPageViewModel : ObservableObject
{
    /// <summary>
    /// Generates a public ThisPage property raising change notification. The XAML reaches this view
    /// model through an AncestorType binding, so some element up the tree must carry it as
    /// BindingContext.
    /// </summary>
    [ObservableProperty]
    private TradesLandingPage _thisPage;

}
