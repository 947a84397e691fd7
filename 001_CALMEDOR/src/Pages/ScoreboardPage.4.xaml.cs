using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
}
