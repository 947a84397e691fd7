using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls;
using System.Text.Json;
namespace CALMEDOR.Pages;

public partial class DraftRoomPage : ContentPage
{
}
