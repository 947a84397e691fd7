using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class DraftRoomPage : ContentPage
{
    private sealed partial class DisplayState
    {
    }
}
