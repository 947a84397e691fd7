using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using Microsoft.Maui.Devices;
using System.Text.Json;
using Newtonsoft.Json;
using CALMEDOR.Services;
using Microsoft.Extensions.DependencyInjection;

using CALMEDOR;
using System.Net.Http;
using FFImageLoading.Maui;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Inputs;
using CommunityToolkit.Maui.Converters;
using System.Numerics;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm;
using CommunityToolkit.Maui.Views;
using CALMEDOR.ViewModels;
using System.Diagnostics.Tracing;
using Humanizer;
using System.Timers;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupReviewPage : ContentPage
{
}
