/*
 * Fits the popup's open-slot views to the screen orientation at construction: landscape allows up
 * to 8 rows or columns and a horizontal list, portrait allows 4 and a vertical list.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Pages;
using System.Runtime.CompilerServices;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovePlayerPopup : PopupPage
    {
        public MovePlayerPopup()
        {
            InitializeComponent();
            // This runs after InitializeComponent, because the XAML-named OpenSlotGrid and
            // OpenSlotList exist only once it has run.
            OpenSlotGrid.MaxRowsOrColumns = DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape ? 8 : 4;
            OpenSlotList.Orientation = DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape ? Orientation.Horizontal : Orientation.Vertical;
        }
    }
}
