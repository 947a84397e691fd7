using CALMEDOR.Models;
using Microsoft.Maui.Controls;

#if __ANDROID__
using Android.Content;
#endif

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffsDYNCONPage : Microsoft.Maui.Controls.ContentPage
    {
    }
}
