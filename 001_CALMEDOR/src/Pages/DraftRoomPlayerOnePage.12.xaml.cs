using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Alerts;
using CALMEDOR.Com.Model.Extended;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Maui.Core.Primitives;
using System.Net.Http;
using CommunityToolkit.Maui.Storage;
using CommunityToolkit.Maui.Core.Views;
using CALMEDOR.Communications;
using Android.Content.Res;
using Syncfusion.Maui.ListView.Helpers;
using Syncfusion.Maui.Inputs;
using CALMEDOR.Droid;
using CommunityToolkit.Maui.Views;
using CALMEDOR.Pages.Notifications;
using Mopups.Services;
using CALMEDOR.Pages.Popups;
using System.Runtime.CompilerServices;
using System.Numerics;
using CALMEDOR.Com.Implementations;
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.Droid.Services;
using Humanizer;
using System.Diagnostics.CodeAnalysis;

namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : ContentPage
{
    /// <summary>
    /// One converter is kept per page instance and reused for each conversion rather than built per
    /// call. ColorTypeConverter turns color text, such as hex values or named colors, into a MAUI
    /// Color.
    /// </summary>
    private ColorTypeConverter colorConv = new ColorTypeConverter();
}
