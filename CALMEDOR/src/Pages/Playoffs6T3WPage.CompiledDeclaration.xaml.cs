using Microsoft.Maui.Controls;
namespace CALMEDOR.Pages;

/// <summary>
/// Page for a 6-team, 3-way playoff tournament.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class Playoffs6T3WPage : ContentPage
{
}
