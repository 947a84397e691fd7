using CALMEDOR.Common.Helpers;
using CALMEDOR.Shared.Enums;
using CALMEDOR.Shared.Interfaces;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static CALMEDOR.Common.Helpers.ThemeHelper;

namespace CALMEDOR.Views
{
    public partial class ScoreboardPage
    {
    }
}
