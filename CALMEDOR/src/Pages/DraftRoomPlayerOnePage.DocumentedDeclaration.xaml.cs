using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    /// <summary>
    /// Draft room page for Player 1.
    /// </summary>
    public partial class DraftRoomPlayerOnePage : ContentPage
    {
    }
}
