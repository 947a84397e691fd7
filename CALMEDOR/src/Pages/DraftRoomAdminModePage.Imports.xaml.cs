using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class DraftRoomAdminModePage : ContentPage
    {
    }
}
