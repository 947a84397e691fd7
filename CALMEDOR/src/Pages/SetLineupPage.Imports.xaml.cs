using Microsoft.Maui.Controls;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;

namespace CALMEDOR.Pages;

public partial class SetLineupPage : ContentPage
{
}
