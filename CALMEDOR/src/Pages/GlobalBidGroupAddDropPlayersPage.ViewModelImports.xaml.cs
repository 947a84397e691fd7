using CALMEDOR.ViewModels;
using static CALMEDOR.ViewModels.GlobalBidGroupAddDropPlayersPageViewModel;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
{
}
