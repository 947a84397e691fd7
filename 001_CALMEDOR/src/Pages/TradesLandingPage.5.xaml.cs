using CALMEDOR.Models;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using CALMEDOR.Utils;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.ListView;
using Humanizer;

#if ANDROID
using Android.Content.Res;
#endif

namespace CALMEDOR.Pages;

[XamlFilePath("Pages\\TradesLandingPage.xaml")]
public partial class TradesLandingPage : ContentPage
{
    public TradesLandingPage()
    {
        InitializeComponent();
    }
}
