using CommunityToolkit.Maui.Views;
using Microsoft.Extensions.DependencyInjection;
using CALMEDOR.Communications;
using CALMEDOR.Popups;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using static CALMEDOR.Communications.CALMEDORLeaderboardItemForMobile;
using Microsoft.Maui.Controls;
using CALMEDOR.Helpers;
using CALMEDOR.Pages.Schedule;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Java.Sql;
using static Android.Graphics.ColorSpace;
using static Java.Util.Jar.Attributes;
using static Android.Provider.UserDictionary;




#if ANDROID
using Android.Content;
using Android.OS;
using Android.Provider;
using CALMEDOR.Platforms.Android.Services;
using System.Net.Http.Headers;
#endif


namespace CALMEDOR.Pages;

public partial class PlayoffsDYNCONPage : ContentPage
{

    public PlayoffsDYNCONPage()
    {
    }
}
