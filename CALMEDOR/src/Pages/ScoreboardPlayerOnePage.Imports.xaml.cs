using Microsoft.Maui.Networking;
using System.Text.Json;
using CALMEDOR;
using Microsoft.Extensions.DependencyInjection;

namespace CALMEDOR.Pages;

public partial class ScoreboardPlayerOnePage : ContentPage
{
    
}
