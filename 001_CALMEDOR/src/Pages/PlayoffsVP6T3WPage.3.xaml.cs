using Android.OS;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class PlayoffsVP6T3WPage : ContentPage
{
}
