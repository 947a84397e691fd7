#if IOS
using UIKit;
#endif

namespace CALMEDOR.Pages;

using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

public partial class DraftRoomPlayerOnePage : ContentPage
{
}
