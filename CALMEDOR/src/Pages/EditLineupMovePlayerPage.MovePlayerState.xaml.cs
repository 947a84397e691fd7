/*
 * Declares a private nested state type that only the enclosing page can reach and create.
 */
using FFImageLoading;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class EditLineupMovePlayerPage : ContentPage
    {
        private sealed partial class MovePlayerState
        {
            /// <summary>
            /// Does no work, so a new instance keeps default field values.
            /// </summary>
            public MovePlayerState() { }
        }
    }
}
