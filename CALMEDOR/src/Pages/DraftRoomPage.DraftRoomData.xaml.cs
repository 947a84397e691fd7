/*
 * Nests a private sealed partial data class inside the MAUI content page.
 */
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class DraftRoomPage : ContentPage
{
    private sealed partial class DraftRoomData
    {
        /// <summary>
        /// Takes no arguments and does no work.
        /// </summary>
        public DraftRoomData()
        {
        }
    }
}
