/*
 * Gives the partial page class a single color converter field, created together with each page
 * instance.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Net.Http;
using CALMEDOR.Communications;
using Syncfusion.Maui.Inputs;
using CommunityToolkit.Maui.Views;
using Mopups.Services;
using System.Runtime.CompilerServices;
using System.Numerics;
using CommunityToolkit.Maui.Behaviors;
using Humanizer;
using System.Diagnostics.CodeAnalysis;

namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : ContentPage
{
    /// <summary>
    /// A MAUI ColorTypeConverter that turns color text into a Color, for example "#FF0000" into
    /// red; one instance is kept for the page instead of building a new converter for each
    /// conversion.
    /// </summary>
    private ColorTypeConverter colorConv = new ColorTypeConverter();
}
