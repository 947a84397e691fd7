using CALMEDOR.Services;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    public partial class WeeklyGameAddPlayerPage : ContentPage
    {
    }
}
