using CALMEDOR.ViewModels;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.ListView;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls.Shapes;
using CALMEDOR.Communications;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using Microsoft.Maui.Graphics.Text;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
#if ANDROID
using Android.Util;
#endif

namespace CALMEDOR.Pages
{
    public partial class ScoreboardChopPage : ContentPage
    {
        public ScoreboardChopPageViewModel ViewModel { get { return this.BindingContext as ScoreboardChopPageViewModel; } }
    }
}
