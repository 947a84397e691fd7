
/*
 * Gives the page a private sealed nested row class with an empty constructor.
 */
namespace CALMEDOR.Pages;

public partial class DraftRoomAdminModePage : ContentPage
{
    private sealed partial class RowTemplate
    {
        /// <summary>
        /// Takes no arguments and sets no state.
        /// </summary>
        public RowTemplate()
        {
        }
    }
}
