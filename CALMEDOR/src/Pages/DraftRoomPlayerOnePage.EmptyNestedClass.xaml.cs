/*
 * Declares a private sealed class nested in the page, whose parameterless constructor does
 * nothing.
 */
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : ContentPage
{
    private sealed partial class RowTemplate {
        public RowTemplate() {
        }
    }
}
