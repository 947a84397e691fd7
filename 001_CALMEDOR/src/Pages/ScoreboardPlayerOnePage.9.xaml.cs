using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CALMEDOR.Components;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;
using System.Runtime.CompilerServices;

namespace CALMEDOR.Pages;

public partial class ScoreboardPlayerOnePage : ContentPage
{
    
}
