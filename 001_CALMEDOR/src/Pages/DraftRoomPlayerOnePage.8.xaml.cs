#if IOS
using UIKit;
#endif

namespace CALMEDOR.Pages;

using CommunityToolkit.Maui.Popups;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

public partial class DraftRoomPlayerOnePage : ContentPage
{
}
