using Microsoft.Maui.Controls;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Mopups.Services;
using CALMEDOR.ViewModels;
using CALMEDOR.PopupPages;
using CALMEDOR.Communications;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Layouts;
using CALMEDOR.Services;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    /// <summary>
    /// Builds the page only from its XAML markup; this constructor sets no binding context, so any
    /// view model must be assigned elsewhere.
    /// </summary>
    public ScoreboardPage()
    {
        // Must run before any named XAML element is used, since it creates those elements and
        // fills their fields.
        InitializeComponent();

    }

}
